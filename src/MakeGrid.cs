using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds a level's tiles from its layout, sets up their kinds and places the hero and the clone.
/// Tiles are named by their index in allTiles and laid one unit apart, row by row.
/// </summary>
public class MakeGrid : MonoBehaviour {
	public GameObject tilePrefab;
	public GameObject clone;
	public List<GameObject> allTiles = new List<GameObject>();

	/// <summary>
	/// layout[0] is the width and layout[1] the height, then one tile value per cell.
	/// </summary>
	public void GenerateGrid(List<int> layout)
	{
		Loader loader = GetComponent<Loader>();
		loader.sizeX = layout[0];
		loader.sizeY = layout[1];
		for(int i = 0; i < layout[0] * layout[1]; i++)
		{
			GameObject tile = (GameObject)Instantiate(tilePrefab, new Vector3(i % layout[0], 0, i / layout[0]), Quaternion.identity);
			tile.name = i.ToString();
			tile.tag = "Tile";
			allTiles.Add(tile);
			Tiles t = tile.GetComponent<Tiles>();
			// Buttons (8) and teleports (9) are set up by SetButtons and SetTeleportTargets.
			switch(layout[i + 2])
			{
			case 1: t.Single(); break;
			case 2: t.TwoHits(); break;
			case 3: t.Infinite(); break;
			case 4: t.Starter(); break;
			case 5: t.Finish(); break;
			case 7: t.CloneStarter(); break;
			}
		}
	}
	// The Tiles setup calls record each number on the Loader, whose own lists are passed in here,
	// so each list is emptied first and filled again by those calls.
	public void SetButtons(List<int> tiles, List<int> numbers)
	{
		List<int> values = new List<int>(numbers);
		numbers.Clear();
		for(int i = 0; i < tiles.Count; i++)
		{
			allTiles[tiles[i]].GetComponent<Tiles>().Button(values[i]);
		}
	}
	public void SetButtonTargets(List<int> tiles, List<int> numbers)
	{
		List<int> values = new List<int>(numbers);
		numbers.Clear();
		for(int i = 0; i < tiles.Count; i++)
		{
			allTiles[tiles[i]].GetComponent<Tiles>().ButtonTarget(values[i]);
		}
	}
	public void SetTeleportTargets(List<int> tiles, List<int> numbers)
	{
		List<int> values = new List<int>(numbers);
		numbers.Clear();
		for(int i = 0; i < tiles.Count; i++)
		{
			allTiles[tiles[i]].GetComponent<Tiles>().Teleport(values[i]);
		}
	}
	public void GenerateCollectables(List<int> tiles)
	{
		foreach(int i in tiles)
		{
			allTiles[i].GetComponent<Tiles>().Collectable();
		}
	}
	public void SetFadedTargets(List<int> tiles)
	{
		foreach(int i in tiles)
		{
			allTiles[i].GetComponent<Tiles>().Fade();
		}
	}
	/// <summary>
	/// Puts the hero on the "Start" tile and, on a level with a "CloneStart" tile, the clone on that
	/// one, plays their start animations, starts the level's tutorial and hands over control.
	/// </summary>
	public void SetPlayer()
	{
		GameObject hero = GameObject.Find("Character");
		GameObject cloneStart = GameObject.FindWithTag("CloneStart");
		Character character = hero.GetComponent<Character>();
		Place(hero, GameObject.FindWithTag("Start"));
		character.route.Clear();
		character.routePos = 0;
		character.stuck = false;
		character.CloneActive = false;
		character.Clone = cloneStart != null;
		clone.SetActive(character.Clone);
		if(character.Clone)
		{
			CloneCharacter c = clone.GetComponent<CloneCharacter>();
			Place(clone, cloneStart);
			c.route.Clear();
			c.routePos = 0;
			c.stuck = false;
			c.CloneActive = false;
			c.Clone = true;
			clone.GetComponent<CloneAnimation>().Starting();
		}
		hero.GetComponent<CharacterAnimation>().Starting();
		Camera.main.GetComponent<CameraToCharacter>().target = hero;
		Camera.main.transform.position = hero.transform.position;
		// Levels 1 to 3 open with the movement, camera and button tutorials.
		int level = PlayerPrefs.GetInt("leveltoload");
		Camera.main.GetComponent<Tutorials>().tutorialNumber = level <= 3 ? level : 0;
		Camera.main.GetComponent<Tutorials>().linepos = 1;
		Camera.main.GetComponent<GameGUI>().TurnOff();
	}
	void Place(GameObject figure, GameObject tile)
	{
		figure.transform.position = tile.transform.position;
		if(figure.GetComponent<Character>() != null)
		{
			figure.GetComponent<Character>().currentTile = tile;
			figure.GetComponent<Character>().target = tile;
			figure.GetComponent<Character>().lastPosition = tile.transform.position;
		}
		else
		{
			figure.GetComponent<CloneCharacter>().currentTile = tile;
			figure.GetComponent<CloneCharacter>().target = tile;
			figure.GetComponent<CloneCharacter>().lastPosition = tile.transform.position;
		}
	}
	public void DestroyAll()
	{
		foreach(GameObject tile in allTiles)
		{
			Destroy(tile);
		}
		allTiles.Clear();
		foreach(GameObject c in GameObject.FindGameObjectsWithTag("Collectable"))
		{
			Destroy(c);
		}
	}
	/// <summary>
	/// True when b exists and lies one step from a along x or z.
	/// </summary>
	public bool AdjoiningTile(GameObject a, GameObject b)
	{
		if(b == null)
		{
			return false;
		}
		Vector2 from = new Vector2(a.transform.position.x, a.transform.position.z);
		Vector2 to = new Vector2(b.transform.position.x, b.transform.position.z);
		return Mathf.Abs(Vector2.Distance(from, to) - 1f) < 0.01f;
	}
	/// <summary>
	/// True when the tile exists and no tile that isn't fading adjoins it.
	/// </summary>
	public bool NoAdjoiningTile(GameObject tile)
	{
		if(tile == null)
		{
			return false;
		}
		foreach(GameObject other in allTiles)
		{
			if(AdjoiningTile(tile, other) && !other.GetComponent<Tiles>().fading)
			{
				return false;
			}
		}
		return true;
	}
}
