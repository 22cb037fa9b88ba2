/*
 * Where a HUD button or text goes, in proportions of the screen, so that ScreenInput's layout fits
 * any screen size. x and y place the top-left corner as fractions of the screen's width and height
 * from its left and top edges. width and height size a button as fractions of the screen height, so
 * a square button stays square on a wider screen. A text is placed by x and y within its parent
 * object's rectangle instead (for example 0.5, 0.5 is the middle of the weapon button).
 */
using UnityEngine;
using System;

[Serializable]
public class UIScreenPosition
{
	public float x;
	public float y;
	public float width;
	public float height;

	/// <summary>
	/// The size is set first, as placing the corner of a button centred with centerize depends on
	/// its size.
	/// </summary>
	public void SetSizeAndPosition(UIButton button)
	{
		button.setSize(width * Screen.height, height * Screen.height);
		button.positionFromTopLeft(y, x);
	}

	public void SetPosition(UITextInstance text)
	{
		text.positionFromTopLeft(y, x);
	}
}
