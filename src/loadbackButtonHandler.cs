using System;
using UnityEngine;

public class loadbackButtonHandler : MonoBehaviour {
	// Update is called once per frame
	void Update () {
		// Escape is also what the Android back key reports.
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.LoadLevel("MenuScene");
		}
	}
}
