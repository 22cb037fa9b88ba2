// Stand-in for the UIToolkit plug-in's UIAbstractTouchableContainer, written from the game's calls: a
// container that scrolls its content (scrollTo) and, once it has a size, shows only the children
// inside its rectangle. Taps reach the buttons inside it through their layers.
using UnityEngine;

public abstract class UIAbstractTouchableContainer : UIAbstractContainer, ITouchable
{
	internal float scrollOffset;

	internal UIAbstractTouchableContainer(int spacing)
		: base(spacing)
	{
	}

	public bool allowTouchBeganWhenMovedOver { get; set; }

	internal bool Clips
	{
		get { return sized; }
	}

	// Scrolls the content to that offset in pixels (negative moves it left); animated takes 0.3 s.
	public void scrollTo(int newOffset, bool animated)
	{
		float start = scrollOffset, target = newOffset;
		if (!animated)
		{
			UIAnimation.Cancel(this, "scroll");
			SetScroll(target);
			return;
		}
		UIAnimation.Start(this, "scroll", 0.3f, Easing.Sinusoidal.easeOut, delegate(float t)
		{
			SetScroll(UIAnimation.Lerp(start, target, t));
		});
	}

	void SetScroll(float offset)
	{
		scrollOffset = offset;
		Layout();
	}
}
