// The start: loads the first scene (the splash, or the one named on the command line) and reads
// the player's commands from standard input, one a line, until it ends or the game quits.
using System;
using UnityEngine;

namespace Example
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			Game.Start(args.Length > 0 ? args[0] : "Splash");
			string line;
			while (!Application.hasQuit && (line = Console.ReadLine()) != null)
			{
				if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
				Console.WriteLine("> " + line.Trim());
				Game.Run(line);
			}
			// With no more input the game runs on for a while, so the splash reaches the menu.
			if (!Application.hasQuit) Game.Run("wait 3");
			return 0;
		}
	}
}
