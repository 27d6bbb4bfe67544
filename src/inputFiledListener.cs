using System;
using UnityEngine.UI;
using UnityEngine;

public class inputFiledListener : MonoBehaviour
{
    private GameObject button;
    public GameObject saveName;
    public string koncovka;
    public GameObject AskToOverride,SaveButtons, Downlist,load;
    private string nameOfSave;
    // Use this for initialization
    void Start ()
    {
        button = GameObject.Find("saveCross");  
        button.GetComponent<Button>().onClick.AddListener(() => getStringAndSave());
    }

    public void getStringAndSave()
    {
        // koncovka is appended as the extension. nameOfSave is kept for the override prompt and
        // is cleared by succesSave.
        load.SendMessage("save", nameOfSave + koncovka);
    }

    public void setName(string saveName)
    {
        nameOfSave = saveName;
    }

    public void askToOverite()
    {
        AskToOverride.SetActive(true);
    }

    /// <summary>
    /// Only GameScene flips the gesture and tap handlers back after a successful save.
    /// </summary>
    public void succesSave()
    {
        Downlist.SetActive(true);
        InputField inputF=saveName.GetComponent<InputField>();
        inputF.text = string.Empty;
        nameOfSave = string.Empty;
        if (Application.loadedLevelName.CompareTo("GameScene") == 0)
        {
            load.GetComponent<enableGestureHandler>().switchGestureWithClick();
        }
    }

    /// <summary>
    /// yesCanOverride is sent before save so that save may overwrite. Declining closes the
    /// save buttons and shows the Downlist again.
    /// </summary>
    public void answer(bool overite)
    {
        if (overite)
        {
            load.SendMessage("yesCanOverride");
            load.SendMessage("save",nameOfSave + koncovka);
        }
        else
        {
            SaveButtons.SetActive(false);
            Downlist.SetActive(true);
        }
        AskToOverride.SetActive(false);
    }
}
