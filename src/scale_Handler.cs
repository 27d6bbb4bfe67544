using TouchScript.Gestures;
using UnityEngine;
using System;

/// <summary>
/// Scales the cross in response to a pinch gesture.
/// </summary>
public class scale_Handler : MonoBehaviour {

	private ScaleGesture gesture;
	
	void Start () {
			
	}
	
	void OnEnable()
	{
		gameObject.GetComponent<ScaleGesture>().ScaleStarted += scaleStartedHandler;
		gameObject.GetComponent<ScaleGesture>().Scaled += scaledHandler;
	}
	
	void OnDisable()
	{
		gameObject.GetComponent<ScaleGesture>().ScaleStarted -= scaleStartedHandler;
		gameObject.GetComponent<ScaleGesture>().Scaled -= scaledHandler;
	}
	
	private void scaleStartedHandler(object sender, EventArgs e)
	{}

	private void scaledHandler(object sender, EventArgs e)
	{
		gesture = sender as ScaleGesture;
		// "cross" is the object the scale is read from: pan_handler sizes new tiles by it, and
		// loadSave saves it.
		GameObject cross = GameObject.Find("cross");
		cross.transform.localScale = cross.transform.localScale * gesture.DeltaScale;
	}

}
