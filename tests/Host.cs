// Runs the console host the way a player would: a script of host commands on standard input,
// its own PlayerPrefs file; gives back every output line.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

public sealed class Host
{
	public readonly string Prefs;
	public List<string> Lines = new List<string>();

	public Host() { Prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt"); }

	// Runs the host once with these commands; the output lines replace the previous run's.
	public Host Run(params string[] commands)
	{
		string dir = AppContext.BaseDirectory;
		ProcessStartInfo psi = new ProcessStartInfo("dotnet");
		psi.ArgumentList.Add(Path.Combine(dir, "host.dll"));
		psi.ArgumentList.Add("--prefs");
		psi.ArgumentList.Add(Prefs);
		psi.RedirectStandardInput = true;
		psi.RedirectStandardOutput = true;
		psi.RedirectStandardError = true;
		psi.WorkingDirectory = dir;
		using (Process p = Process.Start(psi))
		{
			var stderr = p.StandardError.ReadToEndAsync();
			var stdout = p.StandardOutput.ReadToEndAsync();
			foreach (string c in commands) p.StandardInput.WriteLine(c);
			p.StandardInput.Close();
			if (!p.WaitForExit(120000)) p.Kill();
			Lines = stdout.Result.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Length > 0).ToList();
			Lines.AddRange(stderr.Result.Split('\n').Where(l => l.Trim().Length > 0).Select(l => "stderr: " + l));
		}
		return this;
	}

	public string Output { get { return string.Join("\n", Lines); } }

	public bool Has(string text) { return Lines.Any(l => l.Contains(text)); }

	// The screen print lines (gui-... and ui-...) of this run.
	public List<string> Screen { get { return Lines.Where(l => l.StartsWith("gui-") || l.StartsWith("ui-")).ToList(); } }

	public string PrefsText { get { return File.Exists(Prefs) ? File.ReadAllText(Prefs) : ""; } }
}
