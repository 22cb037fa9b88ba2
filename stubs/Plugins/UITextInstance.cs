// Stand-in for the UIToolkit plug-in's UITextInstance, written from the game's calls: a piece of text
// on a layer. With no font metrics it has no size: position is the point the text is anchored at,
// and the screen print gives that point.
using UnityEngine;

public class UITextInstance : UIObject
{
	string textField;
	float textScaleField;
	UITextAlignMode alignModeField;
	UITextVerticalAlignMode verticalAlignModeField;

	internal UITextInstance(UIText font, string text, float xPos, float yPos, float scale, int depth, Color color)
	{
		manager = font.manager;
		textField = text ?? "";
		textScaleField = scale;
		position = new Vector3(xPos, -yPos, 0f);
		zIndex = depth;
		this.color = color;
		if (!ReferenceEquals(manager, null)) manager.Add(this);
	}

	public string text
	{
		get { return textField; }
		set { textField = value ?? ""; }
	}

	// The size of the glyphs (the font's size times this), apart from scale.
	public float textScale
	{
		get { return textScaleField; }
		set { textScaleField = value; }
	}

	public UITextAlignMode alignMode
	{
		get { return alignModeField; }
		set { alignModeField = value; }
	}

	public UITextVerticalAlignMode verticalAlignMode
	{
		get { return verticalAlignModeField; }
		set { verticalAlignModeField = value; }
	}

	internal override string DrawLine()
	{
		if (!IsShown()) return null;
		Vector2 p = ScreenOrigin();
		if (!OnScreen(new Rect(p.x, p.y, 0f, 0f))) return null;
		return "ui-text \"" + textField.Replace("\r", "").Replace("\n", "\\n") + "\" " + Round(p.x) + "," + Round(p.y);
	}
}
