// Small helpers the scene builders share: objects, placeholder art and sound, styles and
// rects given in percent of the screen, as the scenes' inspector values are written.
using UnityEngine;

public static class Make
{
	public static GameObject Obj(string name) { return new GameObject(name); }

	public static GameObject Obj(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	public static GameObject Obj(string name, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		return go;
	}

	// A named blank placeholder texture (no art ships with the game).
	public static Texture2D Tex(string name) { return EngineHost.Texture(name); }

	// A silent placeholder clip of the given length in seconds.
	public static AudioClip Clip(string name, float length) { return EngineHost.Clip(name, length); }

	public static AudioClip Clip(string name) { return EngineHost.Clip(name, 0.5f); }

	public static GUIStyle Style() { return new GUIStyle(); }

	// A rect in percent of the screen.
	public static Rect Pct(float x, float y, float w, float h) { return new Rect(x, y, w, h); }

	public static Animation Anim(GameObject go, params object[] clipsAndLengths)
	{
		Animation a = go.AddComponent<Animation>();
		for (int i = 0; i + 1 < clipsAndLengths.Length; i += 2)
			EngineHost.AddClip(a, (string)clipsAndLengths[i], System.Convert.ToSingle(clipsAndLengths[i + 1]), false);
		return a;
	}
}
