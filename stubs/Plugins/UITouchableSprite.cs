// Stand-in for the UIToolkit plug-in's UITouchableSprite, written from the game's calls: a sprite its
// layer hands touches to (a touch that begins on it, and how that touch ends).
using UnityEngine;

public abstract class UITouchableSprite : UISprite, ITouchable
{
	internal bool highlighted;

	internal UITouchableSprite(UISpriteManager manager, string fileName, float xPos, float yPos, float depth)
		: base(manager, fileName, xPos, yPos, depth)
	{
	}

	// A visible sprite under that screen point (GUI pixels from the top-left).
	internal bool TakesTouchAt(Vector2 guiPoint)
	{
		if (!IsShown()) return false;
		Rect r = ScreenRect();
		return r.width > 0f && r.height > 0f && r.Contains(guiPoint) && InsideClips(guiPoint);
	}

	internal abstract void TouchBegan();

	// The touch moved: highlighted only while the finger is on it.
	internal void TouchMoved(bool inside)
	{
		highlighted = inside;
	}

	internal abstract void TouchEnded(bool inside);

	// The layer went away under a held touch: no event, just let go.
	internal void TouchLost()
	{
		highlighted = false;
	}
}
