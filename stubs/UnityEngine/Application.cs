// Stand-in for Unity's Application, PlayerPrefs, Debug and Resources: scenes load through the
// host's builders, prefs live in a file, logs and URLs become the host's output lines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		/// <summary>
		/// Fixed at Android whatever machine runs the host; Unity reports the platform actually
		/// running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static void LoadLevel(string name) { Runtime.RequestLoad(name); }

		public static void LoadLevel(int index) { Runtime.RequestLoad(EngineHost.sceneOrder[index]); }

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			// Loads in the background: the old scene runs and draws one more frame first.
			AsyncOperation op = new AsyncOperation();
			Runtime.pendingAsync = op;
			Runtime.asyncFrame = Time.frameCount;
			Runtime.RequestLoad(levelName);
			return op;
		}

		public static void Quit() { EngineHost.quitRequested = true; }

		/// <summary>
		/// Only prints the URL as an output line; Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { EngineHost.Print("url: " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { EngineHost.Print("log: " + Text(message)); }
		/// <summary>
		/// Warnings print with the same log prefix as Log, so they cannot be told apart in the
		/// output, unlike Unity, which marks them as warnings.
		/// </summary>
		public static void LogWarning(object message) { EngineHost.Print("log: " + Text(message)); }
		public static void LogError(object message) { EngineHost.Print("error: " + Text(message)); }

		static string Text(object message)
		{
			if (message == null) return "Null";
			IFormattable f = message as IFormattable;
			return f != null ? f.ToString(null, CultureInfo.InvariantCulture) : message.ToString();
		}
	}

	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, string> values = new SortedDictionary<string, string>(StringComparer.Ordinal);
		static string file;

		// Reads the prefs file the host names; it is written on Save and when the host quits.
		internal static void Open(string path)
		{
			file = path;
			values.Clear();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0) values[line.Substring(0, tab)] = Unescape(line.Substring(tab + 1));
			}
		}

		public static void Save()
		{
			if (file == null) return;
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, string> kv in values) sb.Append(kv.Key).Append('\t').Append(Escape(kv.Value)).Append('\n');
			File.WriteAllText(file, sb.ToString());
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n"); }
		static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\\\", "\\"); }

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }

		public static void SetInt(string key, int value) { values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { values[key] = value.ToString("R", CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { values[key] = value ?? ""; }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			string s;
			int v;
			return values.TryGetValue(key, out s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
		}

		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			string s;
			float v;
			return values.TryGetValue(key, out s) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
		}

		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			string s;
			return values.TryGetValue(key, out s) ? s : defaultValue;
		}
	}

	public class TextAsset : Object
	{
		string textField;
		public TextAsset(string text) { textField = text; }
		public string text { get { return textField; } }
		public override string ToString() { return textField; }
	}

	public static class Resources
	{
		// The folder that holds src/Resources' files beside the program.
		internal static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance == typeof(TextAsset) || systemTypeInstance == typeof(Object))
			{
				foreach (string ext in new[] { ".json", ".txt", ".bytes", ".xml" })
				{
					string file = Path.Combine(Folder, path + ext);
					if (File.Exists(file))
					{
						TextAsset asset = new TextAsset(File.ReadAllText(file));
						asset.name = Path.GetFileName(path);
						return asset;
					}
				}
				if (systemTypeInstance == typeof(TextAsset)) return null;
			}
			// Any texture path, even one with no file, gives the placeholder here, and so does a
			// plain Load that finds no text file, where Unity returns null for a missing asset.
			if (typeof(Texture).IsAssignableFrom(systemTypeInstance) || systemTypeInstance == typeof(Object))
			{
				// No art ships: a texture is a blank placeholder that keeps the name asked for.
				Texture2D blank = new Texture2D(1, 1);
				blank.name = Path.GetFileName(path);
				return blank;
			}
			return null;
		}
	}
}
