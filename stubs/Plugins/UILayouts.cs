// Stand-ins for the UIToolkit plug-in's layouts, written from the game's calls: an absolute layout
// (children stay where they are put), a row, a column and a scrolling row.
public class UIAbsoluteLayout : UIAbstractContainer
{
	public UIAbsoluteLayout()
		: base(0)
	{
	}
}

public class UIHorizontalLayout : UIAbstractContainer
{
	public UIHorizontalLayout(int spacing)
		: base(spacing)
	{
	}

	internal override void Layout()
	{
		LayoutLine(true, 0f);
	}
}

public class UIVerticalLayout : UIAbstractContainer
{
	public UIVerticalLayout()
		: base(0)
	{
	}

	internal override void Layout()
	{
		LayoutLine(false, 0f);
	}
}

public class UIScrollableHorizontalLayout : UIAbstractTouchableContainer
{
	public UIScrollableHorizontalLayout(int spacing)
		: base(spacing)
	{
	}

	internal override void Layout()
	{
		LayoutLine(true, scrollOffset);
	}
}
