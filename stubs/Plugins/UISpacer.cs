// Stand-in for the UIToolkit plug-in's UISpacer, written from the game's calls: an empty, undrawn
// sprite that takes room in a layout.
public class UISpacer : UISprite
{
	public UISpacer(int width, int height)
		: base(null, null, 0, 0, 0f)
	{
		setSize(width, height);
	}

	internal override string DrawLine()
	{
		return null;
	}
}
