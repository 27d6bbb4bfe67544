using System;
using UnityEngine;
using UnityEngine.UI;

public class changeText : MonoBehaviour
{
    private Text txt;
	// Use this for initialization
	void Start () {
	    txt = gameObject.GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Any label other than "Delete Cross" is switched to "Delete Cross".
    /// </summary>
    void ChangeText()
    {
        if (txt.text.CompareTo("Delete Cross")==0)
        {
            txt.text = "Add Cross";
        }
        else
        {
            txt.text = "Delete Cross";
        }
    }
}
