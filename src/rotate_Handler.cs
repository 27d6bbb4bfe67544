/*
 * Turns this object about the vertical axis with a two-finger rotate gesture. Each event's change
 * in degrees is added to a running angle, and the rotation is rebuilt from that angle alone, which
 * zeroes any x or z tilt.
 */
using TouchScript.Gestures;
using UnityEngine;
using System;

public class rotate_Handler : MonoBehaviour {

	private RotateGesture gesture;
	private float rotation;
	
	void Start () {
			
	}
	
	void OnEnable()
	{
		gameObject.GetComponent<RotateGesture>().RotateStarted += rotateStartedHandler;
		gameObject.GetComponent<RotateGesture>().Rotated += rotatedHandler;
	}
	
	void OnDisable()
	{
		gameObject.GetComponent<RotateGesture>().RotateStarted -= rotateStartedHandler;
		gameObject.GetComponent<RotateGesture>().Rotated -= rotatedHandler;
	}
	
	private void rotateStartedHandler(object sender, EventArgs e)
	{
		// Each twist starts from where the object stands, which a loaded save may have set.
		rotation = transform.eulerAngles.y;
	}

	private void rotatedHandler(object sender, EventArgs e)
	{
		gesture = sender as RotateGesture;
		rotation += gesture.DeltaRotation;
		transform.rotation = Quaternion.Euler(0,rotation,0);
		
	}

}
