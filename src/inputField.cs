/*
 * When editing ends, forwards the InputField's text to setName on saveCross.
 */
using UnityEngine;
using UnityEngine.UI;

public class inputField : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        InputField inputField = gameObject.GetComponent<InputField>();
        var se=new InputField.SubmitEvent();
        se.AddListener(SubmitName);
        inputField.onEndEdit = se;
	}

    private void SubmitName(string arg0)
    {

        GameObject.Find("saveCross").SendMessage("setName",arg0);
    }
}
