using System;
using UnityEngine;

/// <summary>
/// The host's part: registers the scenes, loads "Loader" as the engine loads scene 0, then runs
/// typed commands from standard input, one a line, until end of input.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string prefsFile = null;
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--prefs") prefsFile = args[i + 1];
		}
		if (prefsFile != null) EngineHost.LoadPrefs(prefsFile);
		Scenes.RegisterAll();
		EngineHost.LoadScene("Loader");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try { Commands.Run(line); }
			catch (Exception e) { Console.WriteLine("error: " + e.Message); }
			if (prefsFile != null) EngineHost.SavePrefs(prefsFile);
		}
		return 0;
	}
}
