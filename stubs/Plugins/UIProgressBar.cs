// Stand-in for the UIToolkit plug-in's UIProgressBar, written from the game's calls: a sprite whose
// drawn width is its full width times value (0..1). The full width is the width at creation (0 with
// no atlas) until UpdateWidth() takes the current width (after setSize) as the full one. A
// right-to-left bar keeps its right edge and shrinks towards it.
using System;
using UnityEngine;

public class UIProgressBar : UISprite
{
	readonly bool rightToLeft;
	float fullWidth;
	float valueField = 1f;

	UIProgressBar(UIToolkit manager, string barFilename, int xPos, int yPos, bool rightToLeft, int depth)
		: base(manager, barFilename, xPos, yPos, depth)
	{
		this.rightToLeft = rightToLeft;
	}

	public static UIProgressBar create(UIToolkit manager, string barFilename, int xPos, int yPos, bool rightToLeft, int depth)
	{
		return new UIProgressBar(manager, barFilename, xPos, yPos, rightToLeft, depth);
	}

	public float value
	{
		get { return valueField; }
		set
		{
			valueField = Math.Max(0f, Math.Min(1f, value));
			widthField = fullWidth * valueField;
		}
	}

	// After setSize: the width just set is the full width; value applies to it from now on.
	public void UpdateWidth()
	{
		if (widthField == fullWidth * valueField) return;
		fullWidth = widthField;
		widthField = fullWidth * valueField;
	}

	internal override Rect ScreenRect()
	{
		Rect r = base.ScreenRect();
		if (rightToLeft) r.x += Math.Abs((fullWidth - widthField) * WorldScale().x);
		return r;
	}
}
