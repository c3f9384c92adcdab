/*
 * Scene tests for the Menu scene, each starting from a fresh launch with its own progress folder.
 * Helpers from Play walk through the splash, the cover, the chapter pages and the level pages. The
 * tests check the page materials, the drawn GUI text, the console lines for sounds, music and
 * opened links, and PlayerPrefs. WriteProgress seeds saved stars before the menus are opened, and
 * a second Player.Launch on the same folder stands in for the next app start.
 */
using UnityEngine;
using Xunit;

/// <summary>The Menu scene's jobs, played by typed commands.</summary>
public class MenuTests : Play
{
	[Fact]
	public void Launch_ShowsTheSplashForTwoSecondsThenTheCover()
	{
		PlayerPrefs.SetInt("SFX", 1);
		// A tap at 1.9 seconds still falls within the splash and is expected to be ignored. Only a
		// tap after the two seconds reaches the cover and plays the Open sound.
		Do("wait 1.9", "tap 640 360");
		Assert.True(Drawn("Splash Screen"));
		Assert.DoesNotContain("sound Open", Printed);
		Do("wait 0.2", "tap 640 360");
		Assert.False(Drawn("Splash Screen"));
		Assert.Contains("sound Open", Printed);
	}

	[Fact]
	public void TappingTheCover_PlaysTheOpenSoundAndOpeningThenTheMainMenu()
	{
		PlayerPrefs.SetInt("SFX", 1);
		Do("wait 2", "tap 640 360", "wait 0.1");
		Assert.Contains("sound Open", Printed);
		Assert.True(Find("book").GetComponent<Animation>().IsPlaying("Opening"));
		Do("wait 3", "tap 1037 450", "wait 1");
		Assert.Equal("About", Material("Page1"));
	}

	[Fact]
	public void Toggles_StoreTheSettingsForTheNextLaunchDrawTheOverlaysAndDriveTheMusic()
	{
		// From the main menu, the taps at 243 461 and 448 587 switch on sound effects and music.
		// No Open sound has played at this point, because effects were off when the cover was
		// tapped.
		Do("wait 2", "tap 640 360", "wait 3", "tap 243 461", "tap 448 587", "wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("SFX"));
		Assert.Equal(1, Find("Sound").GetComponent<SoundEvents>().BGM);
		Assert.True(Drawn("Sound Effects On") && Drawn("Music On"));
		Assert.Contains("music Menu Music plays", Printed);
		Assert.DoesNotContain("sound Open", Printed);
		// Relaunching on the same data folder checks that both settings carry over. The music is
		// playing already, and the next cover tap plays the Open sound.
		Player.Launch(data);
		Do("wait 2");
		Assert.True(Find("Sound").GetComponent<AudioSource>().isPlaying);
		Do("tap 640 360", "wait 3");
		Assert.Contains("sound Open", Printed);
		Assert.True(Drawn("Sound Effects On") && Drawn("Music On"));
		Do("tap 243 461", "tap 448 587", "wait 0.1");
		Assert.Equal(0, PlayerPrefs.GetInt("SFX"));
		Assert.False(Drawn("Sound Effects On") || Drawn("Music On"));
		Assert.Contains("music Menu Music stops", Printed);
	}

	[Fact]
	public void AboutPage_OpensItsLinksAndGoesBackByButtonAndEscape()
	{
		MainMenu();
		// The About page taps are expected to print six link addresses, and both its button and
		// Escape lead back to the main menu.
		Do("tap 173 133", "tap 640 36", "tap 1037 450", "wait 1", "tap 845 311", "tap 976 311", "tap 1104 311", "tap 1131 407");
		foreach (string url in new[] { "facebook.com/example.studio", "market://details", "facebook.com/example.artist",
			"http://artist.example/", "sketchfab.com/example-artist", "soundcloud.com/example-composer" })
			Assert.Contains(url, Printed);
		Do("tap 640 666", "wait 1");
		Assert.True(Drawn("Sound Effects On"));
		Do("tap 1037 450", "wait 1", "key escape", "wait 1");
		Assert.Equal("Main Menu", Material("Page1"));
		Assert.True(Drawn("Sound Effects On"));
	}

	[Fact]
	public void ChapterPages_WrapShowTheStarTotalAndLockChapterTwo()
	{
		Chapters();
		Assert.True(Drawn("\"0/192\""));
		Assert.Equal("Chapter 1", Material("Page1"));
		// Tapping the locked chapter 2 at 640 300 must leave it shown as locked. The two left
		// steps that follow pass chapter 1 and wrap round to chapter 4, drawn on the other page
		// object.
		Do("tap 1088 558", "wait 1.5", "tap 640 300", "wait 2");
		Assert.Equal("Chapter 2 Locked", Material("Page1"));
		Do("tap 218 558", "wait 1.5", "tap 218 558", "wait 1.5");
		Assert.Equal("Chapter 4 Locked", Material("Page2"));
		Do("key escape", "wait 1");
		Assert.True(Drawn("Sound Effects On"));
	}

	[Fact]
	public void ChapterGates_OpenAtThirtyFiveAndSeventyStars()
	{
		// Twenty-two levels of 3 stars plus one of 1 make 67. That passes the 35-star gate, so
		// chapter 2 opens, but not the 70-star gate for chapter 3.
		WriteProgress(3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 1);
		Chapters();
		Assert.True(Drawn("\"67/192\""));
		Do("tap 1088 558", "wait 1.5");
		Assert.Equal("Chapter 2", Material("Page1"));
		Do("tap 1088 558", "wait 1.5");
		Assert.Equal("Chapter 3 Locked", Material("Page1"));
		Do("tap 218 558", "wait 1.5", "tap 640 300", "wait 1");
		Assert.Equal("Levels Chapter 2", Material("Page1"));
		// With 16 levels to a chapter (48 stars), chapter 1 holds 48 of the 67. Chapter 2 gets the
		// remaining six 3s and the 1, giving 19.
		Assert.True(Drawn("\"19/48\""));
	}

	[Fact]
	public void LevelSelect_DrawsSavedStarsAndStartsTheLevelPicked()
	{
		// Levels 1 and 2 are marked done with 2 and 3 stars, so the chapter total reads 5 of 48.
		WriteProgress(2, 3);
		Levels();
		Assert.True(Drawn("\"5/48\"") && Drawn("2 Stars") && Drawn("3 Stars"));
		Do("key escape", "wait 3");
		Assert.Equal("Chapter 1", Material("Page1"));
		// The tap at 480 194 picks the second level slot, so leveltoload is expected to be 2 and
		// the Game scene to load.
		Do("tap 640 300", "wait 2", "tap 480 194", "wait 1");
		Assert.Equal(2, PlayerPrefs.GetInt("leveltoload"));
		Assert.Contains("sound Start", Printed);
		Assert.Equal("Game", Application.loadedLevelName);
	}

	[Fact]
	public void LevelSelect_OnAFirstRunShowsNoStarsAndNoError()
	{
		Levels();
		Assert.True(Drawn("\"0/48\""));
		Assert.False(Drawn("Star"));
		Assert.DoesNotContain("script error", Printed);
	}

	[Fact]
	public void Quit_ByTheButtonOrEscapeOnTheMainMenu()
	{
		MainMenu();
		Do("tap 819 576");
		Assert.True(Engine.QuitRequested);
		// A fresh launch between the two cases checks that the main menu's quit button and the
		// Escape key each raise the quit request on their own.
		Player.Launch(data);
		MainMenu();
		Do("key escape");
		Assert.True(Engine.QuitRequested);
	}
}
