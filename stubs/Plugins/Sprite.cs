// Stand-in for the SpriteManager plug-in's Sprite, written from the game's calls: one quad a
// SpriteManager keeps, carried by its client GameObject.
using UnityEngine;

public class Sprite
{
	public GameObject client;

	internal readonly float width, height;
	internal readonly Rect pixelRect;     // the part of the texture shown, from its bottom-left
	internal readonly bool billboarded;
	internal Vector3 position;            // the client's position when last transformed

	internal Sprite(GameObject client, float width, float height, Rect pixelRect, bool billboarded)
	{
		this.client = client;
		this.width = width;
		this.height = height;
		this.pixelRect = pixelRect;
		this.billboarded = billboarded;
	}

	// Reads the client's position again.
	internal void Refresh()
	{
		if (client != null) position = client.transform.position;
	}
}
