using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh launch of the example's player on the Menu scene, with its own progress folder; the
/// steps are the typed commands of the start.
/// </summary>
public abstract class Play : IDisposable
{
	protected readonly string data = Path.Combine(Path.GetTempPath(), "tilepuzzle-" + Guid.NewGuid().ToString("N"));
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	readonly string levels = Application.streamingAssetsPath;

	protected Play()
	{
		Console.SetOut(output);
		Player.Launch(data);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Application.streamingAssetsPath = levels;
		Directory.Delete(data, true);
	}

	protected string Printed { get { return output.ToString(); } }
	protected void Do(params string[] commands) { foreach (string c in commands) Player.Do(c); }

	/// <summary>Past the splash and the cover, with sound effects switched on.</summary>
	protected void MainMenu() { Do("wait 2", "tap 640 360", "wait 3", "tap 243 461"); }
	protected void Chapters() { MainMenu(); Do("tap 640 200", "wait 2"); }
	protected void Levels() { Chapters(); Do("tap 640 300", "wait 2"); }

	static readonly int[] columns = { 176, 480, 794, 1101 }, rows = { 194, 313, 432, 551 };
	protected static readonly int[] tutorialLines = { 0, 4, 2, 3 };

	/// <summary>Picks a level of chapter 1 and taps through its tutorial.</summary>
	protected void Level(int n)
	{
		Levels();
		Do("tap " + columns[(n - 1) % 4] + " " + rows[(n - 1) / 4], "wait 3");
		for (int i = 0; n < 4 && i < tutorialLines[n]; i++)
			Do("tap 640 360");
	}

	protected void WriteProgress(params int[] stars)
	{
		SaveProgress progress = new SaveProgress { Levels = new System.Collections.Generic.List<int>(), Collectables = new System.Collections.Generic.List<int>() };
		for (int i = 0; i < 70; i++)
		{
			progress.Levels.Add(i < stars.Length ? 1 : 0);
			progress.Collectables.Add(i < stars.Length ? stars[i] : 0);
		}
		progress.Save(Path.Combine(data, "Progress.xml"));
	}

	protected SaveProgress Progress() { return SaveProgress.Load(Path.Combine(data, "Progress.xml")); }
	protected static bool Drawn(string what) { return GUI.Drawn.Exists(d => d.Contains(what)); }
	protected static GameObject Find(string name) { return GameObject.Find(name); }
	protected static string Material(string name) { return Find(name).GetComponent<Renderer>().sharedMaterial.name; }
	protected static bool Shown(string name) { return Find(name).GetComponent<Renderer>().enabled; }
	protected static Character Hero { get { return Find("Character").GetComponent<Character>(); } }
	protected static GameGUI Gui { get { return Camera.main.GetComponent<GameGUI>(); } }
	protected static MakeGrid Grid { get { return Find("Grid").GetComponent<MakeGrid>(); } }
	protected static Loader Loader { get { return Find("Grid").GetComponent<Loader>(); } }
	protected static Tiles Tile(int index) { return Grid.allTiles[index].GetComponent<Tiles>(); }

	/// <summary>The tile under a figure, by position.</summary>
	protected static string TileUnder(string figure)
	{
		Vector3 p = Find(figure).transform.position;
		foreach (GameObject t in Grid.allTiles)
			if (t != null && Vector2.Distance(new Vector2(t.transform.position.x, t.transform.position.z), new Vector2(p.x, p.z)) < 0.1f)
				return t.name;
		return "none";
	}

	/// <summary>A level shaped through the designer calls: NewGrid, then the Tiles setup calls.</summary>
	protected void Design(int width, int height, Action<MakeGrid> shape)
	{
		Loader.sizeX = width;
		Loader.sizeY = height;
		Loader.NewGrid();
		shape(Grid);
		Grid.SetPlayer();
		Do("wait 1.5");
	}
}
