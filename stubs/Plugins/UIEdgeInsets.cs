// Stand-in for the UIToolkit plug-in's UIEdgeInsets, written from the game's calls: the margins a
// container keeps inside its edges, in pixels.
public struct UIEdgeInsets
{
	internal readonly int top, left, bottom, right;

	public UIEdgeInsets(int insetForAllSides)
	{
		top = left = bottom = right = insetForAllSides;
	}
}
