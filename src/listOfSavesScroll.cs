/*
 * While the left button is held, drags whichever save list is visible and moves every button by
 * the same amount. Cross saves follow the pointer's pixel change since the last frame, and game
 * saves follow the Mouse Y axis. Stops at both ends keep the list from being pulled too far.
 */
using System.Collections.Generic;
using UnityEngine;

public class listOfSavesScroll : MonoBehaviour
{

    
    private Vector3 startMoving;
    private float move;
    /// <summary>
    /// listOfSaves assigns the same list objects it keeps.
    /// </summary>
    public List<GameObject> listOfCross = new List<GameObject>(), listOfGame = new List<GameObject>();
    /// <summary>
    /// speed scales the drag; Omezení is the pixel margin used by both stops.
    /// </summary>
    private float speed = 1;
    private float Omezení = 60;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () {
	    if (Input.GetMouseButtonDown(0))
	    {
	        // The reference point is set on press and reset at the end of every held frame, so
	        // move is the change since the last frame.
	        startMoving = Input.mousePosition;
	    }
	    else
	        if (Input.GetMouseButton(0))
	        {
	            // Only the list whose first button is active scrolls, and cross saves are checked
	            // first.
	            if (listOfCross.Count>0 && listOfCross[0].activeSelf)
	                {
	                    if (startMoving.y < Input.mousePosition.y)
	                    {
	                        // An upward drag continues only while the last button is below 60
	                        // pixels. The check comes before the move, so a single frame can carry
	                        // the list past that line.
	                        if (listOfCross[listOfCross.Count - 1].transform.position.y < Omezení)
	                        {
	                            foreach (GameObject obj in listOfCross)
	                            {
	                                move = Input.mousePosition.y - startMoving.y;
	                                obj.transform.position = new Vector3(obj.transform.position.x,
	                                    obj.transform.position.y + (move*speed), obj.transform.position.z);
	                            }
	                        }
	                    }
	                    else if (startMoving.y > Input.mousePosition.y)
	                    {
	                        // A downward drag stops once the first button is no longer above
	                        // Screen.height - 60. On a 480-high screen, that is at y 420 or lower.
	                        if (listOfCross[0].transform.position.y > Screen.height - (Omezení))
	                        {
	                            foreach (GameObject obj in listOfCross)
	                            {
	                                move = startMoving.y - Input.mousePosition.y;
	                                obj.transform.position = new Vector3(obj.transform.position.x,
	                                    obj.transform.position.y - (move*speed), obj.transform.position.z);
	                            }
	                        }
	                    }
	                }
	                else if (listOfGame.Count>0 && listOfGame[0].activeSelf)
	                        {
	                                // Game saves move by the Mouse Y axis times speed, not by
	                                // pixel change, but use the same two stops.
	                                if (Input.GetAxis("Mouse Y") > 0)
	                                {
	                                    if (listOfGame[listOfGame.Count - 1].transform.position.y <
	                                        Omezení)
	                                    {
	                                        foreach (GameObject obj in listOfGame)
	                                        {
	                                            obj.transform.position = new Vector3(obj.transform.position.x,
	                                                obj.transform.position.y +
	                                                Input.GetAxis("Mouse Y")*speed, obj.transform.position.z);
	                                        }
	                                    }
	                                }
	                                else if (Input.GetAxis("Mouse Y") < 0)
	                                {
	                                    if (listOfGame[0].transform.position.y > Screen.height - Omezení)
	                                    {
	                                        foreach (GameObject obj in listOfGame)
	                                        {
	                                            obj.transform.position = new Vector3(obj.transform.position.x,
	                                                obj.transform.position.y +
	                                                Input.GetAxis("Mouse Y")*speed, obj.transform.position.z);
	                                        }
	                                    }
	                                }
	                        }
	            startMoving=Input.mousePosition;
	        }
	        else
	            if (Input.GetMouseButtonUp(0))
	            {
	                move = 0;
	            }
	}
}
