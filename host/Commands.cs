// The host's commands, one a line (README lists them). Input commands run the frames their
// input needs: a tap presses in one frame and releases in the next.
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Parses one text line into a host action. The first word picks the command, and the remaining
/// words are its numbers or names. Most commands follow their input with one or two frames run
/// through Frames, which stops early once the game asks to quit. Run returns false for "quit" or a
/// pending quit, so the read loop can end.
/// </summary>
public static class Commands
{
	/// <summary>
	/// Uses the invariant culture, so "0.5" parses the same in any locale. Bad text throws
	/// FormatException, which the read loop reports.
	/// </summary>
	static float Number(string s) { return float.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture); }

	static void Frames(int n)
	{
		// Stops before n frames once a quit is requested.
		for (int i = 0; i < n && !EngineHost.QuitRequested; i++) EngineHost.Frame();
	}

	/// <summary>
	/// Matching ignores case, so "space" gives KeyCode.Space.
	/// </summary>
	static KeyCode Key(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name, true); }

	// Runs one command; false when the host should stop.
	public static bool Run(string line)
	{
		string[] p = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// The text after the first word and one space. "type hello  world" gives "hello  world"
		// with its inner spaces kept; "type" alone gives "".
		string rest = line.Length > p[0].Length ? line.Substring(p[0].Length + 1) : "";
		switch (p[0])
		{
			// The 1e-3 absorbs float noise. With a frame length of 0.02, "wait 1" computes about
			// 50.0000001, and ceil would give 51; after subtracting it gives 50.
			case "wait": Frames((int)Math.Ceiling(Number(p[1]) / Time.FrameLength - 1e-3)); break;
			case "frames": Frames(int.Parse(p[1])); break;
			case "tap":
				EngineHost.PointerDown(Number(p[1]), Number(p[2]));
				Frames(1);
				EngineHost.PointerUp();
				Frames(1);
				break;
			case "down": EngineHost.PointerDown(Number(p[1]), Number(p[2])); Frames(1); break;
			case "move": EngineHost.PointerMove(Number(p[1]), Number(p[2])); Frames(1); break;
			case "up": EngineHost.PointerUp(); Frames(1); break;
			case "key": EngineHost.Key(Key(p[1]), true); Frames(1); EngineHost.Key(Key(p[1]), false); Frames(1); break;
			case "hold": EngineHost.Key(Key(p[1]), true); Frames(1); break;
			case "release": EngineHost.Key(Key(p[1]), false); Frames(1); break;
			case "button": EngineHost.Button(p[1], true); Frames(1); EngineHost.Button(p[1], false); Frames(1); break;
			// Axis and tilt run no frame; the new value applies from the next frame that another
			// command runs.
			case "axis": EngineHost.Axis(p[1], Number(p[2])); break;
			case "tilt": EngineHost.Tilt(new Vector3(Number(p[1]), Number(p[2]), Number(p[3]))); break;
			case "type": EngineHost.Type(rest); Frames(1); break;
			// Prints the screen's current contents without running a frame.
			case "screen":
				foreach (string item in EngineHost.Drawn) Console.WriteLine(item);
				break;
			case "scene": EngineHost.LoadScene(p[1]); break;
			case "quit": return false;
			default: Console.WriteLine("error: unknown command: " + line); break;
		}
		return !EngineHost.QuitRequested;
	}
}
