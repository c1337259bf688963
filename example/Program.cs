/*
 * Sets the scene folder beside the executable and loads the scene named by the first argument,
 * Menu by default. It then turns each input line into a Host call until input ends or a quit is
 * requested. The tap, press, release, pause and focus commands each advance one frame after
 * acting.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

// The host: plays Unity's part for the game's scripts. It loads the first scene, then reads one command a line.
public static class Program
{
	public static int Main(string[] args)
	{
		Host.ScenesPath = Path.Combine(AppContext.BaseDirectory, "Scenes");
		Host.LoadScene(args.Length > 0 ? args[0] : "Menu");

		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			// The line is split into at most two words, so the argument keeps any inner spaces;
			// for example "tap Start Button" gives arg "Start Button".
			string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;

			string arg = words.Length > 1 ? words[1].Trim() : "";
			switch (words[0])
			{
				case "frames": Host.Step(int.Parse(arg)); break;
				// The invariant culture makes "0.5" read the same under any locale.
				case "seconds": Host.Seconds(float.Parse(arg, CultureInfo.InvariantCulture)); break;
				case "tap": Report(Host.Tap(arg), arg); Host.Step(); break;
				case "press": Report(Host.Press(arg), arg); Host.Step(); break;
				case "release": Report(Host.Release(arg), arg); Host.Step(); break;
				// Only escape is handled; any other key name does nothing.
				case "key": if (arg == "escape") Host.KeyEscape(); break;
				case "pause": Host.Pause(arg == "on"); Host.Step(); break;
				case "focus": Host.Focus(arg == "on"); Host.Step(); break;
				case "show": Console.Write(Host.Dump()); break;
				case "quit": Host.Quit(); return 0;
				default: Console.WriteLine("unknown command: " + words[0]); break;
			}
		}
		// This is reached when input ends or a command set QuitRequested; the quit command itself
		// already called Quit and returned.
		if (Host.QuitRequested)
			Host.Quit();
		return 0;
	}

	private static void Report(bool found, string name)
	{
		if (!found)
			Console.WriteLine("not found: " + name);
	}
}
