// The host: does what Unity does for the game (loads each scene, runs the frames, delivers the
// player's input), reading the player's commands from standard input.
using System;
using System.IO;

public static class Program
{
	public static void Main(string[] args)
	{
		string prefs = args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "minigames", "PlayerPrefs.txt");
		Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(prefs)));
		Host host = new Host(Console.Out, prefs);
		host.run(Console.In);
	}
}
