// Stand-in for the SpriteManager plug-in's SpriteManager, written from the game's calls: a component
// keeping a list of sprites, each carried by a client GameObject. Every frame its LateUpdate records
// what each enabled camera that draws its layer draws of them, for the host's screen print:
// `sprite uv:L,B X,Y WxH`, the sprite's texture corner (pixels from the texture's bottom-left) and
// its quad on the screen (GUI pixels from the top-left). A camera sees a sprite that lies inside its
// view between its clipping planes.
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

	static int Round(float f) { return (int)System.Math.Round(f); }

	void LateUpdate()
	{
		foreach (Camera cam in FindObjectsOfType(typeof(Camera)))
		{
			if (!cam.enabled || (cam.cullingMask & 1 << gameObject.layer) == 0) continue;
			foreach (Sprite s in sprites)
			{
				Vector3 v = cam.WorldToViewportPoint(s.position);
				if (v.z < cam.nearClipPlane || v.z > cam.farClipPlane || v.x < 0f || v.x > 1f || v.y < 0f || v.y > 1f) continue;
				Vector3 a = cam.WorldToScreenPoint(s.position - new Vector3(s.width, -s.height, 0f) * 0.5f);
				Vector3 b = cam.WorldToScreenPoint(s.position + new Vector3(s.width, -s.height, 0f) * 0.5f);
				EngineHost.Draw("sprite uv:" + (int)s.pixelRect.x + "," + (int)s.pixelRect.y + " " + Round(a.x) + ","
					+ Round(Screen.height - a.y) + " " + Round(b.x - a.x) + "x" + Round(a.y - b.y));
			}
		}
	}
}
