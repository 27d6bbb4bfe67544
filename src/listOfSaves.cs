/*
 * Builds the save menu from files in Application.persistentDataPath. Each .crossdat or .gamedat
 * file gets a cloned Button, stacked down the screen, which loads that save through the persistent
 * load object. Each click handler hides the other list and builds its own only when it is empty.
 * The lists are handed to listOfSavesScroll for dragging.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class listOfSaves : MonoBehaviour
{
    private List<GameObject> listOfCross= new List<GameObject>(), listOfGame=new List<GameObject>();
    public GameObject image;
    private load load;
    private GameObject button;
	// Use this for initialization
	void Start ()
	{
	    // This is the template: every save button is a copy of it, placed under the same parent.
	    button = GameObject.Find("Button");
	    load = GameObject.Find("load").GetComponent<load>();
	}

    public void deleteAll()
    {
        DirectoryInfo dir = new DirectoryInfo(Application.persistentDataPath);
        // The pattern *.*dat matches any extension ending in dat, so it takes both .crossdat and
        // .gamedat files.
        FileInfo[] info = dir.GetFiles("*.*dat");
        foreach (FileInfo f in info)
        {
            f.Delete();
        }
        // The buttons of the deleted saves go too, so the next click builds the lists anew.
        listOfCross.ForEach(Destroy);
        listOfGame.ForEach(Destroy);
        listOfCross.Clear();
        listOfGame.Clear();
    }

    /// <summary>
    /// Buttons are built on the first click only (and again after deleteAll). Later clicks just
    /// re-show them, so saves made since then are not listed.
    /// </summary>
    public void clickShowCrossSaves()
    {
        if (listOfCross.Count == 0)
        {
            foreach (GameObject game in listOfGame)
            {
                game.SetActive(false);
            } 
            showCrossSaves();
        }
        else
        {
            foreach (GameObject game in listOfGame)
            {
                game.SetActive(false);
            }
            foreach (GameObject cross in listOfCross)
            {
                cross.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Mirror of clickShowCrossSaves for game saves.
    /// </summary>
    public void clickShowGameSaves()
    {
        
        if (listOfGame.Count == 0)
        {
            foreach (GameObject cross in listOfCross)
            {
                cross.SetActive(false);
            }
            showGameSaves();

        }
        else
        {
            foreach (GameObject cross in listOfCross)
            {
                cross.SetActive(false);
            }
            foreach (GameObject game in listOfGame)
            {
                game.SetActive(true);
            }
        }
    }


    private void showCrossSaves()
    {
        int index = 0;
        DirectoryInfo dir = new DirectoryInfo(Application.persistentDataPath);
        FileInfo[] info = dir.GetFiles("*.crossdat");

        foreach (FileInfo f in info)
        {
            // name is declared inside the loop, so each listener captures its own file name.
            String name = f.Name;
            // Each button sits 80 units below the one before, scaled by screen height over 480. On
            // a 960-pixel screen, index 2 lands 2 * 80 * 2 = 320 below the template.
            Vector3 vct = new Vector3(button.transform.position.x, button.transform.position.y - 80*(Screen.height/480f)* index, button.transform.position.z);
            GameObject saveButton = Instantiate(button, vct, Quaternion.identity);
            saveButton.transform.name = "crossSave";
            saveButton.transform.SetParent(button.transform.parent);
            // The label is the name up to the first dot, so my.save.crossdat shows as my.
            int indexof = f.Name.IndexOf('.');
            saveButton.GetComponentInChildren<Text>().text = f.Name.Substring(0,indexof);
            // SetParent keeps the world transform and may adjust the local scale, so the scale is
            // reset to 1 afterwards.
            saveButton.transform.localScale= new Vector3(1,1,1);
            Debug.Log("jmeno je "+f.Name);
            saveButton.GetComponent<Button>().onClick.AddListener(()
                => sendMessage(name));

            listOfCross.Add(saveButton);
            index++;
        }

        // The scroll component receives the same list object, so later Adds and the Clear in
        // deleteAll show there too.
        this.GetComponent<listOfSavesScroll>().listOfCross = listOfCross;
    }



    private void showGameSaves()
    {
        int index = 0;
        DirectoryInfo dir = new DirectoryInfo(Application.persistentDataPath);
        FileInfo[] info = dir.GetFiles("*.gamedat");

        foreach (FileInfo f in info)
        {
            String name = f.Name;
            Vector3 vct = new Vector3(button.transform.position.x, button.transform.position.y - 80 * (Screen.height/480f) * index, button.transform.position.z);
            GameObject saveButton = Instantiate(button, vct, Quaternion.identity);
            saveButton.transform.name = "gameSave";
            saveButton.transform.SetParent(button.transform.parent);
            int indexof = f.Name.IndexOf('.');
            saveButton.GetComponentInChildren<Text>().text = f.Name.Substring(0, indexof);
            saveButton.transform.localScale = new Vector3(1, 1, 1);
            saveButton.GetComponent<Button>().onClick.AddListener(()
                => sendMessage(name));


            listOfGame.Add(saveButton);
            index++;
        }

        this.GetComponent<listOfSavesScroll>().listOfGame = listOfGame;
    }

    /// <summary>
    /// Passes the full file name, extension included, because LoadSceneWithSave chooses the scene
    /// from it.
    /// </summary>
    private void sendMessage(String name)
    {
        image.SetActive(true);
        load.SendMessage("LoadSceneWithSave", name);
    }
}
