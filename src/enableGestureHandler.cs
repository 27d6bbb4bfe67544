/*
 * Turns the rotate, scale and pan handlers on the RotateCross object off and on. A second method
 * also covers clickHandler. Each method keeps its own flag, and both start true, so the two
 * toggles do not track each other.
 */
using UnityEngine;

public class enableGestureHandler : MonoBehaviour
{
    private GameObject gesture;
    private bool isEnable=true;
    private bool isEnableWithClick = true;

	// Use this for initialization
	void Start () {
        gesture = GameObject.Find("RotateCross");

	}
	
    /// <summary>
    /// Each call inverts the three components, so two calls restore them. It does not read or
    /// change isEnableWithClick, so mixing it with switchGestureWithClick can leave that flag out
    /// of step with the components.
    /// </summary>
    public void switchGestureWithoutClick()
    {
        if (isEnable)
        {
            gesture.GetComponent<rotate_Handler>().enabled = false;
            gesture.GetComponent<scale_Handler>().enabled = false;
            gesture.GetComponent<pan_handler>().enabled = false;
            isEnable = false;
        }
        else
        {
            gesture.GetComponent<rotate_Handler>().enabled = true;
            gesture.GetComponent<scale_Handler>().enabled = true;
            gesture.GetComponent<pan_handler>().enabled = true;
            isEnable = true;
        }
    }

    /// <summary>
    /// The same toggle with clickHandler added. The save panel's succesSave calls it when the
    /// loaded scene is GameScene.
    /// </summary>
    public void switchGestureWithClick()
    {
        if (isEnableWithClick)
        {
            gesture.GetComponent<rotate_Handler>().enabled = false;
            gesture.GetComponent<scale_Handler>().enabled = false;
            gesture.GetComponent<pan_handler>().enabled = false;
            gesture.GetComponent<clickHandler>().enabled = false;
            isEnableWithClick = false;
        }
        else
        {
            gesture.GetComponent<rotate_Handler>().enabled = true;
            gesture.GetComponent<scale_Handler>().enabled = true;
            gesture.GetComponent<pan_handler>().enabled = true;
            gesture.GetComponent<clickHandler>().enabled = true;
            isEnableWithClick = true;
        }
    }
}
