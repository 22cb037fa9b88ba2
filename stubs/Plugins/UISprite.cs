// Stand-in for the UIToolkit plug-in's UISprite, written from the game's calls: an image of a layer,
// known by its file name, with a size (0x0 until setSize, as there is no atlas to read it from).
using UnityEngine;

public class UISprite : UIObject
{
	UIUVRect frame;

	internal UISprite(UISpriteManager manager, string fileName, float xPos, float yPos, float depth)
	{
		this.manager = manager;
		frame = new UIUVRect(fileName);
		position = new Vector3(xPos, -yPos, 0f);
		zIndex = depth;
		if (!ReferenceEquals(manager, null)) manager.Add(this);
	}

	// The image shown.
	public UIUVRect uvFrame
	{
		get { return frame; }
		set { frame = value; }
	}

	internal virtual string ImageName
	{
		get { return frame.fileName; }
	}

	public void setSize(float width, float height)
	{
		widthField = width;
		heightField = height;
	}

	// Makes position the sprite's centre from now on (it scales about its centre), without moving it.
	public void centerize()
	{
		if (centered) return;
		Vector3 p = position;
		position = new Vector3(p.x + width * scale.x * 0.5f, p.y - height * scale.y * 0.5f, p.z);
		centered = true;
	}

	// The sprite batches nothing here: changes show at once.
	public void beginUpdates()
	{
	}

	public void endUpdates()
	{
	}

	internal virtual string Kind
	{
		get { return "ui-sprite"; }
	}

	internal override string DrawLine()
	{
		if (!IsShown()) return null;
		Rect r = ScreenRect();
		if (r.width <= 0f || r.height <= 0f || !OnScreen(r)) return null;
		return Kind + " " + ImageName + " " + Format(r);
	}
}
