/*
 * Maps game actions to keyboard keys, fills in defaults the first time the class is used, and
 * offers axis and touch-area queries. The map is a static Hashtable, so every scene shares it and
 * any rebinding made through SetKeyCode lasts for the whole run.
 */
using UnityEngine;
using System.Collections;

public enum RTKeys
{
	SpeedUp,
	SpeedDown,
	LandingGear,
	FireMissile,
	SelectTarget,
	ChangeCamera,
	FireBullet,
	ShowMap,
	Boost,
	ChangeAmmo,
	WantedSomething
}

public enum RTAxis
{
	Speed
}

public static class RTInputManager
{
	public static Hashtable hashKeyMap;
	
	static RTInputManager()
	{
		hashKeyMap = new Hashtable();
		LoadDefaultKeys();
	}
	
	/// <summary>
	/// Uses Add, so calling this again without clearing the map throws on the keys already present.
	/// WantedSomething gets no default entry.
	/// </summary>
	public static void LoadDefaultKeys()
	{
		hashKeyMap.Add(RTKeys.SpeedUp, KeyCode.W);
		hashKeyMap.Add(RTKeys.SpeedDown, KeyCode.S);
		hashKeyMap.Add(RTKeys.LandingGear, KeyCode.G);
		hashKeyMap.Add(RTKeys.FireMissile, KeyCode.Keypad1);
		hashKeyMap.Add(RTKeys.SelectTarget, KeyCode.T);
		hashKeyMap.Add(RTKeys.ChangeCamera, KeyCode.C);
		hashKeyMap.Add(RTKeys.FireBullet, KeyCode.Keypad0);
		hashKeyMap.Add(RTKeys.ShowMap, KeyCode.M);
		hashKeyMap.Add(RTKeys.ChangeAmmo, KeyCode.A);
		hashKeyMap.Add(RTKeys.Boost, KeyCode.E);
	}
	
	/// <summary>
	/// Unboxes the stored value, so an action with no entry yet, such as WantedSomething, gives
	/// null and the cast throws.
	/// </summary>
	public static KeyCode GetKeyCode(RTKeys key)
	{
		return (KeyCode)hashKeyMap[key];
	}

	/// <summary>
	/// Indexer assignment adds a missing action or overwrites an existing one.
	/// </summary>
	public static void SetKeyCode(RTKeys key, KeyCode code)
	{
		hashKeyMap[key] = code;
	}
	
	public static float GetAxis(RTAxis axis)
	{
		float axisVal = 0;
		
		switch (axis)
		{
		case RTAxis.Speed:
			axisVal = Input.GetAxis("Speed");
			break;
		}
		
		return axisVal;
	}

	/// <summary>
	/// Returns the first touch inside area, edges included. Touch positions are screen pixels from
	/// the bottom-left, so area must use that origin. For example, area (0,0,100,50) accepts a
	/// touch at (100,50).
	/// </summary>
	public static bool IsTouchIn(Rect area, out Touch touch)
	{
		if (Input.touchCount < 0)
		{
			touch = new Touch();
			return false;
		}

		foreach (Touch _touch in Input.touches)
		{
			if (_touch.position.x >= area.x)
			{
				if (_touch.position.y >= area.y)
				{
					if (_touch.position.x <= (area.x + area.width))
					{
						if (_touch.position.y <= (area.y + area.height))
						{
							touch = _touch;
							return true;
						}
					}
				}
			}
		}

		touch = new Touch();
		return false;
	}

	public static void SaveKeyMap()
	{

	}
}
