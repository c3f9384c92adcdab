/*
 * Tests that drive the game through the Play base class, with the constructor loading level 6
 * first. Levels are shaped with Design callbacks that mark tiles, then played with Do command
 * strings of drags and waits. Results are checked against grid tiles, Loader lists and the saved
 * level XML. Tests that save point streamingAssetsPath at data first, so each file they write
 * lands in data.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on, on levels shaped through the designer calls.</summary>
public class RuleTests : Play
{
	public RuleTests() { Level(6); }

	/// <summary>
	/// Indexes are flat into allTiles; in a 3 by 2 grid, index 5 is the last tile.
	/// </summary>
	static Tiles At(MakeGrid grid, int index) { return grid.allTiles[index].GetComponent<Tiles>(); }

	[Fact]
	public void Designer_NewGridShapedAndSavedLoadsAsTheSameLevel()
	{
		Application.streamingAssetsPath = data;
		Design(3, 2, grid => {
			At(grid, 0).Starter(); At(grid, 1).TwoHits(); At(grid, 2).Infinite(); At(grid, 5).Finish();
			At(grid, 3).Collectable(); At(grid, 4).Fade();
			// Later asserts expect ButtonValues to still be { 1 } after the reload, so SetButtons
			// must not append to the lists it is given.
			Loader.Buttons.Add(2);
			Loader.ButtonValues.Add(1);
			grid.SetButtons(Loader.Buttons, Loader.ButtonValues);
		});
		Loader.LevelName = "Level7";
		Loader.Save();
		string saved = File.ReadAllText(Path.Combine(data, "Level7.xml"));
		// The level is reloaded by number through a restart, and the wait lets the load finish
		// before the tiles are read.
		PlayerPrefs.SetInt("leveltoload", 7);
		Hero.RestartLevel();
		Do("wait 1.5");
		// The save values follow the tile order set in the Design callback, and a second Save must
		// give identical file text.
		Assert.Equal(new[] { 4, 2, 8, 1, 1, 5 }, Grid.allTiles.ConvertAll(t => t.GetComponent<Tiles>().saveValue));
		Assert.Equal(3, Find("Collectable(Clone)").GetComponent<Collectables>().tile);
		Assert.True(Tile(4).fading);
		Assert.Equal(new List<int> { 1 }, Loader.ButtonValues);
		Loader.Save();
		Assert.Equal(saved, File.ReadAllText(Path.Combine(data, "Level7.xml")));
	}

	[Theory]
	[InlineData(3)]
	[InlineData(4)]
	[InlineData(5)]
	public void Save_OfALoadedLevelWritesTheSameLists(int level)
	{
		// The shipped file is read before the path is redirected, so the later Save cannot
		// overwrite what it is compared with.
		SaveLevel shipped = SaveLevel.Load(Path.Combine(Application.streamingAssetsPath, "Level" + level + ".xml"));
		PlayerPrefs.SetInt("leveltoload", level);
		Hero.RestartLevel();
		Do("wait 1.5");
		Application.streamingAssetsPath = data;
		Loader.Save();
		SaveLevel saved = SaveLevel.Load(Path.Combine(data, "Level" + level + ".xml"));
		Assert.Equal(shipped.Tiles, saved.Tiles);
		Assert.Equal(shipped.Collectables, saved.Collectables);
		Assert.Equal(shipped.Buttons, saved.Buttons);
		Assert.Equal(shipped.Buttonsvalues, saved.Buttonsvalues);
		Assert.Equal(shipped.Targets, saved.Targets);
		Assert.Equal(shipped.Targetsvalues, saved.Targetsvalues);
		Assert.Equal(shipped.Teleport, saved.Teleport);
		Assert.Equal(shipped.Teleportvalues, saved.Teleportvalues);
		Assert.Equal(shipped.Faded, saved.Faded);
	}

	[Fact]
	public void Save_WritesACollapsedTileOnceAsSeven()
	{
		Do("drag on 0 1 2", "wait 2");
		Application.streamingAssetsPath = data;
		Loader.Save();
		List<int> tiles = SaveLevel.Load(Path.Combine(data, Loader.LevelName + ".xml")).Tiles;
		// The saved list holds two leading entries, then one per grid cell.
		Assert.Equal(2 + Loader.sizeX * Loader.sizeY, tiles.Count);
		// The offset of 2 skips those leading entries to reach the removed cell, which must read
		// 7.
		Assert.Equal(7, tiles[2 + Grid.allTiles.FindIndex(t => t == null)]);
	}

	[Fact]
	public void AdjoiningTile_IsOneStepAlongXOrZ()
	{
		Design(3, 3, grid => At(grid, 0).Starter());
		MakeGrid g = Grid;
		// In a 3 by 3 grid the centre, 4, adjoins 1 and 5; the diagonal 0 and the same-row 3 and
		// 5, two steps apart, do not, and null gives false.
		Assert.True(g.AdjoiningTile(g.allTiles[4], g.allTiles[1]) && g.AdjoiningTile(g.allTiles[4], g.allTiles[5]));
		Assert.False(g.AdjoiningTile(g.allTiles[4], g.allTiles[0]));
		Assert.False(g.AdjoiningTile(g.allTiles[3], g.allTiles[5]));
		Assert.False(g.AdjoiningTile(g.allTiles[4], null));
	}

	[Fact]
	public void NoAdjoiningTile_CountsNoFadingNeighbour()
	{
		Design(3, 1, grid => At(grid, 0).Starter());
		MakeGrid g = Grid;
		Assert.False(g.NoAdjoiningTile(g.allTiles[0]));
		// Only after its one neighbour fades does tile 0 count as having no adjoining tile.
		At(g, 1).Fade();
		Assert.True(g.NoAdjoiningTile(g.allTiles[0]));
	}

	[Fact]
	public void TwoHitTile_CracksOnTheFirstPassAndGoesOnTheSecond()
	{
		Design(2, 2, grid => { At(grid, 0).Starter(); At(grid, 1).TwoHits(); At(grid, 2).Infinite(); At(grid, 3).Infinite(); });
		Do("drag on 0 1 3", "wait 2");
		Assert.Equal(1, Tile(1).hits);
		Assert.StartsWith("Cracked", Material("1"));
		// The second pass over tile 1 removes it, while tile 3 is still found.
		Do("drag on 3 1", "wait 1.5", "drag on 1 3", "wait 2");
		Assert.True(Grid.allTiles[1] == null);
		Assert.NotNull(Find("3"));
	}

	[Fact]
	public void Teleport_GoesToThePadOfTheSameNumber()
	{
		Design(5, 1, grid => {
			At(grid, 0).Starter();
			// Pads sit on tiles 1 to 4 with numbers 1, 2, 2, 1, so stepping onto tile 1 sends the
			// character to tile 4.
			grid.SetTeleportTargets(new List<int> { 1, 2, 3, 4 }, new List<int> { 1, 2, 2, 1 });
		});
		Do("drag on 0 1", "wait 1.5");
		Assert.Equal("4", TileUnder("Character"));
	}

	[Fact]
	public void SetupLists_AreNotDoubledByTheSetupCalls()
	{
		Design(4, 1, grid => At(grid, 0).Starter());
		Loader.Buttons.AddRange(new[] { 1, 2 });
		Loader.ButtonValues.AddRange(new[] { 1, 2 });
		Loader.ButtonTargets.Add(3);
		Loader.ButtonTargetValues.Add(2);
		// The lists were filled directly, and the set calls must apply them to tiles without
		// adding entries.
		Grid.SetButtons(Loader.Buttons, Loader.ButtonValues);
		Grid.SetButtonTargets(Loader.ButtonTargets, Loader.ButtonTargetValues);
		Assert.Equal(new List<int> { 1, 2 }, Loader.ButtonValues);
		Assert.Equal(new List<int> { 2 }, Loader.ButtonTargetValues);
		Assert.Equal(2, Tile(2).buttonValue);
		Assert.Equal(2, Tile(3).buttonIndex);
	}

	[Fact]
	public void ButtonAtTheOrigin_WithoutACloneIsLeftAlone()
	{
		Design(3, 1, grid => {
			At(grid, 2).Starter();
			// With a button at index 0 and the starter on tile 2, the wait must produce no script
			// error and leave tile 1 not fading.
			grid.SetButtons(new List<int> { 0 }, new List<int> { 1 });
			grid.SetButtonTargets(new List<int> { 1 }, new List<int> { 1 });
		});
		Do("wait 0.5");
		Assert.DoesNotContain("script error", Printed);
		Assert.False(Tile(1).fading);
	}
}
