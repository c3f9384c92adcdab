/*
 * Scene tests for the Game scene. Each test starts from a fresh launch through the Play base
 * class, reaches a level through the menu taps of Level or Levels, and drives it with typed tap,
 * drag, pinch and wait commands. The checks read the scene back through tile materials, the tile
 * under a figure, the flags on the hero, clone and GUI, and the sound lines written to the
 * captured console. Design replaces the loaded level with a small grid built from Tiles setup
 * calls, so a case needs only the tiles it uses.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The Game scene's jobs, played from the menu by typed commands.</summary>
public class GameTests : Play
{
	[Fact]
	public void ComingBackFromALevel_SkipsTheSplashAndOpensOnTheMainMenu()
	{
		Level(6);
		// The corner tap at 36 36 leaves the level; the checks expect the Menu scene without its
		// splash, and the main menu drawn two seconds later.
		Do("tap 36 36", "wait 1");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.False(Drawn("Splash Screen"));
		Do("wait 2");
		Assert.True(Drawn("Sound Effects On"));
	}

	[Fact]
	public void LevelLoad_FallsBackToLevelOneAndBuildsItsTiles()
	{
		MainMenu();
		// 99 is outside the levels that can be loaded, so the load is expected to fall back to
		// level 1 and store 1 back in leveltoload.
		PlayerPrefs.SetInt("leveltoload", 99);
		Application.LoadLevel("Game");
		Do("wait 3");
		Assert.Equal(1, PlayerPrefs.GetInt("leveltoload"));
		Assert.DoesNotContain("has no method", Printed);
		// Tiles 0, 2, 3 and 5 of level 1 are expected to carry the start, two-hit, infinite and
		// finish materials, in that order.
		Assert.Equal(new[] { "Start", "Two-Hit", "Infinite", "Finish" }, new[] { Material("0"), Material("2"), Material("3"), Material("5") });
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Collectable").Length);
		Assert.True(Tile(7).fading);
		Assert.False(Shown("Page 2"));
		Assert.Equal("0", TileUnder("Character"));
	}

	[Fact]
	public void Route_TilesLeftBehindCrackOrCollapse()
	{
		Level(1);
		Do("drag on 0 1 2 3 4", "wait 3");
		Assert.Equal("4", TileUnder("Character"));
		// Uses the stub's Object equality, under which a destroyed tile compares equal to null, so
		// this checks that tile 1 has collapsed away.
		Assert.True(Grid.allTiles[1] == null);
		Assert.StartsWith("Cracked", Material("2"));
		Assert.Equal("Infinite", Material("3"));
	}

	[Fact]
	public void Route_TappingARouteTileCutsItBack()
	{
		Level(1);
		// Tapping tile 1 while the route 0 1 2 3 is still being walked is expected to stop the
		// hero on tile 1 and leave tile 2 standing.
		Do("drag on 0 1 2 3", "tap on 1", "wait 2");
		Assert.Equal("1", TileUnder("Character"));
		Assert.NotNull(Find("2"));
	}

	[Fact]
	public void Stuck_WithNoTileLeftPlaysTheLoss()
	{
		Level(1);
		// Walking from 0 to 6 is expected to leave the hero with no tile to go on to, which sets
		// stuck, plays the loss animation and prints the Lose sound.
		Do("drag on 0 6", "wait 2");
		Assert.True(Hero.stuck);
		Assert.True(Hero.GetComponent<CharacterAnimation>().lost);
		Assert.Contains("sound Lose", Printed);
	}

	[Fact]
	public void Button_BringsBackTheTilesThatTargetItsNumber()
	{
		Level(3);
		Assert.True(Tile(5).fading);
		// Reaching the button on tile 2 is expected to clear fading from tiles 3 to 5, and the
		// return route through them is expected to reach the finish.
		Do("drag on 0 1 2", "wait 2");
		Assert.False(Tile(3).fading || Tile(4).fading || Tile(5).fading);
		Do("drag on 2 5 4 3", "wait 3");
		Assert.True(Gui.complete);
	}

	[Fact]
	public void Teleport_MovesTheWalkerToItsPair()
	{
		Level(4);
		Do("drag on 0 1 2 3", "wait 2");
		Assert.Equal("11", TileUnder("Character"));
		Assert.Contains("sound Teleport", Printed);
	}

	[Fact]
	public void Collectables_AreCountedWithASound()
	{
		Level(1);
		// Each collected item prints one sound line; splitting on that text gives one more piece
		// than there are matches, so three sounds give four pieces.
		Do("drag on 0 1 2 3", "wait 2.5");
		Assert.Equal(3, Gui.collectables);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Collectable"));
		Assert.Equal(3, Printed.Split("sound Collectable").Length - 1);
	}

	[Fact]
	public void Collectables_ReachedByTheHeroAndTheCloneInOneFrameCountOnce()
	{
		Level(6);
		// A 7 by 3 grid with the hero start on tile 7, an item on tile 10 and the clone start on
		// tile 11. The hero and the clone both head for tile 10, and the count must still come to
		// 1.
		Design(7, 3, grid => { grid.allTiles[7].GetComponent<Tiles>().Starter(); grid.allTiles[10].GetComponent<Tiles>().Collectable(); grid.allTiles[11].GetComponent<Tiles>().CloneStarter(); });
		Do("drag on 7 8 9 10 3", "wait 0.8", "tap on Clone", "wait 0.2", "drag on 11 10 17", "wait 3");
		Assert.Equal(1, Gui.collectables);
	}

	[Fact]
	public void Finish_ShowsTheStarsSavesProgressAndNextLevelIsPlayable()
	{
		Level(1);
		// The route 0 to 5 collects all three items of level 1, so the finish page shows three
		// stars, and the saved count sits at index 0, one below the level number.
		Do("drag on 0 1 2 3 4 5", "wait 4");
		Assert.Contains("sound Win", Printed);
		Assert.True(Shown("Page 1"));
		Assert.Equal("Level Complete 3 Stars", Find("Page 1").GetComponent<Renderer>().sharedMaterial.mainTexture.name);
		Assert.Equal(3, Progress().Collectables[0]);
		// The taps lead on to level 2, so leveltoload becomes 2, and a drag from tile 0 to tile 2
		// must work there.
		Do("tap 653 522", "wait 2", "tap 640 360", "tap 640 360", "drag on 0 2", "wait 1.5");
		Assert.Equal(2, PlayerPrefs.GetInt("leveltoload"));
		Assert.Equal("2", TileUnder("Character"));
	}

	[Fact]
	public void Finish_KeepsTheBestCountAndItsRestartCountsAfresh()
	{
		Level(2);
		// The first run through level 2 gathers all three items and saves 3 at index 1. The
		// restart at 653 378 resets the live count to 0. The second route gathers none, and the
		// saved best of 3 must not drop to 0.
		Do("drag on 0 2 4 6 8", "wait 3", "drag on 8 10 12 14 15", "wait 4");
		Assert.Equal(3, Progress().Collectables[1]);
		Do("tap 653 378", "wait 2", "tap 640 360", "tap 640 360");
		Assert.Equal(0, Gui.collectables);
		Do("drag on 0 1 3 5 7 9", "wait 4", "drag on 9 11 13 15", "wait 3");
		Assert.True(Gui.complete);
		Assert.Equal("Level Complete 0 Stars", Find("Page 1").GetComponent<Renderer>().sharedMaterial.mainTexture.name);
		Assert.Equal(3, Progress().Collectables[1]);
	}

	[Fact]
	public void Finish_MenuButtonGoesBackToTheMainMenu()
	{
		Level(6);
		// The finish page's button at 640 664 is expected to return to the Menu scene and its main
		// menu.
		Do("drag on 0 1 2 3 4", "wait 3.5", "tap 640 664", "wait 3");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.True(Drawn("Sound Effects On"));
	}

	[Fact]
	public void CornerRestart_RebuildsTheLevelWithAFreshCount()
	{
		Level(6);
		Do("drag on 0 1 2", "wait 2");
		Assert.Equal(2, Gui.collectables);
		// The top-right tap at 1244 36 rebuilds the level. The count goes back from 2 to 0, and
		// the hero stands on tile 0 again, so a full run can still earn three stars.
		Do("tap 1244 36", "wait 2.5");
		Assert.Equal(0, Gui.collectables);
		Assert.Equal("0", TileUnder("Character"));
		Do("drag on 0 1 2 3 4", "wait 3.5");
		Assert.Equal("Level Complete 3 Stars", Find("Page 1").GetComponent<Renderer>().sharedMaterial.mainTexture.name);
	}

	[Fact]
	public void Camera_FollowsPansRecentresAndZoomsWithinOneToTen()
	{
		Level(6);
		Do("drag on 0 1 2", "wait 0.6");
		// Shortly after the walk starts, the camera is expected to sit exactly on the hero, using
		// the stub's Vector3 equality with its 1e-5 tolerance.
		Assert.Equal(Find("Character").transform.position, Camera.main.transform.position);
		Do("wait 1");
		Vector3 before = Camera.main.transform.position;
		Do("pan 200 0");
		// A 200-pixel pan is expected to move the camera by -4 on x and +4 on z from where it
		// stood.
		Assert.Equal(before + new Vector3(-4, 0, 4), Camera.main.transform.position);
		for (int i = 0; i < 8; i++)
			Do("tap 100 100");
		Do("doubletap 640 360");
		Assert.Equal(Find("Character").transform.position, Camera.main.transform.position);
		Do("pinch 40");
		// The third argument is a precision of three decimal places. The pinches of 1000 and -1000
		// test that the size stops at the limits of 1 and 10.
		Assert.Equal(2, Camera.main.orthographicSize, 3);
		Do("pinch 1000");
		Assert.Equal(1, Camera.main.orthographicSize);
		Do("pinch -1000");
		Assert.Equal(10, Camera.main.orthographicSize);
		// A double tap during a walk must not break the route: the hero still ends on tile 3, and
		// no script error is printed.
		Do("drag on 2 3", "doubletap 640 600", "wait 2");
		Assert.Equal("3", TileUnder("Character"));
		Assert.DoesNotContain("script error", Printed);
	}

	[Fact]
	public void Clone_TakesControlPressesTheButtonAndHandsBack()
	{
		Level(5);
		// After the tap on the clone and the double tap, the clone is expected to take control.
		// Its route over the button on tile 11 unfades tile 2 and leaves tiles 4 and 7 fading.
		Do("tap on Clone", "wait 0.5", "doubletap 100 100", "wait 0.5");
		Assert.True(Hero.CloneActive);
		Do("drag on 8 9 10 11", "wait 3");
		Assert.Equal("11", TileUnder("Clone"));
		Assert.False(Tile(2).fading);
		Assert.True(Tile(4).fading && Tile(7).fading);
		Do("tap on Character", "wait 0.5");
		Assert.False(Hero.CloneActive);
		Do("drag on 0 1 2 3", "wait 3");
		Assert.True(Gui.complete);
		Assert.Equal(3, Gui.collectables);
		Assert.DoesNotContain("script error", Printed);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void Clone_BothStuckIsALossInEitherOrder(bool heroFirst)
	{
		Level(6);
		// A 5 by 1 row with the hero on tile 0, the clone on tile 4 and tile 2 fading between
		// them. Each can take one step inward and then has nowhere to go.
		Design(5, 1, grid => { grid.allTiles[0].GetComponent<Tiles>().Starter(); grid.allTiles[2].GetComponent<Tiles>().Fade(); grid.allTiles[4].GetComponent<Tiles>().CloneStarter(); });
		if (heroFirst)
			Do("drag on 0 1", "wait 2.5");
		Do("tap on Clone", "wait 0.5", "drag on 4 3", "wait 2");
		Assert.True(Find("Clone").GetComponent<CloneCharacter>().stuck);
		if (!heroFirst)
		{
			// The clone being stuck alone is not yet a loss; the Lose sound must wait until the
			// hero is stuck too.
			Assert.DoesNotContain("sound Lose", Printed);
			Do("tap on Character", "wait 0.5", "drag on 0 1", "wait 2.5");
		}
		// Exactly one console line may end with the Lose sound, whichever of the two got stuck
		// first.
		Assert.Single(Printed.Split('\n'), line => line.EndsWith("sound Lose"));
		Assert.True(Find("Clone").GetComponent<CloneAnimation>().lost);
	}

	[Fact]
	public void Clone_FadingTheTileUnderTheStuckHeroIsALossPlayedOnce()
	{
		Level(6);
		// Button 1 on tile 3 targets tile 1. The hero stops on tile 1, stuck beside the faded tile
		// 2. The clone then steps onto tile 3, which fades tile 1 under the hero, and the loss
		// must still sound once.
		Design(5, 1, grid => { grid.allTiles[0].GetComponent<Tiles>().Starter(); grid.allTiles[1].GetComponent<Tiles>().ButtonTarget(1); grid.allTiles[2].GetComponent<Tiles>().Fade(); grid.allTiles[3].GetComponent<Tiles>().Button(1); grid.allTiles[4].GetComponent<Tiles>().CloneStarter(); });
		Do("drag on 0 1", "wait 2.5", "tap on Clone", "wait 0.5", "drag on 4 3", "wait 3");
		Assert.True(Tile(1).fading);
		Assert.Single(Printed.Split('\n'), line => line.EndsWith("sound Lose"));
	}

	[Theory]
	[InlineData(1, "Drag along the tiles to make a path")]
	[InlineData(2, "Hey, I can’t see the exit!")]
	[InlineData(3, "uhhh...where do I go?")]
	public void Tutorials_ShowEachLineAndHoldInputUntilTheLast(int level, string firstLine)
	{
		Levels();
		// The x position works out as 176 + 304 × (level − 1). For level 2 that is 480 at y 194,
		// the second slot of the first row that Level also taps.
		Do("tap " + (176 + 304 * (level - 1)) + " 194", "wait 3");
		Assert.True(Drawn(firstLine));
		Do("drag on 0 1", "wait 1");
		Assert.Equal("0", TileUnder("Character"));
		// tutorialLines counts each tutorial's lines; the first is shown on arrival. For level 1's
		// four lines, the loop taps twice (i = 2 and 3), leaving the last line up with input still
		// held. The tap below it then releases the drag.
		for (int i = 2; i < tutorialLines[level]; i++)
			Do("tap 640 360");
		Assert.True(Hero.inMenus);
		Do("tap 640 360", "drag on 0 1", "wait 1.5");
		Assert.False(Drawn(firstLine));
		Assert.Equal("1", TileUnder("Character"));
	}

	[Fact]
	public void NextAndBackLevel_StepTheLevelAndReloadTheGrid()
	{
		Level(4);
		// From level 4, BackLevel is expected to store 3 and reload the grid. NextLevel then goes
		// back to 4, and each reload is checked through a tile's saveValue.
		Hero.BackLevel();
		Do("wait 1.5");
		Assert.Equal(3, PlayerPrefs.GetInt("leveltoload"));
		Assert.Equal(8, Tile(2).saveValue);
		Hero.NextLevel();
		Do("wait 1.5");
		Assert.Equal(9, Tile(3).saveValue);
	}
}
