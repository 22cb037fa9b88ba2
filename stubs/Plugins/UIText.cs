// Stand-in for the UIToolkit plug-in's UIText, written from the game's calls: a bitmap font (known by
// its file names only) that makes text instances on a layer. Its alignment and wrap settings are
// the defaults of the instances made after they are set.
using UnityEngine;

public class UIText
{
	internal readonly UIToolkit manager;
	internal readonly string fontFilename, textureFilename;

	public UITextAlignMode alignMode = UITextAlignMode.Left;
	public UITextVerticalAlignMode verticalAlignMode = UITextVerticalAlignMode.Top;
	public UITextLineWrapMode wrapMode = UITextLineWrapMode.None;
	public float lineWrapWidth;

	public UIText(UIToolkit manager, string fontFilename, string textureFilename)
	{
		this.manager = manager;
		this.fontFilename = fontFilename;
		this.textureFilename = textureFilename;
	}

	public UITextInstance addTextInstance(string text, float xPos, float yPos)
	{
		return addTextInstance(text, xPos, yPos, 1f);
	}

	public UITextInstance addTextInstance(string text, float xPos, float yPos, float scale)
	{
		return addTextInstance(text, xPos, yPos, scale, 0, Color.white, alignMode, verticalAlignMode);
	}

	public UITextInstance addTextInstance(string text, float xPos, float yPos, float scale, int depth, Color color, UITextAlignMode alignMode, UITextVerticalAlignMode verticalAlignMode)
	{
		UITextInstance instance = new UITextInstance(this, text, xPos, yPos, scale, depth, color);
		instance.alignMode = alignMode;
		instance.verticalAlignMode = verticalAlignMode;
		return instance;
	}
}
