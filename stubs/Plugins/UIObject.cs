// Stand-in for the UIToolkit plug-in's UIObject, written from the game's calls: the base of sprites,
// text instances and containers. Coordinates are GUI pixels with x to the right and y NEGATIVE
// downwards (a point 30 px below the top of the screen has y = -30). position (the same as
// localPosition) is relative to parentUIObject, or to the top-left of the screen without one, and
// is the object's top-left corner, or its centre once centerize() was called. Children follow
// their parent's position and scale; hidden hides children too; a container's alpha fades its
// children.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIObject : IPositionable
{
	static int created;

	internal readonly int serial;
	internal UISpriteManager manager;        // the layer that draws it; null for containers and spacers
	internal readonly List<UIObject> children = new List<UIObject>();
	internal bool centered;
	internal float widthField, heightField;

	UIObject parent;
	Vector3 localPositionField;
	Vector3 localScaleField = Vector3.one;
	Vector3 eulerAnglesField;
	Color colorField = Color.white;
	bool hiddenField;
	float zIndexField;

	public bool autoRefreshPositionOnScaling = true;
	public object userData;

	internal UIObject()
	{
		serial = ++created;
	}

	public Vector3 position
	{
		get { return localPositionField; }
		set { localPositionField = value; }
	}

	public Vector3 localPosition
	{
		get { return localPositionField; }
		set { localPositionField = value; }
	}

	public Vector3 scale
	{
		get { return localScaleField; }
		set { localScaleField = value; }
	}

	public Vector3 localScale
	{
		get { return localScaleField; }
		set { localScaleField = value; }
	}

	// Kept for the callers; the screen print does not show rotation.
	public Vector3 eulerAngles
	{
		get { return eulerAnglesField; }
		set { eulerAnglesField = value; }
	}

	public Color color
	{
		get { return colorField; }
		set { colorField = value; }
	}

	public virtual bool hidden
	{
		get { return hiddenField; }
		set { hiddenField = value; }
	}

	// Lower is nearer: an item with a lower zIndex is drawn over one with a higher zIndex.
	public virtual float zIndex
	{
		get { return zIndexField; }
		set { zIndexField = value; }
	}

	// Size before scaling.
	public virtual float width { get { return widthField; } }
	public virtual float height { get { return heightField; } }

	// Setting the parent keeps the object where it is on the screen.
	public UIObject parentUIObject
	{
		get { return parent; }
		set
		{
			if (value == parent) return;
			for (UIObject p = value; p != null; p = p.parent)
				if (p == this) return;
			Vector2 origin = ScreenOrigin();
			if (parent != null) parent.children.Remove(this);
			parent = value;
			if (parent != null) parent.children.Add(this);
			SetScreenOrigin(origin.x, origin.y);
		}
	}

	// Containers lay their children out again; other objects have nothing to refresh.
	public virtual void transformChanged()
	{
	}

	// Geometry, in GUI pixels from the top-left of the screen.

	internal Vector2 WorldScale()
	{
		float sx = localScaleField.x, sy = localScaleField.y;
		for (UIObject p = parent; p != null; p = p.parent)
		{
			sx *= p.localScaleField.x;
			sy *= p.localScaleField.y;
		}
		return new Vector2(sx, sy);
	}

	// Where position puts the object on the screen.
	internal Vector2 ScreenOrigin()
	{
		if (parent == null) return new Vector2(localPositionField.x, -localPositionField.y);
		Vector2 o = parent.ScreenOrigin();
		Vector2 s = parent.WorldScale();
		return new Vector2(o.x + s.x * localPositionField.x, o.y - s.y * localPositionField.y);
	}

	// Moves the object so that position lands on that screen point.
	internal void SetScreenOrigin(float x, float y)
	{
		if (parent == null)
		{
			localPositionField = new Vector3(x, -y, localPositionField.z);
			return;
		}
		Vector2 o = parent.ScreenOrigin();
		Vector2 s = parent.WorldScale();
		localPositionField = new Vector3(Divide(x - o.x, s.x), -Divide(y - o.y, s.y), localPositionField.z);
	}

	static float Divide(float v, float by)
	{
		return by == 0f ? v : v / by;
	}

	// The drawn size: width and height with the scale applied.
	internal Vector2 ScreenSize()
	{
		Vector2 s = WorldScale();
		return new Vector2(Math.Abs(width * s.x), Math.Abs(height * s.y));
	}

	// The drawn rectangle.
	internal virtual Rect ScreenRect()
	{
		Vector2 o = ScreenOrigin();
		Vector2 size = ScreenSize();
		if (centered) return new Rect(o.x - size.x * 0.5f, o.y - size.y * 0.5f, size.x, size.y);
		return new Rect(o.x, o.y, size.x, size.y);
	}

	// Moves the object so that its drawn rectangle's top-left corner lands on that screen point.
	internal void PlaceTopLeft(float left, float top)
	{
		Vector2 size = ScreenSize();
		if (centered) SetScreenOrigin(left + size.x * 0.5f, top + size.y * 0.5f);
		else SetScreenOrigin(left, top);
	}

	// Places the drawn rectangle's top-left corner at (x, y) pixels of the parent's space (no
	// scaling by the parent): the containers' layout.
	internal void PlaceInParent(float x, float y)
	{
		float w = Math.Abs(width * localScaleField.x), h = Math.Abs(height * localScaleField.y);
		if (centered)
		{
			x += w * 0.5f;
			y += h * 0.5f;
		}
		localPositionField = new Vector3(x, -y, localPositionField.z);
	}

	// The rectangle the positioning helpers measure from: the parent's, or the screen.
	internal Rect FrameRect()
	{
		if (parent == null) return new Rect(0, 0, Screen.width, Screen.height);
		return parent.ScreenRect();
	}

	// Visibility: not hidden, no hidden parent, alpha above zero (a container's alpha counts for
	// its children), every layer on the way active, and inside any scrolling container around it.
	internal bool IsShown()
	{
		if (hiddenField || !LayerLive(manager)) return false;
		float alpha = colorField.a;
		for (UIObject p = parent; p != null; p = p.parent)
		{
			if (p.hiddenField || !LayerLive(p.manager)) return false;
			if (p is UIAbstractContainer) alpha *= p.colorField.a;
			UIAbstractTouchableContainer clip = p as UIAbstractTouchableContainer;
			if (clip != null && clip.Clips && !Overlaps(clip.ScreenRect(), ScreenRect())) return false;
		}
		return alpha > 0f;
	}

	// Whether a screen point is inside every scrolling container around the object.
	internal bool InsideClips(Vector2 guiPoint)
	{
		for (UIObject p = parent; p != null; p = p.parent)
		{
			UIAbstractTouchableContainer clip = p as UIAbstractTouchableContainer;
			if (clip != null && clip.Clips && !clip.ScreenRect().Contains(guiPoint)) return false;
		}
		return true;
	}

	static bool LayerLive(UISpriteManager layer)
	{
		if (ReferenceEquals(layer, null)) return true;
		return layer != null && layer.isActiveAndEnabled;
	}

	// Whether b (which may have no size) lies at least partly inside a.
	internal static bool Overlaps(Rect a, Rect b)
	{
		return b.x <= a.x + a.width && b.x + b.width >= a.x && b.y <= a.y + a.height && b.y + b.height >= a.y;
	}

	// Objects of a layer that was destroyed (an old scene's) are left alone.
	internal bool Alive()
	{
		return ReferenceEquals(manager, null) || manager != null;
	}

	// The screen print line for this object, or null when it draws nothing.
	internal virtual string DrawLine()
	{
		return null;
	}

	internal static string Round(float v)
	{
		return ((int)Math.Round(v)).ToString(System.Globalization.CultureInfo.InvariantCulture);
	}

	internal static string Format(Rect r)
	{
		return Round(r.x) + "," + Round(r.y) + " " + Round(r.width) + "x" + Round(r.height);
	}

	internal static bool OnScreen(Rect r)
	{
		return Overlaps(new Rect(0, 0, Screen.width, Screen.height), r);
	}
}
