/*
 * Drives the in-game overlay. Two corner buttons lead to the Menu scene or restart the level. When
 * a level is finished, SwapToFinish shows the result page, saves progress and sets complete, and
 * OnGUI then draws the finish buttons on every call. Each exit follows one pattern: put a random
 * loading-screen material on page2, move Border to layer 15 where the method does so, and Invoke
 * the scene action 0.6 seconds later. complete acts as a latch: while it is true, the corner
 * buttons return early and SwapToFinish does nothing, and TurnOff clears it.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
public class GameGUI : MonoBehaviour {
	public bool complete;
	public int collectables;
	public Texture test;
	public Texture[] LevelComplete;
	/// <summary>
	/// Per-level lists indexed by level number minus one. They are filled from Progress.xml, or
	/// seeded with 70 zeros when that file is absent.
	/// </summary>
	public List<int> progressLevels = new List<int>();
	public List<int> progressCollectables = new List<int>();
	public Material[] loadingScreens;
	public GameObject page1;
	public GameObject page2;
	bool loadingscreenset;
	bool collectablesset;
	public float AdCounter;

	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 30;
		AdCounter = 0;
		complete = false;
		page1.GetComponent<Renderer>().enabled = false;
	}
	public void TurnOff()
	{
		complete = false;
		collectables = 0;
		page1.GetComponent<Renderer>().enabled = false;
		GameObject.Find("Character").GetComponent<Character>().inMenus = false;
		if(GameObject.Find("Character").GetComponent<Character>().Clone == true)
		{
			GameObject.Find("Clone").GetComponent<CloneCharacter>().inMenus = false;
		}
		GameObject.Find("Page 2").GetComponent<Page>().Flip();
		// BorderBack runs one second later and puts Border back on layer 0, undoing the layer 15
		// set when the overlay opened.
		Invoke("BorderBack", 1.0f);
		
	}
	void BorderBack()
	{
		GameObject.Find("Border").layer = 0;
		
	}
	void OnGUI () {
		
		// OnGUI can run several times a frame, so Finish draws its buttons on each call. Game
		// still runs afterwards, but its buttons return at once while complete is set.
		if(complete == true)
		{
			GameObject.Find("Character").GetComponent<Character>().inMenus = true;
			Finish();

		}
		Game ();
	}
	void Update()
	{
	}
	void Game()
	{

		// Square button with a side of 10% of the screen height, in the top-left corner. For
		// example, 1080 pixels high gives 108 by 108.
		Rect reset = new Rect(0,0,Screen.height * 0.1f, Screen.height * 0.1f);
		if(GUI.Button(reset, "", GUIStyle.none))
		{
			if(complete == true)
			{
				return;
			}
			Camera.main.GetComponent<Tutorials>().tutorialNumber = 0;
			GameObject.Find("Character").GetComponent<Character>().inMenus = true;
			if(GameObject.Find("Character").GetComponent<Character>().Clone == true)
			{
				GameObject.Find("Clone").GetComponent<CloneCharacter>().inMenus = true;
			}
			// Random.Range with ints excludes the upper bound, so indices run 0 to 5 and
			// loadingScreens needs at least six entries.
			page2.GetComponent<Renderer>().material = loadingScreens[Random.Range(0,6)];
			// Any value other than -1 makes Book.Start open the book when the Menu scene loads.
			PlayerPrefs.SetInt("Menu", 0);
			GameObject.Find("Border").layer = 15;
			page2.GetComponent<Renderer>().enabled = true;
			Invoke("Menu", 0.6f);


		}
		// The mirrored square sits flush with the top-right corner: its x is the screen width
		// minus the button side.
		Rect restart = new Rect(Screen.width - Screen.height * 0.1f, 0,Screen.height * 0.1f, Screen.height * 0.1f);
		if(GUI.Button(restart, "", GUIStyle.none))
		{
			if(complete == true)
			{
				return;
			}
			Camera.main.GetComponent<Tutorials>().tutorialNumber = 0;
			GameObject.Find("Character").GetComponent<Character>().inMenus = true;
			if(GameObject.Find("Character").GetComponent<Character>().Clone == true)
			{
				GameObject.Find("Clone").GetComponent<CloneCharacter>().inMenus = true;
			}
			page2.GetComponent<Renderer>().material = loadingScreens[Random.Range(0,6)];
			GameObject.Find("Border").layer = 15;
			page2.GetComponent<Renderer>().enabled = true;
			Invoke("Restart", 0.6f);
		}


	}
	IEnumerator AndroidSave()
	{

			// Reads Progress.xml through a file URL, and the yield waits for the read to finish.
			// The FileInfo check then decides whether the fetched text is parsed.
			WWW www = new WWW("file:///" + Application.persistentDataPath + "/Progress.xml");
			yield return www; 
			FileInfo info = new FileInfo(Application.persistentDataPath + "/Progress.xml");
			if (!info.Exists) 
			{ 
			// With no file present, both lists get 70 zeros, covering indices 0 to 69.
			for(int x = 0; x < 70; x++)
			{
				progressCollectables.Add(0);
				progressLevels.Add(0);
			}
			} 
			else 
			{
				SaveProgress currentprog = SaveProgress.LoadFromText(www.text);
				progressLevels = currentprog.Levels;
				progressCollectables = currentprog.Collectables;
			}
			
		// leveltoload counts from 1, so level 5 writes index 4. Loader keeps it within 1 to 64,
		// inside the 70 seeded entries.
		int currentlevel = PlayerPrefs.GetInt ("leveltoload");
		currentlevel--;
		progressLevels[currentlevel] = 1;
		// Keeps the best count: a stored 2 and a run with 1 leaves 2, while a run with 3 stores 3.
		if(collectables > progressCollectables[currentlevel])
		{
			progressCollectables[currentlevel] = collectables;
		}
		SaveProgress prog = new SaveProgress{Levels = progressLevels, Collectables = progressCollectables};
		// Both full lists are rewritten on every save.
		prog.Save(Application.persistentDataPath + "/Progress.xml");
	}
	void Test()
	{
		Application.Quit();
	}
	public void SwapToFinish()
	{
		if(complete == true)
		{
			return;
		}
		page1.GetComponent<Renderer>().enabled = true;
		page2.GetComponent<Renderer>().enabled = true;
		GameObject.Find("Character").GetComponent<Character>().inMenus = true;
		if(GameObject.Find("Character").GetComponent<Character>().Clone == true)
		{
			GameObject.Find("Clone").GetComponent<CloneCharacter>().inMenus = true;
		}
		GameObject.Find("Character").GetComponent<SoundEvents>().PlayWin();
		// The save runs as a coroutine, so the rest of this method continues before the file read
		// completes.
		StartCoroutine(AndroidSave());
		GameObject.Find("Border").layer = 15;
		// Counts 0 to 3 pick the matching texture, and any higher count falls back to index 0, so
		// LevelComplete needs four entries.
		if(collectables == 0)
		{
			page1.GetComponent<Renderer>().material.mainTexture = LevelComplete[0];

		}
		else if(collectables == 1)
		{
			page1.GetComponent<Renderer>().material.mainTexture = LevelComplete[1];
		}
		else if(collectables == 2)
		{
			page1.GetComponent<Renderer>().material.mainTexture = LevelComplete[2];
		}
		else if(collectables == 3)
		{
			page1.GetComponent<Renderer>().material.mainTexture = LevelComplete[3];
		}
		else
		{
			page1.GetComponent<Renderer>().material.mainTexture = LevelComplete[0];
		}
		page2.GetComponent<Renderer>().material = loadingScreens[Random.Range(0,6)];
		complete = true;
	}
	void Finish() 
	{
		// Rects are fractions of the screen. The menu button spans x 0.425 to 0.575, so it is
		// centred at 0.5.
		Rect menu = new Rect(Screen.width * 0.425f,Screen.height * 0.8725f, Screen.width * 0.15f, Screen.height * 0.1f);
		if(GUI.Button(menu, "", GUIStyle.none))
		{
			page2.GetComponent<Renderer>().material = loadingScreens[Random.Range(0,6)];
			GameObject.Find("Page 1").GetComponent<Page>().Flip();
			PlayerPrefs.SetInt("Menu", 0);
			// The count is cleared before the delayed scene action, so the next level starts from
			// zero.
			collectables = 0;
			Invoke("Menu", 0.6f);
		}
		Rect next = new Rect(Screen.width * 0.2f, Screen.height * 0.65f, Screen.width * 0.62f, Screen.height * 0.15f);
		if(GUI.Button(next, "", GUIStyle.none))
		{
			page2.GetComponent<Renderer>().material = loadingScreens[Random.Range(0,6)];
			GameObject.Find("Page 1").GetComponent<Page>().Flip();
			collectables = 0;
			Invoke("NextLvl", 0.6f);
		}
		Rect restart = new Rect(Screen.width * 0.2f, Screen.height * 0.45f, Screen.width * 0.62f, Screen.height * 0.15f);
		if(GUI.Button(restart, "", GUIStyle.none))
		{
			page2.GetComponent<Renderer>().material = loadingScreens[Random.Range(0,6)];
			GameObject.Find("Page 1").GetComponent<Page>().Flip();
			collectables = 0;
			Invoke("Restart", 0.6f);
		}
	}
	void Menu()
	{
		Application.LoadLevel("Menu");
	}
	void NextLvl()
	{
		// The delayed actions hand level changes to Character's NextLevel and RestartLevel.
		GameObject.Find("Character").GetComponent<Character>().NextLevel();
	}
	void Restart()
	{
		GameObject.Find("Character").GetComponent<Character>().RestartLevel();
	}
}
