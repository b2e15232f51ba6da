// The console player: does Unity's part for the game's scripts. Starts at SceneSplash, then reads
// one command a line from standard input (see the README) until `quit` or the end of input.
using System;
using System.IO;

static class Program
{
	static void Main(string[] args)
	{
		string prefs = Environment.GetEnvironmentVariable("RACER_PREFS");
		if (string.IsNullOrEmpty(prefs))
			prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".traffic-racer", "prefs.txt");
		Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(prefs)));
		Player.Start(prefs);
		string line;
		while ((line = Console.ReadLine()) != null)
			if (!Player.Execute(line)) break;
		UnityEngine.PlayerPrefs.Save();
	}
}
