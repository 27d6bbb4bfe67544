/*
 * Carries the chosen save name across scene loads. Names containing .crossdat open MakeCrossScene,
 * and every other name opens gameScene.
 */
using System;
using System.Linq;
using UnityEngine;

public class load : MonoBehaviour
{
    public bool isSave;
    public string nameOfSave;

    void OnGUI()
    {
    }

	// Use this for initialization
	void Start ()
	{
        // Keeps this object alive across LoadLevel, so the next scene can find it and read
        // nameOfSave.
        DontDestroyOnLoad(this);
	}




    public void LoadSceneWithSave(String name)
    {
        isSave = true;
        this.nameOfSave = name;
        if (name.Contains(".crossdat"))
        {
            Application.LoadLevel("MakeCrossScene");
        }
        else
        {
            Application.LoadLevel("gameScene");
        }
        
    }

}
