// Stand-in for the UIToolkit plug-in's positioning extension methods, written from the game's calls.
// Each places an object's drawn rectangle (scale applied) within its parent's rectangle, or within
// the screen when it has no parent. The percentages are fractions of that rectangle (0.05 = 5 %),
// the vertical one always first; the pixels form counts screen pixels.
using UnityEngine;

public static class IPositionablePositioningExtensions
{
	// Top-left corner that far from the frame's top and left edges.
	public static void positionFromTopLeft(this IPositionable sprite, float percentFromTop, float percentFromLeft)
	{
		Place(sprite, 0f, percentFromTop, 0f, percentFromLeft);
	}

	// Top-right corner that far from the frame's top and right edges.
	public static void positionFromTopRight(this IPositionable sprite, float percentFromTop, float percentFromRight)
	{
		Place(sprite, 0f, percentFromTop, 1f, -percentFromRight);
	}

	// Bottom-left corner that far from the frame's bottom and left edges.
	public static void positionFromBottomLeft(this IPositionable sprite, float percentFromBottom, float percentFromLeft)
	{
		Place(sprite, 1f, -percentFromBottom, 0f, percentFromLeft);
	}

	// Bottom-right corner that far from the frame's bottom and right edges.
	public static void positionFromBottomRight(this IPositionable sprite, float percentFromBottom, float percentFromRight)
	{
		Place(sprite, 1f, -percentFromBottom, 1f, -percentFromRight);
	}

	// Top edge that far from the frame's top, centred across it and then moved right by percentFromLeft.
	public static void positionFromTop(this IPositionable sprite, float percentFromTop, float percentFromLeft)
	{
		Place(sprite, 0f, percentFromTop, 0.5f, percentFromLeft);
	}

	// Bottom edge that far from the frame's bottom, centred across it.
	public static void positionFromBottom(this IPositionable sprite, float percentFromBottom)
	{
		Place(sprite, 1f, -percentFromBottom, 0.5f, 0f);
	}

	// Left edge that far from the frame's left, centred down it and then moved down by percentFromTop.
	public static void positionFromLeft(this IPositionable sprite, float percentFromTop, float percentFromLeft)
	{
		Place(sprite, 0.5f, percentFromTop, 0f, percentFromLeft);
	}

	// Centred in the frame, then moved down by percentFromTop and right by percentFromLeft.
	public static void positionFromCenter(this IPositionable sprite, float percentFromTop, float percentFromLeft)
	{
		Place(sprite, 0.5f, percentFromTop, 0.5f, percentFromLeft);
	}

	public static void positionCenter(this IPositionable sprite)
	{
		Place(sprite, 0.5f, 0f, 0.5f, 0f);
	}

	// Bottom-left corner that many pixels from the frame's bottom and left edges.
	public static void pixelsFromBottomLeft(this IPositionable sprite, int pixelsFromBottom, int pixelsFromLeft)
	{
		UIObject o = sprite as UIObject;
		if (o == null) return;
		Rect frame = o.FrameRect();
		Vector2 size = o.ScreenSize();
		o.PlaceTopLeft(frame.x + pixelsFromLeft, frame.y + frame.height - pixelsFromBottom - size.y);
	}

	// The object's anchor on each axis (0 = top/left edge, 0.5 = centre, 1 = bottom/right edge) goes
	// to the same fraction of the frame, moved by the given fraction of the frame's size.
	static void Place(IPositionable sprite, float alongY, float offsetY, float alongX, float offsetX)
	{
		UIObject o = sprite as UIObject;
		if (o == null) return;
		Rect frame = o.FrameRect();
		Vector2 size = o.ScreenSize();
		float left = frame.x + frame.width * (alongX + offsetX) - size.x * alongX;
		float top = frame.y + frame.height * (alongY + offsetY) - size.y * alongY;
		o.PlaceTopLeft(left, top);
	}
}
