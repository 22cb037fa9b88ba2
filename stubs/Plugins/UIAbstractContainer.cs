// Stand-in for the UIToolkit plug-in's UIAbstractContainer, written from the game's calls: an undrawn
// object whose children (added with addChild) it places. Its position is its top-left corner; its
// size is the one given to setSize, else that of its content and insets. Hiding it hides the
// children, its alpha fades them, and setting its zIndex sets theirs. Between beginUpdates and
// endUpdates the layout waits.
using System;
using UnityEngine;

public abstract class UIAbstractContainer : UIObject
{
	public enum UIContainerAlignMode { Left, Center, Right }

	public enum UIContainerVerticalAlignMode { Top, Middle, Bottom }

	internal readonly int spacing;
	internal bool sized;
	int updating;
	UIEdgeInsets insets;
	UIContainerAlignMode alignModeField = UIContainerAlignMode.Left;
	UIContainerVerticalAlignMode verticalAlignModeField = UIContainerVerticalAlignMode.Top;

	internal UIAbstractContainer(int spacing)
	{
		this.spacing = spacing;
	}

	public UIEdgeInsets edgeInsets
	{
		get { return insets; }
		set
		{
			insets = value;
			Relayout();
		}
	}

	public UIContainerAlignMode alignMode
	{
		get { return alignModeField; }
		set
		{
			alignModeField = value;
			Relayout();
		}
	}

	public UIContainerVerticalAlignMode verticalAlignMode
	{
		get { return verticalAlignModeField; }
		set
		{
			verticalAlignModeField = value;
			Relayout();
		}
	}

	public override float zIndex
	{
		get { return base.zIndex; }
		set
		{
			base.zIndex = value;
			foreach (UIObject child in children) child.zIndex = value;
		}
	}

	public void addChild(params UISprite[] children)
	{
		foreach (UISprite child in children)
			if (child != null) child.parentUIObject = this;
		Relayout();
	}

	public void beginUpdates()
	{
		updating++;
	}

	public void endUpdates()
	{
		if (updating > 0) updating--;
		Relayout();
	}

	public void setSize(float width, float height)
	{
		widthField = width;
		heightField = height;
		sized = true;
		Relayout();
	}

	public override void transformChanged()
	{
		Layout();
	}

	void Relayout()
	{
		if (updating == 0) Layout();
	}

	// Places the children; an absolute layout leaves them where they are.
	internal virtual void Layout()
	{
	}

	// Lays the children out in a row (horizontal) or a column, spacing apart, inside the insets,
	// shifted along the line by offset (scrolling). Along the line, a shorter content is aligned by
	// alignMode (row) or verticalAlignMode (column); across it, each child is aligned by the other.
	internal void LayoutLine(bool horizontal, float offset)
	{
		float along = 0f, across = 0f;
		foreach (UIObject child in children)
		{
			float w = ChildWidth(child), h = ChildHeight(child);
			along += horizontal ? w : h;
			across = Math.Max(across, horizontal ? h : w);
		}
		if (children.Count > 1) along += spacing * (children.Count - 1);
		if (!sized)
		{
			widthField = (horizontal ? along : across) + insets.left + insets.right;
			heightField = (horizontal ? across : along) + insets.top + insets.bottom;
		}
		float innerWidth = widthField - insets.left - insets.right;
		float innerHeight = heightField - insets.top - insets.bottom;

		float cursor = horizontal ? insets.left : insets.top;
		float slack = (horizontal ? innerWidth : innerHeight) - along;
		if (slack > 0f)
			cursor += horizontal ? Share(alignModeField == UIContainerAlignMode.Center, alignModeField == UIContainerAlignMode.Right, slack)
				: Share(verticalAlignModeField == UIContainerVerticalAlignMode.Middle, verticalAlignModeField == UIContainerVerticalAlignMode.Bottom, slack);
		cursor += offset;

		foreach (UIObject child in children)
		{
			float w = ChildWidth(child), h = ChildHeight(child);
			if (horizontal)
			{
				float y = insets.top + Share(verticalAlignModeField == UIContainerVerticalAlignMode.Middle, verticalAlignModeField == UIContainerVerticalAlignMode.Bottom, innerHeight - h);
				child.PlaceInParent(cursor, y);
				cursor += w + spacing;
			}
			else
			{
				float x = insets.left + Share(alignModeField == UIContainerAlignMode.Center, alignModeField == UIContainerAlignMode.Right, innerWidth - w);
				child.PlaceInParent(x, cursor);
				cursor += h + spacing;
			}
		}
	}

	static float Share(bool middle, bool end, float free)
	{
		if (middle) return free * 0.5f;
		return end ? free : 0f;
	}

	static float ChildWidth(UIObject child)
	{
		return Math.Abs(child.width * child.scale.x);
	}

	static float ChildHeight(UIObject child)
	{
		return Math.Abs(child.height * child.scale.y);
	}
}
