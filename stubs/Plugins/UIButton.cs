// Stand-in for the UIToolkit plug-in's UIButton, written from the game's calls: a touchable sprite
// with a second image shown while pressed. A touch that begins on it raises onTouchDown (and plays
// touchDownSound); when that touch ends, onTouchUpInside if it ends on the button, then onTouchUp.
using System;
using UnityEngine;

public class UIButton : UITouchableSprite
{
	public UIUVRect highlightedUVframe;
	public AudioClip touchDownSound;

	public event Action<UIButton> onTouchDown;
	public event Action<UIButton> onTouchUp;
	public event Action<UIButton> onTouchUpInside;

	UIButton(UIToolkit manager, string filename, string highlightedFilename, int xPos, int yPos)
		: base(manager, filename, xPos, yPos, 0f)
	{
		highlightedUVframe = new UIUVRect(highlightedFilename);
	}

	public static UIButton create(UIToolkit manager, string filename, string highlightedFilename, int xPos, int yPos)
	{
		return new UIButton(manager, filename, highlightedFilename, xPos, yPos);
	}

	internal override string ImageName
	{
		get { return highlighted && highlightedUVframe.fileName != null ? highlightedUVframe.fileName : base.ImageName; }
	}

	internal override string Kind
	{
		get { return "ui-button"; }
	}

	internal override void TouchBegan()
	{
		highlighted = true;
		if (touchDownSound != null && manager != null) manager.PlaySound(touchDownSound);
		if (onTouchDown != null) onTouchDown(this);
	}

	internal override void TouchEnded(bool inside)
	{
		highlighted = false;
		if (inside && onTouchUpInside != null) onTouchUpInside(this);
		if (onTouchUp != null) onTouchUp(this);
	}
}
