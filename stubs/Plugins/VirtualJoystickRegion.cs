// Stand-in for the VirtualJoystickRegion plug-in, written from the game's calls: a touch that begins
// inside region (and not on a UIToolkit button) becomes a stick. While it is held, VJRnormals is its
// offset from where it began, divided by radius and clamped to -1..1 (x right, y up the screen);
// releasing it, OnPause and switching the component or its object off reset VJRnormals to zero.
// Between OnPause and OnUnpause touches are ignored.
using System;
using UnityEngine;

public class VirtualJoystickRegion : MonoBehaviour
{
	public static Vector2 VJRnormals;

	// The screen area a touch must begin in, in fractions of the screen from its top-left corner
	// (the left half by default).
	public Rect region = new Rect(0f, 0f, 0.5f, 1f);

	// How far, in pixels, the finger moves for a full deflection.
	public float radius = 100f;

	bool paused;
	bool holding;
	int finger;
	Vector2 origin;

	void Update()
	{
		if (paused) return;
		bool seen = false;
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began)
			{
				if (holding || !Inside(touch.position)) continue;
				holding = true;
				seen = true;
				finger = touch.fingerId;
				origin = touch.position;
				VJRnormals = Vector2.zero;
			}
			else if (holding && touch.fingerId == finger)
			{
				seen = true;
				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) Release();
				else VJRnormals = new Vector2(Clamp((touch.position.x - origin.x) / radius), Clamp((touch.position.y - origin.y) / radius));
			}
		}
		if (holding && !seen) Release();
	}

	bool Inside(Vector2 screenPoint)
	{
		Vector2 gui = new Vector2(screenPoint.x, Screen.height - screenPoint.y);
		Rect area = new Rect(region.x * Screen.width, region.y * Screen.height, region.width * Screen.width, region.height * Screen.height);
		return area.Contains(gui) && !UIToolkit.AnyButtonAt(gui);
	}

	static float Clamp(float v)
	{
		return Math.Max(-1f, Math.Min(1f, v));
	}

	void Release()
	{
		holding = false;
		VJRnormals = Vector2.zero;
	}

	void OnDisable()
	{
		Release();
	}

	public void OnPause()
	{
		paused = true;
		Release();
	}

	public void OnUnpause()
	{
		paused = false;
	}
}
