// The host's side of the engine stand-in (not a Unity API): scene builders, prefabs, frames,
// input, the output lines and what the last frame drew.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<string> sceneOrder = new List<string>();
		internal static readonly List<string> drawn = new List<string>();
		internal static bool quitRequested;

		// Where output lines go ("scene: X", "log: X", "audio: play X", ...).
		public static Action<string> Output = Console.WriteLine;

		public static void Print(string line) { Output(line); }

		// Scenes in build order: the first one added is level 0.
		public static void AddScene(string name, Action build)
		{
			if (!scenes.ContainsKey(name)) sceneOrder.Add(name);
			scenes[name] = build;
		}

		public static IList<string> SceneNames { get { return sceneOrder.AsReadOnly(); } }

		public static void LoadScene(string name) { Runtime.LoadNow(name); }

		public static string CurrentScene { get { return Application.loadedLevelName; } }

		// Turns a built object (and its children) into an asset: out of the scene, no messages,
		// not found by Find; Instantiate makes live copies of it.
		public static T Prefab<T>(T root) where T : Object
		{
			GameObject go = root as GameObject;
			if (ReferenceEquals(go, null)) go = (root as Component).gameObject;
			Runtime.MakeAsset(go);
			return root;
		}

		// Runs code that builds objects with their Awake deferred until it ends, as a scene load does.
		public static void Build(Action build)
		{
			Runtime.BeginDeferred();
			try { build(); }
			finally { Runtime.EndDeferred(); }
		}

		public static void Frame() { Runtime.Frame(); }

		public static bool QuitRequested { get { return quitRequested; } }

		public static void SetScreenSize(int width, int height) { Screen.SetSize(width, height); }

		// Input, in GUI pixels from the top-left.
		public static void PointerDown(float x, float y) { Input.QueuePointer(1, new Vector2(x, y)); }
		public static void PointerMove(float x, float y) { Input.QueuePointer(2, new Vector2(x, y)); }
		public static void PointerUp() { Input.QueuePointer(3, Input.GuiPointer); }
		public static void Key(KeyCode key, bool down) { Input.QueueKey(key, down); }
		public static void Button(string name, bool down) { Input.QueueButton(name, down); }
		public static void Axis(string name, float value) { Input.SetAxis(name, value); }
		public static void Tilt(Vector3 acceleration) { Input.acceleration = acceleration; }
		public static void Type(string text) { GUI.QueueTyped(text); }

		public static void OpenPrefs(string path) { PlayerPrefs.Open(path); }

		// What the last frame drew, one line an item, in draw order.
		public static IList<string> Drawn { get { return drawn.AsReadOnly(); } }

		// Records one drawn item; the GUI and the UI plug-ins call this.
		public static void Draw(string line) { drawn.Add(line); }

		// A silent placeholder sound of a given length.
		public static AudioClip Clip(string name, float length)
		{
			AudioClip c = new AudioClip();
			c.name = name;
			c.lengthField = length;
			return c;
		}

		// An animation clip of a given length, added to an Animation under a name.
		public static void AddClip(Animation animation, string name, float length, bool loop)
		{
			AnimationClip c = new AnimationClip();
			c.name = name;
			c.lengthField = length;
			c.loopField = loop;
			animation.AddClip(c, name);
		}

		// A blank placeholder texture with a name (no art ships with the game).
		public static Texture2D Texture(string name)
		{
			Texture2D t = new Texture2D(1, 1);
			t.name = name;
			return t;
		}
	}
}
