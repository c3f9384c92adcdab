using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: runs the game from the Menu scene, one typed command a line, until the game quits
/// or the input ends. "--data FOLDER" picks where Progress.xml and PlayerPrefs.txt are kept.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TilePuzzle");
		if (args.Length == 2 && args[0] == "--data")
			data = args[1];
		Player.Launch(data);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
			Player.Do(line);
	}
}
