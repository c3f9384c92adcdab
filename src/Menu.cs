/*
 * Drives a book-style main menu drawn with immediate-mode GUI. Each OnGUI pass picks one screen
 * from the integer menu state and draws invisible buttons over the artwork shown on the two page
 * objects. A button changes screens by swapping both pages' materials and starting a flip
 * animation. Usually after a short Invoke delay, MenuChange then copies menuChangeTo into menu.
 * Saved progress is read once from Progress.xml by a coroutine into per-level star counts, which
 * unlock chapters 2 to 4 and draw the stars on the level grid; picking a level stores its number
 * under the leveltoload preference and loads the Game scene 0.8 seconds later.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

/// <summary>
/// Keeps all menu state in fields shared by the GUI methods. Unity calls Awake, OnGUI and
/// OnLevelWasLoaded; the other methods are called from these or by name through Invoke, so renaming
/// an invoked method breaks it without a compile error.
/// </summary>
public class Menu : MonoBehaviour
{
	/// <summary>
	/// Screen state read by OnGUI: -1 book cover, 0 main menu, 1 chapter page, 2 level grid, 3
	/// options, 4 about page, 5 quit, 6 blank while a level loads.
	/// </summary>
	private int menu;	// Current Menu
	/// <summary>
	/// Target screen staged before MenuChange runs; a delayed Invoke applies whatever value was
	/// last written here, not the value at the time of the press.
	/// </summary>
	private int menuChangeTo;	// Which Menu to change to
	/// <summary>
	/// Shown chapter, kept in 1 to 4 by ChapterChange; chapter minus one indexes chapters_mats and
	/// level_mats.
	/// </summary>
	private int chapter;	// Current Chapter Page
	private int chapterChangeTo;	// Which Chapter to change to
	private int pageChangeTo;	// Which Page to change to
	public GUISkin skin;	// Main Menu Skin
	public Font fnt;	// Main Menu Font
	/// <summary>
	/// Three star overlays, indexed by a level's stored star count minus one.
	/// </summary>
	public Texture[] level_stars;	// Star Progress
	/// <summary>
	/// Index 0 is drawn while SFXOn is 1, index 1 while BGMOn is 1.
	/// </summary>
	public Texture[] menu_options;	// Menu Options
	public Texture SplashScreenTexture;


	/// <summary>
	/// Indices 0 to 3 are the open chapter pages; 5, 6 and 7 replace them for chapters 2, 3 and 4
	/// while those are locked.
	/// </summary>
	public Material[] chapters_mats;	// All chapter page materials
	/// <summary>
	/// Index 0 holds the main menu pages, 1 the about page, 2 the pages shown while a level loads.
	/// </summary>
	public Material[] menu_mats;	// Main Menu page material
	public Material[] level_mats;	// All level select page materials
	public GameObject Page1, Page2;	// Left and Right page of the book


	/// <summary>
	/// Applied to GUI.color on each pass before any screen draws, so everything drawn fades with
	/// it; it starts at 0 and climbs towards targetAlpha.
	/// </summary>
	private float alpha;	// Alpha value for fade in and out
	private float targetAlpha;	// target alpha to fade in or out
	private int alphaChange;	// not used

	private float changeTimer;	// not used
	/// <summary>
	/// Holds the Menu preference as read in Awake, before Awake overwrites it; OnLevelWasLoaded
	/// restores menu from this value.
	/// </summary>
	private int dontReset;	// Dont reset the past current menu
	private int pageNumber;	// Page number
	/// <summary>
	/// Zero-based chapter index, copied when the level grid opens; multiplied by 16 it gives the
	/// level offset for that chapter.
	/// </summary>
	private int chapterNumber;	// Chapter's page range to load for levels - 4
	/// <summary>
	/// Set when the cover is tapped and cleared by MenuChange, so further taps during the opening
	/// are ignored.
	/// </summary>
	private bool changing;	// Changing things without spamming
	/// <summary>
	/// Seconds during which the chapter page draws no label and no buttons; it is set by each
	/// chapter-page press.
	/// </summary>
	private float antispamtimer;	// anti spam timer

	public int SFXOn;	// Sound on/off
	public int BGMOn;	// Music on/off

	/// <summary>
	/// Filled from the save file by AndroidLoad and empty until that coroutine finishes.
	/// </summary>
	public List<int> progressLevels = new List<int>();	// save -  levels
	/// <summary>
	/// One star count per level, zero-based: index 0 is chapter 1 level 1, and index 16 is chapter
	/// 2 level 1.
	/// </summary>
	public List<int> progressCollectables = new List<int>();	//save - stars
	/// <summary>
	/// Set as soon as loading starts and reset only in Awake, so the coroutine starts once per
	/// component lifetime.
	/// </summary>
	private bool progload;	// bool to see if progress has been loaded

	/// <summary>
	/// Sum of all stars, used to unlock chapters and shown out of 192, which is 4 chapters of 16
	/// levels with up to 3 stars each.
	/// </summary>
	private float starTotal;
	/// <summary>
	/// Per-chapter sums from AndroidLoad, each shown out of 48 (16 levels times 3 stars) on the
	/// level grid.
	/// </summary>
	private float starChp1, starChp2, starChp3, starChp4; // count of collected stars

	public Font SWTOR;

	/// <summary>
	/// While true, OnGUI draws only the splash texture.
	/// </summary>
	private bool splash;	// check if splash screen has been displayed

	private void Awake ()
	{

		Application.targetFrameRate = 30;
		progload = false;
		// GetInt returns 0 for a missing key, so on a first run both sound flags read 0.
		SFXOn = PlayerPrefs.GetInt ("SFX");
		BGMOn = PlayerPrefs.GetInt ("BGM");
		antispamtimer = 0;
		changing = false;
		chapter = 1;
		pageNumber = 0;		
		chapterNumber = 0;		
		alpha = 0;
		targetAlpha = 1;
		// The stored menu is read before the next line overwrites it with -1; menu then reads back
		// -1, so a fresh start always shows the book cover.
		dontReset = PlayerPrefs.GetInt ("Menu");
		PlayerPrefs.SetInt ("Menu", -1);
		menu = PlayerPrefs.GetInt ("Menu");

		splash = true;
		// HideSplashScreen clears the flag after two seconds; OnLevelWasLoaded also clears it.
		Invoke ("HideSplashScreen", 2f);

	}

	private void HideSplashScreen ()
	{
		splash = false;
	}

	private void Start ()
	{ 
		
	}
	
	/// <summary>
	/// Runs after a scene load: restores the screen saved in Awake, stores 0 as the Menu preference
	/// and rereads both sound flags from PlayerPrefs.
	/// </summary>
	private void OnLevelWasLoaded ()
	{
		splash = false;
		menu = dontReset;
		PlayerPrefs.SetInt ("Menu", 0);
		SFXOn = PlayerPrefs.GetInt ("SFX");
		BGMOn = PlayerPrefs.GetInt ("BGM");
	}
 
	/// <summary>
	/// Shows only the splash while splash is set, and nothing at all while the book animation
	/// plays, so no button can be pressed mid-animation.
	/// </summary>
	private void OnGUI ()	// Hot mess of all menus in one onGUI
	{
		if (splash) {
			var rect = new Rect (0, 0, Screen.width, Screen.height);	
			GUI.DrawTexture (rect, SplashScreenTexture);
		} else {
			if (GameObject.Find ("book").GetComponent<Animation> ().isPlaying == true) {

			} else {
				// Loading begins on the first pass after the animation stops; the data arrive
				// later, when the coroutine resumes.
				if (!progload) {
					LoadProgress ();
				}
			
				Color currentColor = GUI.color;
				currentColor.a = alpha;
				GUI.color = currentColor;

				// Moves alpha by elapsed seconds and snaps it to the target once it is within
				// 0.05; adding 1/30 per pass, the climb from 0 to 1 takes 29 passes.
				if (alpha != targetAlpha) {	//fade in,out -ish menu effect
					if (alpha > targetAlpha) {
						alpha -= Time.deltaTime;
						if (alpha - targetAlpha < 0.05f) {
							alpha = targetAlpha;
						}
					} else {
						alpha += Time.deltaTime;
						if (alpha - targetAlpha > -0.05f) {
							alpha = targetAlpha;
						}
					}
				}
				//load each menu
				if (menu == -1) { //Book covers the info
					bookCover ();
				} else if (menu == 0) { // Main Menu
					mainMenu ();
				} else if (menu == 1) { // Chapter Pages
					Chapter ();
				} else if (menu == 2) { // Level Select Pages
					levels ();	
				} else if (menu == 3) { // Option
					Options ();
				} else if (menu == 4) { //About Us
					AboutUs ();
				} else if (menu == 5) { // Quit
					Application.Quit ();
				} else if (menu == 6) { // Blackscreen for loading
		
				}
			}
		}
	}
	/// <summary>
	/// Covers the whole screen with one invisible button; the first tap plays the open sound and
	/// hands over to SoundDelay, and changing blocks repeat taps until MenuChange clears it.
	/// </summary>
	private void bookCover () // Book Cover
	{
		var rect = new Rect (0, 0, Screen.width, Screen.height);
		
		if (GUI.Button (rect, string.Empty, GUIStyle.none)) {
			if (!changing) {
				changing = true;
				GameObject.Find ("Sound").GetComponent<SoundEvents> ().PlayOpen ();
				// A zero-delay Invoke runs SoundDelay later, outside this GUI event.
				Invoke ("SoundDelay", 0);
			}
		}
	}

	/// <summary>
	/// Opens the book and schedules the switch to the main menu one second later; menuChangeTo may
	/// be set after the Invoke because MenuChange reads it only when it fires.
	/// </summary>
	private void SoundDelay () { // delay for book sound
		GameObject.Find ("book").GetComponent<Book> ().OpenBook ();
			Invoke ("MenuChange", 1.0f);
		menuChangeTo = 0;
	}
	
	/// <summary>
	/// Applies the staged screen and clears changing; targetAlpha is only ever set to 1, so the
	/// menu fades in only while alpha is below 1.
	/// </summary>
	private void MenuChange () { // anti spam menu change
		changing = false;
		menu = menuChangeTo;
		targetAlpha = 1;
	}

	/// <summary>
	/// Wraps out-of-range chapters: 5 becomes 1 and 0 becomes 4, so next on chapter 4 shows chapter
	/// 1 and previous on chapter 1 shows chapter 4.
	/// </summary>
	private void ChapterChange () { // anti spam menu change
		chapter = chapterChangeTo;
		if (chapter == 5) {
			chapter = 1;
		}
		if (chapter == 0) {
			chapter = 4;
		}
	}

	private void PageFlip () {
	}

	/// <summary>
	/// Places invisible buttons over the main menu art for chapters, sound, about, music, two
	/// external links and quit; each screen change swaps both pages, flips the book and lets
	/// MenuChange switch 0.25 seconds later.
	/// </summary>
	private void mainMenu () { // Main Menu
		GUI.skin = skin;
		var rect = new Rect (Screen.width * 0.2f, Screen.height * 0.1225f, Screen.width * 0.6f, Screen.height * 0.425f);	// Chapter button
		if (GUI.Button (rect, string.Empty, GUIStyle.none)) {
			// chapter keeps the last one viewed, so the chapter page reopens where the player left
			// it.
			Page1.GetComponent<Page> ().ChangeMenu (chapters_mats [chapter - 1]);
			Page2.GetComponent<Page> ().ChangeMenu (chapters_mats [chapter - 1]);
			menuChangeTo = 1;
			GameObject.Find ("book").GetComponent<BookAnimations> ().Flip ();
			Invoke ("MenuChange", 0.25f);
		}

		var rect2 = new Rect (Screen.width * 0.09f, Screen.height * 0.565f, Screen.width * 0.2f, Screen.height * 0.15f);	// Sound on/off
		if (GUI.Button (rect2, string.Empty, GUIStyle.none)) {
			// Toggles between 1 and 0 and stores the result at once; any value other than 1,
			// including the default 0, turns it on.
			if (SFXOn == 1)
				{
					PlayerPrefs.SetInt ("SFX", 0);
					SFXOn = 0;
				} else {
					PlayerPrefs.SetInt ("SFX", 1);
					SFXOn = 1;
				}
		}

		var rect3 = new Rect (Screen.width * 0.71f, Screen.height * 0.55f, Screen.width * 0.2f, Screen.height * 0.15f);	// About Us
		if (GUI.Button (rect3, string.Empty, GUIStyle.none)) {
			Page1.GetComponent<Page> ().ChangeMenu (menu_mats [1]);
			Page2.GetComponent<Page> ().ChangeMenu (menu_mats [1]);
			menuChangeTo = 4;
			GameObject.Find ("book").GetComponent<BookAnimations> ().Flip ();
			Invoke ("MenuChange", 0.25f);
		}
		var rect5 = new Rect (Screen.width * 0.25f, Screen.height * 0.74f, Screen.width * 0.2f, Screen.height * 0.15f);	// Music on/off
		if (GUI.Button (rect5, string.Empty, GUIStyle.none)) {
			if (BGMOn == 1) {
				PlayerPrefs.SetInt ("BGM", 0);
				BGMOn = 0;
				// Music also writes the SoundEvents BGM field directly, which the sound toggle
				// does not do.
				GameObject.Find ("Sound").GetComponent<SoundEvents> ().BGM = 0;
			} else {
				PlayerPrefs.SetInt ("BGM", 1);
				BGMOn = 1;	
				GameObject.Find ("Sound").GetComponent<SoundEvents> ().BGM = 1;
			}
		}
	
		var rect4 = new Rect (Screen.width * 0.08f, Screen.height * 0.14f, Screen.width * 0.11f, Screen.height * 0.09f);	// Facebook
		if (GUI.Button (rect4, string.Empty, GUIStyle.none)) {
				Application.OpenURL ("https://www.facebook.com/example.studio");
		}
		var rect6 = new Rect (0, 0, Screen.width, Screen.height*0.1f);	// Logo Text
		if (GUI.Button (rect6, string.Empty, GUIStyle.none)) {
				Application.OpenURL ("market://details?id=com.AltaRio.ElymerChronicles");
		}
		var rect7 = new Rect (Screen.width * 0.54f, Screen.height * 0.725f, Screen.width * 0.2f, Screen.height * 0.15f);	// Quit Button
		if (GUI.Button (rect7, string.Empty, GUIStyle.none)) {
				Application.Quit ();
		}
		if (Input.GetKeyDown (KeyCode.Escape)) {	// Back Button to quit game
			Application.Quit ();
		}
		// Both overlays are drawn after the buttons at full-screen size; the music one is shifted
		// left by 5% of the width.
		var rectSFX = new Rect (0, 0, Screen.width, Screen.height *1f);	// SFX off
		if (SFXOn == 1) {
			GUI.DrawTexture (rectSFX, menu_options [0]);
		}
		
		rectSFX = new Rect (0 - Screen.width*0.05f, 0, Screen.width *1f, Screen.height*1f);	// BGM off
		if (BGMOn == 1) {
			GUI.DrawTexture (rectSFX, menu_options [1]);
		}
	}

	/// <summary>
	/// The back button and Escape both restore the main menu pages and return to menu 0 after the
	/// flip delay; the other four buttons open external profile pages.
	/// </summary>
	private void AboutUs () {
		var rectBack = new Rect (Screen.width * 0.425f, Screen.height * 0.875f, Screen.width * 0.15f, Screen.height * 0.1f);	//Back Button
		if (GUI.Button (rectBack, string.Empty, GUIStyle.none)) {
			Page1.GetComponent<Page> ().ChangeMenu (menu_mats [0]);
			Page2.GetComponent<Page> ().ChangeMenu (menu_mats [0]);
			menuChangeTo = 0;
			GameObject.Find ("book").GetComponent<BookAnimations> ().Flip ();
			Invoke ("MenuChange", 0.25f);
		}
		if (Input.GetKeyDown (KeyCode.Escape)) {	// Back Button to Main Menu
			Page1.GetComponent<Page> ().ChangeMenu (menu_mats [0]);
			Page2.GetComponent<Page> ().ChangeMenu (menu_mats [0]);
			menuChangeTo = 0;
			GameObject.Find ("book").GetComponent<BookAnimations> ().Flip ();
			Invoke ("MenuChange", 0.25f);
		}
		var rectFB1 = new Rect (Screen.width * 0.62f, Screen.height * 0.4f, Screen.width * 0.08f, Screen.height * 0.065f);	// Facebook link
		if (GUI.Button (rectFB1, string.Empty, GUIStyle.none)) {
				Application.OpenURL ("https://www.facebook.com/example.artist");
		}

		var rectFB2 = new Rect (Screen.width * 0.725f, Screen.height * 0.4f, Screen.width * 0.08f, Screen.height * 0.065f);	// DeviantArt link
		if (GUI.Button (rectFB2, string.Empty, GUIStyle.none)) {
				Application.OpenURL ("http://artist.example/");
		}

		var rectFB3 = new Rect (Screen.width * 0.825f, Screen.height * 0.4f, Screen.width * 0.0875f, Screen.height * 0.065f);	// SketchFab link
		if (GUI.Button (rectFB3, string.Empty, GUIStyle.none)) {
				Application.OpenURL ("https://sketchfab.com/example-artist");
		}

		var rectFB4 = new Rect (Screen.width * 0.84f, Screen.height * 0.535f, Screen.width * 0.0875f, Screen.height * 0.065f);	// SoundCloud link
		if (GUI.Button (rectFB4, string.Empty, GUIStyle.none)) {
				Application.OpenURL ("https://soundcloud.com/example-composer/tracks");
		}
	}

	/// <summary>
	/// On every pass, a locked chapter gets a locked material on both pages: chapter 2 needs 35
	/// stars, chapter 3 needs 70 and chapter 4 needs 105. With 50 stars, chapter 2 is open and
	/// chapter 3 shows chapters_mats[6].
	/// </summary>
	private void Chapter () {	// Chapter Menu
		if (chapter == 4 && starTotal < 105) {
			Page1.GetComponent<Page> ().ChangeMaterial (chapters_mats[7]);
			Page2.GetComponent<Page> ().ChangeMaterial (chapters_mats[7]);
		} else if (chapter == 3 && starTotal < 70) {
			Page1.GetComponent<Page> ().ChangeMaterial (chapters_mats[6]);
			Page2.GetComponent<Page> ().ChangeMaterial (chapters_mats[6]);
		} else if (chapter == 2 && starTotal < 35) {
			Page1.GetComponent<Page> ().ChangeMaterial (chapters_mats[5]);
			Page2.GetComponent<Page> ().ChangeMaterial (chapters_mats[5]);
		}
		// The timer counts down only while this page is showing, so time set just before leaving
		// still runs after returning here; until it reaches 0, no press registers.
		if (antispamtimer > 0) {
			antispamtimer -= Time.deltaTime;
		} else {
			var rectStar = new Rect (Screen.width * 0.45f, Screen.height * 0.07f, Screen.width * 0.1f, Screen.height * 0.01f);
			GUIStyle sty1 = new GUIStyle();
			sty1.fontSize = 40;
			sty1.font = SWTOR;
			sty1.normal.textColor = Color.white;
			GUI.Label(rectStar, starTotal.ToString () + "/192", sty1);
			var rect = new Rect (Screen.width * 0.09f, Screen.height * 0.7f, Screen.width * 0.16f, Screen.height * 0.15f);
			if (GUI.Button (rect, string.Empty, GUIStyle.none)) {
				antispamtimer = 1.25f;
				// Goes to the previous chapter through ChapterChange's wrap; the new page material
				// is applied at once, with no flip and no delay.
				chapterChangeTo = chapter-1;
				ChapterChange ();
				Page1.GetComponent<Page> ().ChangeMenu (chapters_mats [chapter-1]);
				Page2.GetComponent<Page> ().ChangeMenu (chapters_mats [chapter-1]);
			}
			var rect2 = new Rect (Screen.width * 0.77f, Screen.height * 0.7f, Screen.width * 0.16f, Screen.height * 0.15f);
			if (GUI.Button (rect2, string.Empty, GUIStyle.none)) {
				antispamtimer = 1.25f;
				chapterChangeTo = chapter+1;
				ChapterChange ();
				Page1.GetComponent<Page> ().ChangeMenu (chapters_mats [chapter-1]);
				Page2.GetComponent<Page> ().ChangeMenu (chapters_mats [chapter-1]);
			}
			var rectBack = new Rect (Screen.width * 0.425f, Screen.height * 0.875f, Screen.width * 0.15f, Screen.height * 0.1f);
			if (GUI.Button (rectBack, string.Empty, GUIStyle.none)) {	// Back Button
				antispamtimer = 1.25f;
				Page1.GetComponent<Page> ().ChangeMenu (menu_mats [0]);
				Page2.GetComponent<Page> ().ChangeMenu (menu_mats [0]);
				menuChangeTo = 0;
				GameObject.Find ("book").GetComponent<BookAnimations> ().Flip ();
				Invoke ("MenuChange", 0.25f);
			}

			var rectLevels = new Rect (Screen.width * 0.15f, Screen.height * 0.24f, Screen.width * 0.68f, Screen.height * 0.425f);	// Level Select Button
			if (GUI.Button (rectLevels, string.Empty, GUIStyle.none)) {
				// A click on a locked chapter returns without changing anything, using the same
				// thresholds as the material check above.
				if (chapter == 4 && starTotal < 105) {
					return;
				} else if (chapter == 3 && starTotal < 70) {
					return;
				} else if (chapter == 2 && starTotal < 35) {
					return;
				} else {
					antispamtimer = 1.5f;
					Page1.GetComponent<Page> ().ChangeMenu (level_mats [chapter - 1]);
					Page2.GetComponent<Page> ().ChangeMenu (level_mats [chapter - 1]);
					menuChangeTo = 2;
					// Stored for levels(), which derives its first level number from it.
					chapterNumber = chapter - 1;
					GameObject.Find ("book").GetComponent<BookAnimations> ().Flip ();
					// Switches at once instead of through a delayed MenuChange.
					menu = menuChangeTo;
				}
			}
			if (Input.GetKeyDown (KeyCode.Escape)) {	// Back Button
				antispamtimer = 1.5f;
				Page1.GetComponent<Page> ().ChangeMenu (menu_mats [0]);
				Page2.GetComponent<Page> ().ChangeMenu (menu_mats [0]);
				menuChangeTo = 0;
				GameObject.Find ("book").GetComponent<BookAnimations> ().Flip ();
				Invoke ("MenuChange", 0.25f);
			}
		}
	}

	/// <summary>
	/// Starts the file read and marks progress as loaded immediately; the lists and star totals
	/// stay at their defaults until the coroutine finishes.
	/// </summary>
	private void LoadProgress ()	// Load saved progress
	{
		StartCoroutine (AndroidLoad ());
		progload = true;
	}
	/// <summary>
	/// Draws the chapter's star count, sixteen level buttons in a 4 by 4 grid, the back controls
	/// and each level's stars.
	/// </summary>
	private void levels () {	// Level Select Page
		int level;	// level/scene to load based on chapter number and button press
		// Example: chapter 3 gives chapterNumber 2 and lvlstart 32, so the buttons pick levels 33
		// to 48.
		int lvlstart = chapterNumber * 16;
		var rectStar = new Rect (Screen.width * 0.45f, Screen.height * 0.07f, Screen.width * 1f, Screen.height * 1f);
		GUIStyle sty2 = new GUIStyle();
		sty2.fontSize = 40;
		sty2.font = SWTOR;
		sty2.normal.textColor = Color.white;
		// Any chapter outside 2 to 4 falls through to chapter 1's count.
		if (chapter == 4) {
			GUI.Label(rectStar, starChp4.ToString () + "/48", sty2);
		} else if (chapter == 3) {
			GUI.Label(rectStar, starChp3.ToString () + "/48", sty2);
		} else if (chapter == 2) {
			GUI.Label(rectStar, starChp2.ToString () + "/48", sty2);
		} else {
			GUI.Label(rectStar, starChp1.ToString () + "/48", sty2);
		}

		var rect1 = new Rect (Screen.width * 0.0275f, Screen.height * 0.2f, Screen.width * 0.22f, Screen.height * 0.14f);	// Level 1 Button
		if (GUI.Button (rect1, string.Empty, GUIStyle.none)) {
			// Stores the one-based level number, blanks the menu, plays the start sound and loads
			// after 0.8 seconds; buttons 2 to 16 repeat this with their own number.
			level = 1 + lvlstart;
			PlayerPrefs.SetInt ("leveltoload", level);
			GameObject.Find ("book").GetComponent<BookAnimations> ().Flip ();
			Page1.GetComponent<Page> ().ChangeMenu (menu_mats [2]);
			Page2.GetComponent<Page> ().ChangeMenu (menu_mats [2]);
			// State 6 draws no buttons, so no second level can be picked during the delay.
			menu = 6;
			GameObject.Find ("Sound").GetComponent<SoundEvents> ().PlayStart ();
		Invoke ("Load", 0.8f);
		}


		var rect2 = new Rect (Screen.width * 0.265f, Screen.height * 0.2f, Screen.width * 0.22f, Screen.height * 0.14f);	// Level 2 Button
		if (GUI.Button (rect2, string.Empty, GUIStyle.none)) {
			level = 2 + lvlstart;
			PlayerPrefs.SetInt ("leveltoload", level);
			GameObject.Find ("book").GetComponent<BookAnimations> ().Flip ();
			Page1.GetComponent<Page> ().ChangeMenu (menu_mats [2]);
			Page2.GetComponent<Page> ().ChangeMenu (menu_mats [2]);
			menu = 6;
			GameObject.Find ("Sound").GetComponent<SoundEvents> ().PlayStart ();
		Invoke ("Load", 0.8f);
		}

		var rect3 = new Rect (Screen.width * 0.51f, Screen.height * 0.2f, Screen.width * 0.22f, Screen.height * 0.14f);	// Level 3 Button
		if (GUI.Button (rect3, string.Empty, GUIStyle.none)) {
			level = 3 + lvlstart;
			PlayerPrefs.SetInt ("leveltoload", level);
			GameObject.Find ("book").GetComponent<BookAnimations> ().Flip ();
			Page1.GetComponent<Page> ().ChangeMenu (menu_mats [2]);
			Page2.GetComponent<Page> ().ChangeMenu (menu_mats [2]);
			menu = 6;
			GameObject.Find ("Sound").GetComponent<SoundEvents> ().PlayStart ();
		Invoke ("Load", 0.8f);
		}
		var rect4 = new Rect (Screen.width * 0.75f, Screen.height * 0.2f, Screen.width * 0.22f, Screen.height * 0.14f);	// Level 4 Button
		if (GUI.Button (rect4, string.Empty, GUIStyle.none)) {
			level = 4 + lvlstart;
			PlayerPrefs.SetInt ("leveltoload", level);
			GameObject.Find ("book").GetComponent<BookAnimations> ().Flip ();
			Page1.GetComponent<Page> ().ChangeMenu (menu_mats [2]);
			Page2.GetComponent<Page> ().ChangeMenu (menu_mats [2]);
			menu = 6;
			GameObject.Find ("Sound").GetComponent<SoundEvents> ().PlayStart ();
		Invoke ("Load", 0.8f);
		}

		var rect5 = new Rect (Screen.width * 0.0275f, Screen.height * 0.365f, Screen.width * 0.22f, Screen.height * 0.14f);	// Level 5 Button
		if (GUI.Button (rect5, string.Empty, GUIStyle.none)) {
			level = 5 + lvlstart;
			PlayerPrefs.SetInt ("leveltoload", level);
			GameObject.Find ("book").GetComponent<BookAnimations> ().Flip ();
			Page1.GetComponent<Page> ().ChangeMenu (menu_mats [2]);
			Page2.GetComponent<Page> ().ChangeMenu (menu_mats [2]);
			menu = 6;	
			GameObject.Find ("Sound").GetComponent<SoundEvents> ().PlayStart ();
		Invoke ("Load", 0.8f);
		}

		var rect6 = new Rect (Screen.width * 0.265f, Screen.height * 0.365f, Screen.width * 0.22f, Screen.height * 0.14f);	// Level 6 Button
		if (GUI.Button (rect6, string.Empty, GUIStyle.none)) {
			level = 6 + lvlstart;
			PlayerPrefs.SetInt ("leveltoload", level);
			GameObject.Find ("book").GetComponent<BookAnimations> ().Flip ();
			Page1.GetComponent<Page> ().ChangeMenu (menu_mats [2]);
			Page2.GetComponent<Page> ().ChangeMenu (menu_mats [2]);
			menu = 6;	
			GameObject.Find ("Sound").GetComponent<SoundEvents> ().PlayStart ();
		Invoke ("Load", 0.8f);
		}
		var rect7 = new Rect (Screen.width * 0.51f, Screen.height * 0.365f, Screen.width * 0.22f, Screen.height * 0.14f);	// Level 7 Button
		if (GUI.Button (rect7, string.Empty, GUIStyle.none)) {
			level = 7 + lvlstart;
			PlayerPrefs.SetInt ("leveltoload", level);
			GameObject.Find ("book").GetComponent<BookAnimations> ().Flip ();
			Page1.GetComponent<Page> ().ChangeMenu (menu_mats [2]);
			Page2.GetComponent<Page> ().ChangeMenu (menu_mats [2]);
			menu = 6;	
			GameObject.Find ("Sound").GetComponent<SoundEvents> ().PlayStart ();
		Invoke ("Load", 0.8f);
		}
		var rect8 = new Rect (Screen.width * 0.75f, Screen.height * 0.365f, Screen.width * 0.22f, Screen.height * 0.14f);	// Level 8 Button
		if (GUI.Button (rect8, string.Empty, GUIStyle.none)) {
			level = 8 + lvlstart;
			PlayerPrefs.SetInt ("leveltoload", level);
			GameObject.Find ("book").GetComponent<BookAnimations> ().Flip ();
			Page1.GetComponent<Page> ().ChangeMenu (menu_mats [2]);
			Page2.GetComponent<Page> ().ChangeMenu (menu_mats [2]);
			menu = 6;	
			GameObject.Find ("Sound").GetComponent<SoundEvents> ().PlayStart ();
		Invoke ("Load", 0.8f);
		}

		var rect9 = new Rect (Screen.width * 0.0275f, Screen.height * 0.53f, Screen.width * 0.22f, Screen.height * 0.14f);	// Level 9 Button
		if (GUI.Button (rect9, string.Empty, GUIStyle.none)) {
			level = 9 + lvlstart;
			PlayerPrefs.SetInt ("leveltoload", level);
			GameObject.Find ("book").GetComponent<BookAnimations> ().Flip ();
			Page1.GetComponent<Page> ().ChangeMenu (menu_mats [2]);
			Page2.GetComponent<Page> ().ChangeMenu (menu_mats [2]);
			menu = 6;	
			GameObject.Find ("Sound").GetComponent<SoundEvents> ().PlayStart ();
		Invoke ("Load", 0.8f);
		}

		var rect10 = new Rect (Screen.width * 0.265f, Screen.height * 0.53f, Screen.width * 0.22f, Screen.height * 0.14f);	// Level 10 Button
		if (GUI.Button (rect10, string.Empty, GUIStyle.none)) {
			level = 10 + lvlstart;
			PlayerPrefs.SetInt ("leveltoload", level);
			GameObject.Find ("book").GetComponent<BookAnimations> ().Flip ();
			Page1.GetComponent<Page> ().ChangeMenu (menu_mats [2]);
			Page2.GetComponent<Page> ().ChangeMenu (menu_mats [2]);
			menu = 6;	
			GameObject.Find ("Sound").GetComponent<SoundEvents> ().PlayStart ();
		Invoke ("Load", 0.8f);
		}
		var rect11 = new Rect (Screen.width * 0.51f, Screen.height * 0.53f, Screen.width * 0.22f, Screen.height * 0.14f);	// Level 11 Button
		if (GUI.Button (rect11, string.Empty, GUIStyle.none)) {
			level = 11 + lvlstart;
			PlayerPrefs.SetInt ("leveltoload", level);
			GameObject.Find ("book").GetComponent<BookAnimations> ().Flip ();
			Page1.GetComponent<Page> ().ChangeMenu (menu_mats [2]);
			Page2.GetComponent<Page> ().ChangeMenu (menu_mats [2]);
			menu = 6;	
			GameObject.Find ("Sound").GetComponent<SoundEvents> ().PlayStart ();
		Invoke ("Load", 0.8f);
		}
		var rect12 = new Rect (Screen.width * 0.75f, Screen.height * 0.53f, Screen.width * 0.22f, Screen.height * 0.14f);	// Level 12 Button
		if (GUI.Button (rect12, string.Empty, GUIStyle.none)) {
			level = 12 + lvlstart;
			PlayerPrefs.SetInt ("leveltoload", level);
			GameObject.Find ("book").GetComponent<BookAnimations> ().Flip ();
			Page1.GetComponent<Page> ().ChangeMenu (menu_mats [2]);
			Page2.GetComponent<Page> ().ChangeMenu (menu_mats [2]);
			menu = 6;	
			GameObject.Find ("Sound").GetComponent<SoundEvents> ().PlayStart ();
		Invoke ("Load", 0.8f);
		}

		var rect13 = new Rect (Screen.width * 0.0275f, Screen.height * 0.695f, Screen.width * 0.22f, Screen.height * 0.14f);	// Level 13 Button
		if (GUI.Button (rect13, string.Empty, GUIStyle.none)) {
			level = 13 + lvlstart;
			PlayerPrefs.SetInt ("leveltoload", level);
			GameObject.Find ("book").GetComponent<BookAnimations> ().Flip ();
			Page1.GetComponent<Page> ().ChangeMenu (menu_mats [2]);
			Page2.GetComponent<Page> ().ChangeMenu (menu_mats [2]);
			menu = 6;	
			GameObject.Find ("Sound").GetComponent<SoundEvents> ().PlayStart ();
		Invoke ("Load", 0.8f);
		}

		var rect14 = new Rect (Screen.width * 0.265f, Screen.height * 0.695f, Screen.width * 0.22f, Screen.height * 0.14f);	// Level 14 Button
		if (GUI.Button (rect14, string.Empty, GUIStyle.none)) {
			level = 14 + lvlstart;
			PlayerPrefs.SetInt ("leveltoload", level);
			GameObject.Find ("book").GetComponent<BookAnimations> ().Flip ();
			Page1.GetComponent<Page> ().ChangeMenu (menu_mats [2]);
			Page2.GetComponent<Page> ().ChangeMenu (menu_mats [2]);
			menu = 6;	
			GameObject.Find ("Sound").GetComponent<SoundEvents> ().PlayStart ();
		Invoke ("Load", 0.8f);
		}
		var rect15 = new Rect (Screen.width * 0.51f, Screen.height * 0.695f, Screen.width * 0.22f, Screen.height * 0.14f);	// Level 15 Button
		if (GUI.Button (rect15, string.Empty, GUIStyle.none)) {
			level = 15 + lvlstart;
			PlayerPrefs.SetInt ("leveltoload", level);
			GameObject.Find ("book").GetComponent<BookAnimations> ().Flip ();
			Page1.GetComponent<Page> ().ChangeMenu (menu_mats [2]);
			Page2.GetComponent<Page> ().ChangeMenu (menu_mats [2]);
			menu = 6;	
			GameObject.Find ("Sound").GetComponent<SoundEvents> ().PlayStart ();
		Invoke ("Load", 0.8f);
		}
		var rect16 = new Rect (Screen.width * 0.75f, Screen.height * 0.695f, Screen.width * 0.22f, Screen.height * 0.14f);	// Level 16 Button
		if (GUI.Button (rect16, string.Empty, GUIStyle.none)) {
			level = 16 + lvlstart;
			PlayerPrefs.SetInt ("leveltoload", level);
			GameObject.Find ("book").GetComponent<BookAnimations> ().Flip ();
			Page1.GetComponent<Page> ().ChangeMenu (menu_mats [2]);
			Page2.GetComponent<Page> ().ChangeMenu (menu_mats [2]);
			menu = 6;	
			GameObject.Find ("Sound").GetComponent<SoundEvents> ().PlayStart ();
		Invoke ("Load", 0.8f);
		}

		var rectBack = new Rect (Screen.width * 0.425f, Screen.height * 0.875f, Screen.width * 0.15f, Screen.height * 0.1f);	// Back Button
		if (GUI.Button (rectBack, string.Empty, GUIStyle.none)) {
			// Returns to the same chapter's page through MenuChange after 0.25 seconds.
			Page1.GetComponent<Page> ().ChangeMenu (chapters_mats[chapter - 1]);
			Page2.GetComponent<Page> ().ChangeMenu (chapters_mats[chapter - 1]);
			menuChangeTo = 1;
			GameObject.Find ("book").GetComponent<BookAnimations> ().Flip ();
			Invoke ("MenuChange", 0.25f);
		}
		if (Input.GetKeyDown (KeyCode.Escape)) {	// Back Button
			Page1.GetComponent<Page> ().ChangeMenu (chapters_mats[chapter - 1]);
			Page2.GetComponent<Page> ().ChangeMenu (chapters_mats[chapter - 1]);
			menuChangeTo = 1;
			GameObject.Find ("book").GetComponent<BookAnimations> ().Flip ();
			Invoke ("MenuChange", 0.25f);
		}
		// The cell offsets follow the button grid; each star texture is drawn at full screen size,
		// shifted by its cell's offset.
		for (int row = 0; row < 4; row++) { // Level select star layout
			for (int column = 0; column < 4; column++) {
				float starX = 0;
				float starY = 0;
				if (column == 0) {
					starX = 0.0f - Screen.width * 0.002f;
				} else if (column == 1) {
					starX = Screen.width * 0.2305f;
				} else if (column == 2) {
					starX = Screen.width * 0.476f;
				} else if (column == 3) {
					starX = Screen.width * 0.715f;
				}

				if (row == 0) {
					starY = 0.0f - Screen.height * 0.0005f;
				} else if (row == 1) {
					starY = Screen.height * 0.162f;
				} else if (row == 2) {
					starY = Screen.height * 0.3225f;
				} else if (row == 3) {
					starY = Screen.height * 0.49f;
				}
							
				var rectStars = new Rect (starX, starY, Screen.width, Screen.height);
				// Zero-based: button 1 of chapter 3 reads slot 32, which is level 33, one less
				// than the number that button stores.
				int slot = column + row * 4 + lvlstart;
			// With no save file the list is empty and no stars are drawn.
			if (slot >= progressCollectables.Count) {
				continue;
			}
			// Counts 1 to 3 select level_stars[0] to [2]; 0 or any other value draws nothing.
			if (progressCollectables[slot] == 1) {
				GUI.DrawTexture (rectStars, level_stars[0]);
			}
			 else if (progressCollectables[slot] == 2) {
					GUI.DrawTexture (rectStars, level_stars[1]);
			}
			else if (progressCollectables[slot] == 3) {
					GUI.DrawTexture (rectStars, level_stars[2]);
			}
			 else {
			}
		}
	}
}

	/// <summary>
	/// Called through Invoke by the level buttons after their 0.8 second delay.
	/// </summary>
	private void Load ()
	{
		Application.LoadLevel ("Game");
	}
	 
	/// <summary>
	/// Reads Progress.xml from the persistent data folder through WWW, then parses it only if the
	/// file exists; with no file, the coroutine ends and the lists stay empty.
	/// </summary>
	IEnumerator AndroidLoad() {
		WWW www = new WWW ("file:///" + Application.persistentDataPath + "/Progress.xml");
		yield return www;
		System.IO.FileInfo info = new System.IO.FileInfo (Application.persistentDataPath + "/Progress.xml");
		if (info.Exists == false)
		{
			yield return false;
		}
		else
		{
			// SaveProgress.LoadFromText turns the XML text into level and collectable lists, which
			// replace the current ones.
			SaveProgress currentprog = SaveProgress.LoadFromText (www.text);	// load saved progress for Stars + levels collected
			progressLevels = currentprog.Levels;
			progressCollectables = currentprog.Collectables;
			// Adds each level's stars to starTotal and to one chapter sum chosen by index: 0 to 15
			// chapter 1, 16 to 31 chapter 2, 32 to 47 chapter 3, and 48 or more chapter 4. For
			// example, counts 3 at index 0 and 2 at index 16 give starTotal 5, starChp1 3 and
			// starChp2 2.
			for(int i=0;i<progressCollectables.Count;i++)
				{
					starTotal +=  progressCollectables[i];
				if (i < 16) {
					starChp1 +=  progressCollectables[i];
				} else if (i < 32) {
					starChp2 +=  progressCollectables[i];
				} else if (i < 48) {
					starChp3 +=  progressCollectables[i];
				} else {
					starChp4 +=  progressCollectables[i];
				}
				}
		}
	}
	private void Test () {
		Application.Quit ();
	}

	/// <summary>
	/// Cycles pageNumber through 1 and 2, so 2 goes to 1 and the first call from 0 gives 1; it then
	/// applies menuChangeTo through MenuChange.
	/// </summary>
	private void NextPage () {	// Pagenumber controller for clicks
		pageNumber += 1;
		if (pageNumber > 2) {
			pageNumber = 1;
		}
		MenuChange ();
	}

	/// <summary>
	/// Cycles the other way, so 1 goes to 2 and the first call from 0 also gives 2.
	/// </summary>
	private void PreviousPage () {	// Pagenumber controller for clicks
		pageNumber -= 1;
		if (pageNumber < 1) {
			pageNumber = 2;
		}
		MenuChange ();
	}

	private void Options ()
	{

	}
}
