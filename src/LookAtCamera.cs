/*
 * Turns the object toward the main camera in LateUpdate, after the camera has moved this frame.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour 
{	
	void LateUpdate () 
	{
		Camera cam = Camera.main;
		
		if (cam)
			transform.LookAt(cam.transform);
	}
}
