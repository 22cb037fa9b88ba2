/*
 * The top-down map camera, off at the start. ToggleCamera turns it on or off; OnPause turns it off
 * and OnUnpause gives it back the state it had.
 */
using UnityEngine;

public class MinimapCamera : MonoBehaviour
{
	static MinimapCamera instance;
	public static MinimapCamera Instance { get { return instance; } }

	Camera cam;
	bool onBeforePause;

	public Camera Cam { get { return cam; } }

	void Awake()
	{
		instance = this;
		cam = GetComponent<Camera>();
		cam.enabled = false;
	}

	public void ToggleCamera()
	{
		cam.enabled = !cam.enabled;
	}

	public void OnPause()
	{
		onBeforePause = cam.enabled;
		cam.enabled = false;
	}

	public void OnUnpause()
	{
		cam.enabled = onBeforePause;
	}
}
