// Stand-in for the UIToolkit plug-in's UISpriteManager, written from the game's calls: a layer of
// sprites, each known by its image file name (any name is accepted; there is no atlas). Every frame
// its LateUpdate records what it shows for the host's screen print, back to front: higher zIndex
// first, then in creation order. An inactive layer draws nothing.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteManager : MonoBehaviour
{
	internal readonly List<UIObject> items = new List<UIObject>();

	public UISprite addSprite(string name, int xPos, int yPos)
	{
		return addSprite(name, xPos, yPos, 0);
	}

	public UISprite addSprite(string name, int xPos, int yPos, int depth)
	{
		return new UISprite(this, name, xPos, yPos, depth);
	}

	public UIUVRect uvRectForFilename(string filename)
	{
		return new UIUVRect(filename);
	}

	internal void Add(UIObject item)
	{
		items.Add(item);
	}

	internal void PlaySound(AudioClip clip)
	{
		AudioSource source = GetComponent<AudioSource>();
		if (source == null) source = gameObject.AddComponent<AudioSource>();
		source.PlayOneShot(clip);
	}

	// Back to front.
	internal List<UIObject> InDrawOrder()
	{
		List<UIObject> sorted = new List<UIObject>(items);
		sorted.Sort(DrawOrder);
		return sorted;
	}

	static int DrawOrder(UIObject a, UIObject b)
	{
		int c = b.zIndex.CompareTo(a.zIndex);
		return c != 0 ? c : a.serial.CompareTo(b.serial);
	}

	void LateUpdate()
	{
		foreach (UIObject item in InDrawOrder())
		{
			string line = item.DrawLine();
			if (line != null) EngineHost.Draw(line);
		}
	}
}
