// Stand-in for the SpriteManager plug-in's SpriteManager, written from the game's calls: a component
// keeping a list of sprites, each carried by a client GameObject. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class SpriteManager : MonoBehaviour
{
	internal readonly List<Sprite> sprites = new List<Sprite>();

	// A width x height quad on client, showing the texture's pixels from (leftPixelX, bottomPixelY).
	public Sprite AddSprite(GameObject client, float width, float height, int leftPixelX, int bottomPixelY, int pixelWidth, int pixelHeight, bool billboarded)
	{
		Sprite sprite = new Sprite(client, width, height, new Rect(leftPixelX, bottomPixelY, pixelWidth, pixelHeight), billboarded);
		sprite.Refresh();
		sprites.Add(sprite);
		return sprite;
	}

	public void RemoveSprite(Sprite sprite)
	{
		sprites.Remove(sprite);
	}

	// The client moved: the sprite follows.
	public void Transform(Sprite sprite)
	{
		if (sprite != null) sprite.Refresh();
	}
}
