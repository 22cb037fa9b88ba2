// The console host: does Unity's part for the game. It builds each scene's objects (Scenes),
// starts at the boot scene, reads commands from standard input, runs frames and prints what
// happens and what the screen shows.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string prefs = "playerprefs.txt";
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--prefs") prefs = args[++i];
			else if (args[i] == "--size")
			{
				string[] wh = args[++i].Split('x');
				EngineHost.SetScreenSize(int.Parse(wh[0]), int.Parse(wh[1]));
			}
		}
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.GetCultureInfo("en-US");
		CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
		EngineHost.OpenPrefs(prefs);
		Scenes.Register();
		EngineHost.LoadScene(Scenes.Boot);

		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			try
			{
				if (!Commands.Run(line)) break;
			}
			catch (FormatException)
			{
				Console.WriteLine("error: bad command: " + line);
			}
		}
		PlayerPrefs.Save();
		if (EngineHost.QuitRequested) Console.WriteLine("quit");
		return 0;
	}
}
