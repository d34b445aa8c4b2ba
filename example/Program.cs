// The host: does what Unity does for the game's scripts. It registers the two scenes, loads the
// menu, runs frames and reads commands from standard input, one a line, until it ends.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Application.LoadLevel("mahjongMenu");
		Engine.Frame();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			Host.Run(line);
		}
	}
}
