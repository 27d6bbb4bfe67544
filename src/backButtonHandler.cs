using UnityEngine;

public class backButtonHandler : MonoBehaviour
{
    public GameObject SaveButtons;
    public GameObject AskToOverride;
    public GameObject DownList;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	    // Escape steps back one level per press, the topmost first: closes the override prompt
	    // (back to the save buttons), then the save buttons, and otherwise returns to the menu.
	    if (Input.GetKeyDown(KeyCode.Escape))
	    {
	        if (AskToOverride.activeSelf)
	        {
	            AskToOverride.SetActive(false);
	            SaveButtons.SetActive(true);
	        }
	        else if (SaveButtons.activeSelf)
	        {
	            SaveButtons.SetActive(false);
	            if (DownList != null)
	            {
	                DownList.SetActive(true);
	            }
	        }
	        else
	        {
                // load survives scene loads through DontDestroyOnLoad, so it and nextLevel are
                // removed before the menu scene loads.
                if (GameObject.Find("nextLevel"))
                    Destroy(GameObject.Find("nextLevel"));
                if (GameObject.Find("load"))
                    Destroy(GameObject.Find("load"));
	            Application.LoadLevel("MenuScene");
	        }
	    }
	}
}
