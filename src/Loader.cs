/*
 * Holds one grid level's data and hands it to the MakeGrid component on the same object. In the
 * Game scene, Awake clamps the leveltoload preference and calls Load. Load clears the lists, and a
 * coroutine then reads LevelN.xml from streaming assets and passes tiles, buttons, button targets,
 * teleports, collectables and faded tiles to MakeGrid in that order, placing the player last.
 * NewGrid rebuilds an empty sizeX by sizeY grid. Save rebuilds the tile, pickup and faded lists
 * from the current scene and writes them back to the same path.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
public class Loader : MonoBehaviour {
	/// <summary>
	/// The first two entries are sizeX and sizeY, followed by one value per tile.
	/// </summary>
	public List<int> layout = new List<int>();
	public List<int> pickups = new List<int>();
	public List<int> targetTiles = new List<int>();
	public List<int> fadedTiles = new List<int>();
	public List<GameObject> StartFaded = new List<GameObject>();
	public List <int> Buttons = new List<int>();
	public List <int> ButtonValues = new List<int>();
	public List <int> ButtonTargets = new List<int>();
	public List <int> ButtonTargetValues = new List<int>();
	public List <int> TeleportTargets = new List<int>();
	public List <int> TeleportTargetValues = new List<int>();
	public int AdCounter;
	public int sizeX;
	public int sizeY;
	public string LevelName;
	private WWW www;


	// Use this for initialization
	public void Awake () {
		if(Application.loadedLevelName == "Game")
		{
			// Values outside 1 to 64 fall back to 1, so a stored 0 or 65 loads Level1.
			if(PlayerPrefs.GetInt("leveltoload") <= 0 || PlayerPrefs.GetInt("leveltoload") > 64)
			{
				PlayerPrefs.SetInt("leveltoload", 1);
			}
			Load ();
		}

	}
	public void NewGrid()
	{
		ButtonTargets.Clear();
		StartFaded.Clear();
		layout.Clear();
		Buttons.Clear();
		ButtonValues.Clear();
		ButtonTargetValues.Clear();
		ButtonTargets.Clear();
		TeleportTargets.Clear();
		TeleportTargetValues.Clear();
		StartFaded.Clear();
		fadedTiles.Clear();
		pickups.Clear();
		this.gameObject.GetComponent<MakeGrid>().DestroyAll();
		List<int> emptyLayout = new List<int>();
		// The header comes first, then one 1 per tile. For example, 3 by 2 gives
		// [3,2,1,1,1,1,1,1].
		emptyLayout.Add(sizeX);
		emptyLayout.Add(sizeY);
		int tileCount = sizeY * sizeX;
		for (int y = 0; y < tileCount; y++)
		{
			emptyLayout.Add(1);
		}
		this.gameObject.GetComponent<MakeGrid>().GenerateGrid(emptyLayout);
		
	}
	public void Load()
	{
		// A preference of 7 gives Level7, which resolves to Level7.xml.
		LevelName = "Level" + PlayerPrefs.GetInt("leveltoload").ToString();
		layout.Clear();
		Buttons.Clear();
		ButtonValues.Clear();
		ButtonTargetValues.Clear();
		ButtonTargets.Clear();
		TeleportTargets.Clear();
		TeleportTargetValues.Clear();
		StartFaded.Clear();
		fadedTiles.Clear();
		StartCoroutine(Loading());
	}
	IEnumerator Loading()
	{
		WWW www = new WWW(Application.streamingAssetsPath + "/" + LevelName + ".xml");
		// Parsing waits until the request has finished. GenerateGrid runs before every other
		// MakeGrid call.
		yield return www; 
		SaveLevel level = SaveLevel.LoadFromText(www.text);
		// The lists are replaced by the deserialized lists rather than filled from them.
		layout = level.Tiles;
		this.gameObject.GetComponent<MakeGrid>().GenerateGrid(layout);
		Buttons = level.Buttons;
		ButtonValues = level.Buttonsvalues;
		this.gameObject.GetComponent<MakeGrid>().SetButtons(Buttons, ButtonValues);
		ButtonTargets = level.Targets;
		ButtonTargetValues = level.Targetsvalues;
		this.gameObject.GetComponent<MakeGrid>().SetButtonTargets(ButtonTargets, ButtonTargetValues);
		TeleportTargets = level.Teleport;
		TeleportTargetValues = level.Teleportvalues;
		this.gameObject.GetComponent<MakeGrid>().SetTeleportTargets(TeleportTargets, TeleportTargetValues);
		pickups = level.Collectables;
		this.gameObject.GetComponent<MakeGrid>().GenerateCollectables(pickups);
		fadedTiles = level.Faded;
		this.gameObject.GetComponent<MakeGrid>().SetFadedTargets(fadedTiles);
		this.gameObject.GetComponent<MakeGrid>().SetPlayer();



	}
	public void Save()
	{
		layout.Clear();
		pickups.Clear();
		targetTiles.Clear();
		fadedTiles.Clear();
		layout.Add (sizeX);
		layout.Add (sizeY);
		List<GameObject> allTiles = this.gameObject.GetComponent<MakeGrid>().allTiles;
		foreach(GameObject g in allTiles) 
		{
			// A tile entry that compares equal to null is written as 7, the same code as saveValue
			// 7.
			if(g.gameObject == null)
			{
				layout.Add(7);
			}
			else if(g.GetComponent<Tiles>().saveValue == 2)
			{
				layout.Add(2);
			}
			else if(g.GetComponent<Tiles>().saveValue == 3)
			{
				layout.Add(3);
			}
			else if(g.GetComponent<Tiles>().saveValue == 4)
			{
				layout.Add(4);
			}
			else if(g.GetComponent<Tiles>().saveValue == 5)
			{
				layout.Add(5);
			}
			else if(g.GetComponent<Tiles>().saveValue == 6)
			{
				layout.Add(6);
			}
			else if(g.GetComponent<Tiles>().saveValue == 7)
			{
				layout.Add(7);
			}
			else if(g.GetComponent<Tiles>().saveValue == 8)
			{
				layout.Add(8);
			}
			else if(g.GetComponent<Tiles>().saveValue == 9)
			{
				layout.Add(9);
			}
			else
			{
				// saveValue codes 2 to 9 are copied as they are, and any other value, such as 0 or
				// 1, is written as 1.
				layout.Add(1);
			}
			// A tile counts as faded when it appears in StartFaded. Its name is parsed as the
			// integer index, so faded tile names must be numeric.
			foreach(GameObject f in StartFaded)
			{
				if(g.gameObject == f)
				{
					fadedTiles.Add(int.Parse(f.gameObject.name));
				}
			}
		}
		// Pickups are rebuilt from every object tagged Collectable still in the scene, each adding
		// its tile index.
		GameObject[] collectables = GameObject.FindGameObjectsWithTag("Collectable");
		foreach(GameObject c in collectables)
		{
			pickups.Add(c.GetComponent<Collectables>().tile);
		}
		// The button and teleport lists are saved as currently held, not rebuilt from the grid.
		SaveLevel level = new SaveLevel{ Tiles = layout, Collectables = pickups, Faded = fadedTiles, Buttons = Buttons, Buttonsvalues = ButtonValues, Targets = ButtonTargets, Targetsvalues = ButtonTargetValues, Teleport = TeleportTargets, Teleportvalues = TeleportTargetValues};
		level.Save (Path.Combine(Application.streamingAssetsPath, LevelName + ".xml"));
		
	}


}
