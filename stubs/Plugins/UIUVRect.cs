// Stand-in for the UIToolkit plug-in's UIUVRect, written from the game's calls: with no real atlas,
// a frame is just the image file name it was asked for.
public struct UIUVRect
{
	internal readonly string fileName;

	internal UIUVRect(string fileName)
	{
		this.fileName = fileName;
	}
}
