// Stand-in for the UIToolkit plug-in's UIToolkit, written from the game's calls: a sprite layer that
// also takes touches. Its Update reads Input.touches: a touch that begins on a visible button goes to
// the topmost one (drawn last), which gets the rest of that touch. An inactive layer takes no touches.
using System.Collections.Generic;
using UnityEngine;

public class UIToolkit : UISpriteManager
{
	readonly Dictionary<int, UITouchableSprite> held = new Dictionary<int, UITouchableSprite>();

	void Update()
	{
		foreach (Touch touch in Input.touches)
		{
			Vector2 p = new Vector2(touch.position.x, Screen.height - touch.position.y);
			UITouchableSprite target;
			if (touch.phase == TouchPhase.Began)
			{
				target = TopmostAt(p);
				if (target == null) continue;
				held[touch.fingerId] = target;
				target.TouchBegan();
			}
			else if (held.TryGetValue(touch.fingerId, out target))
			{
				bool inside = target.TakesTouchAt(p);
				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
				{
					held.Remove(touch.fingerId);
					target.TouchEnded(touch.phase == TouchPhase.Ended && inside);
				}
				else target.TouchMoved(inside);
			}
		}
	}

	void OnDisable()
	{
		foreach (UITouchableSprite target in held.Values) target.TouchLost();
		held.Clear();
	}

	internal UITouchableSprite TopmostAt(Vector2 guiPoint)
	{
		List<UIObject> sorted = InDrawOrder();
		for (int i = sorted.Count - 1; i >= 0; i--)
		{
			UITouchableSprite t = sorted[i] as UITouchableSprite;
			if (t != null && t.TakesTouchAt(guiPoint)) return t;
		}
		return null;
	}

	// Whether a touch at that point would land on a button of an active layer.
	internal static bool AnyButtonAt(Vector2 guiPoint)
	{
		foreach (UIToolkit layer in (UIToolkit[])FindObjectsOfType(typeof(UIToolkit)))
			if (layer.isActiveAndEnabled && layer.TopmostAt(guiPoint) != null) return true;
		return false;
	}
}
