/*
 * Runs one grid tile each frame: its colour, its fading, and what happens when the player or clone
 * stands on it. Setup methods called while a level is built choose the tile kind, record it in
 * Tiletype and saveValue, and add indices to the Loader on the "Grid" object. In Update, a button
 * (type 2) calls Swap on every tile whose buttonIndex matches its buttonValue. A teleport (type 3)
 * sends the walker to another tile with the same teleportIndex, and the finish (type 4) ends the
 * level. Collapse counts hits down and then fades the tile. Tiles find each other by the "Tile"
 * tag and write each other's glow, start and transparent fields directly.
 */
using UnityEngine;

public class Tiles : MonoBehaviour 
{
	/// <summary>
	/// Tile kind: 0 infinite, 1 cracking, 2 button, 3 teleport, 4 finish, -1 single. The default of
	/// 100 matches none of the Update branches.
	/// </summary>
	public float Tiletype=100;
	public bool fading;
	public Material material1;
	public Material cracked1;
	public Material cracked2;
	public Material uncracked;
	public Material button;
	public Material infinite;
	public Material startmat;
	public Material finish;
	public Material teleport;
	public GameObject CollectablePrefab;
	public GameObject Particles;
	/// <summary>
	/// Breaks left. While above 1, Collapse takes one off; at 1 or below, including the default 0,
	/// it starts the final fade.
	/// </summary>
	public float hits;
	public bool InPath;
	/// <summary>
	/// Seconds of highlight left. Start sets it to -1 so the first Update restores the original
	/// colours.
	/// </summary>
	public float glow;
	public int teleportIndex;
	/// <summary>
	/// Button group this tile belongs to as a target. buttonValue is the group a button tile
	/// drives.
	/// </summary>
	public int buttonIndex;
	public int buttonValue;
	/// <summary>
	/// Numeric code of the setup method that ran: 1 Single, 2 TwoHits, 3 Infinite, 4 Starter, 5
	/// Finish, 7 CloneStarter, 8 Button, 9 Teleport.
	/// </summary>
	public int saveValue;
	/// <summary>
	/// Set once the final collapse begins, after which Swap ignores this tile.
	/// </summary>
	bool breaking;
	bool unfade=false;
	Color original;
	Color start;
	Color transparent;
	Color lerpedColor;
	public float alpha;
	GameObject player;
	GameObject clone;
	/// <summary>
	/// Latches so a button or teleport fires once per visit; cleared when neither walker is within
	/// range.
	/// </summary>
	bool swapped;
	bool ported;
	// Use this for initialization
	void Start () 
	{
		glow = -1f;
		InPath = false;
		breaking = false;

		player = GameObject.Find("Character");
		clone = GameObject.Find("Clone");
		// Keeps the starting colour in original so Update can restore it after a glow ends.
		start = GetComponentInChildren<SkinnedMeshRenderer> ().material.color;
		original = start;
		// Built from cracked1's colour at 30% alpha, but Update rebuilds it from original whenever
		// glow is at or below zero.
		transparent = new Color (cracked1.color.r, cracked1.color.g, cracked1.color.b,0.3f);
	}

	public void ButtonGlow()
	{
		//if the button has been already pressed then it will turn it back to green 
		//instantly rather then waiting for the glow timer to decrease
		if (glow > 0) 
		{
			GameObject[] tiles = GameObject.FindGameObjectsWithTag("Tile");
			
			foreach(GameObject tile in tiles) 
			{ 	
				if (tile != null)
				{
					if(tile.GetComponent<Tiles>().buttonIndex == buttonValue)
					{
						tile.GetComponentInChildren<SkinnedMeshRenderer> ().material.color = Color.green;
						tile.GetComponent<Tiles>().start = Color.green;
						tile.GetComponent<Tiles>().transparent = new Color (Color.green.r, Color.green.g, Color.green.b,0.3f);
						tile.GetComponent<Tiles>().glow = 1;
					}
				}
			}
		}			
		// On a first press, when glow is at or below zero, no other tile is recoloured; only this
		// timer restarts at 1 second.
		glow = 1;
	}

	public void TeleportGlow()
	{
		//same as buttons but for teleport should work if one is touched when other is travelling to it
		if (glow > 0) 
		{
			GameObject[] tiles = GameObject.FindGameObjectsWithTag("Tile");
			
			foreach(GameObject tile in tiles) 
			{ 	
				if (tile != null)
				{
					// Unlike the step loop in Update, this match does not skip this tile, so it
					// also turns green.
					if(tile.GetComponent<Tiles>().teleportIndex == teleportIndex)
					{
						tile.GetComponentInChildren<SkinnedMeshRenderer> ().material.color = Color.green;
						tile.GetComponent<Tiles>().start = Color.green;
						tile.GetComponent<Tiles>().transparent = new Color (Color.green.r, Color.green.g, Color.green.b,0.3f);
						tile.GetComponent<Tiles>().glow = 1;
					}
				}
			}
		}
		glow = 1;
	}

	void Update()
	{
		if (glow > 0) 
		{
			// Counts down in seconds. Once it reaches zero or below, every frame resets start and
			// transparent, which undoes any green set by the glow methods.
			glow -= Time.deltaTime;
		}
		else
		{
			//if a tile was infinite it can return to colour and be used to ontain it (infinite tile handles glowing in Character script not here)
			start = original;
			transparent = new Color(original.r, original.g, original.b, 0.3f);
		}
		if (fading) 
		{
			// Alpha rises about 1 per second, so after 0.5 s the colour is halfway to the 30%
			// alpha version. Lerp clamps any overshoot past 1.
			GetComponentInChildren<SkinnedMeshRenderer> ().material.color = Color.Lerp(start, transparent, alpha);
			if (alpha < 1f) 
			{
				alpha += Time.smoothDeltaTime;
			}
		} 
		if (!fading) 
		{
			//This is the what colour keeps the tiles different colours when being travelled on
			if (player.GetComponent<Character> ().route.Count > 1) 
			{
				// Tiles on a route of two or more entries show yellow.
				if (player.GetComponent<Character> ().route.Contains (this.gameObject)) 
				{
					GetComponentInChildren<SkinnedMeshRenderer> ().material.color = Color.yellow;
				} 
				else 
				{
					GetComponentInChildren<SkinnedMeshRenderer> ().material.color = start;
				}
			} 
			else 
			{
				GetComponentInChildren<SkinnedMeshRenderer> ().material.color = start;
			}
			// Sets the clone to a different colour if travelled in the route
			if (player.GetComponent<Character> ().CloneActive) 
			{
				if (clone.GetComponent<CloneCharacter> ().route.Count > 1) 
				{
					if (clone.GetComponent<CloneCharacter> ().route.Contains (this.gameObject)) 
					{
						GetComponentInChildren<SkinnedMeshRenderer> ().material.color = Color.yellow;
					}
					else 
					{
						GetComponentInChildren<SkinnedMeshRenderer> ().material.color = start;
					}
				}
				else 
				{
					GetComponentInChildren<SkinnedMeshRenderer> ().material.color = start;
				}
			}
		}

		//tiles appearing back in their correct route
		if (unfade && alpha < 1f) 
		{
			// The route colouring above has already run this frame; this lerp overwrites it until
			// alpha reaches 1, and then the route colouring shows.
			GetComponentInChildren<SkinnedMeshRenderer> ().material.color = Color.Lerp(transparent, start, alpha);
			if (alpha < 1f) 
			{
				alpha += Time.smoothDeltaTime;
			}
		}
	

		//Determines how close the palyer and clone are to the button via a vector2 calculation in update 
		//for the two if only statements that follow
		//Sets a bool so that the statement can only be called once due to it being'in update.
		if (Tiletype == 2) 
		{
			// Distance is measured on the XZ plane only, within a radius of 0.09.
			Vector2 position = new Vector2(transform.position.x,transform.position.z);
			Vector2 playerPos = new Vector2(player.transform.position.x,player.transform.position.z);
			// The origin value is never compared, because the clone test short-circuits when Clone
			// is false.
			Vector2 clonePos = new Vector2(0,0);
			if (player.GetComponent<Character>().Clone)
			{
				clonePos = new Vector2(clone.transform.position.x,clone.transform.position.z);
			}
			// The player is checked first, so if both walkers are in range only the player
			// triggers.
			if (Vector2.Distance(position, playerPos) < 0.09f) 
			{
				if (!swapped)
				{
					GameObject[] tiles = GameObject.FindGameObjectsWithTag("Tile");
					
					foreach(GameObject tile in tiles) 
					{ 	
						if(tile != null)
						{
							if(tile.GetComponent<Tiles>().buttonIndex == buttonValue)
							{
								// Stop runs once per matching tile, so a button with three targets
								// calls it three times.
								tile.GetComponent<Tiles>().Swap();
								swapped = true;
								player.GetComponent<Character>().Stop(this.gameObject);
							}
						}
					}
				}
			} 
			else if (player.GetComponent<Character>().Clone && Vector2.Distance(position, clonePos) < 0.09f) 
			{
				if (!swapped)
				{
					GameObject[] tiles = GameObject.FindGameObjectsWithTag("Tile");
					
					foreach(GameObject tile in tiles) 
					{ 	
						if(tile != null)
						{
							if(tile.GetComponent<Tiles>().buttonIndex == buttonValue)
							{
								tile.GetComponent<Tiles>().Swap();
								swapped = true;
								clone.GetComponent<CloneCharacter>().Stop(this.gameObject);
							}
						}
					}
				}
			} 
			else 
			{
				// Reached only when neither walker is within range, which re-arms the button.
				swapped = false; 
			}
		}

		//same as the button script but for teleports
		if (Tiletype == 3) 
		{
			Vector2 position = new Vector2(transform.position.x,transform.position.z);
			Vector2 playerPos = new Vector2(player.transform.position.x,player.transform.position.z);
			Vector2 clonePos = new Vector2(0,0);
			if (player.GetComponent<Character>().Clone)
			{
				clonePos = new Vector2(clone.transform.position.x,clone.transform.position.z);
			}
			if (Vector2.Distance(position, playerPos) < 0.09f) 
			{
				if (!ported)
				{
					GameObject[] tiles = GameObject.FindGameObjectsWithTag("Tile");
					
					foreach(GameObject tile in tiles) 
					{ 
						if(tile != null)
						{
							// Skips itself so the partner tile is the destination. With more than
							// two tiles on one index, Teleport runs for each of them.
							if(tile != this.gameObject)
							{
								if(tile.GetComponent<Tiles>().teleportIndex == teleportIndex)
								{
									player.GetComponent<Character>().Teleport(tile,this.gameObject);
									ported = true;
									player.GetComponent<Character>().Stop(this.gameObject);
									// Points the camera back at the walker that teleported.
									Camera.main.GetComponent<CameraToCharacter>().target = GameObject.Find("Character");
									Camera.main.GetComponent<CameraToCharacter>().timer = 0.1f;
								}
							}
						}
					}
				}
			} 
			else if (player.GetComponent<Character>().Clone && Vector2.Distance(position, clonePos) < 0.09f) 
			{
				if (!ported)
				{
					GameObject[] tiles = GameObject.FindGameObjectsWithTag("Tile");
					
					foreach(GameObject tile in tiles) 
					{ 	
						if(tile != null)
						{
							if(tile != this.gameObject)
							{
								if(tile.GetComponent<Tiles>().teleportIndex == teleportIndex)
								{
									clone.GetComponent<CloneCharacter>().Teleport(tile,this.gameObject);
									ported = true;
									clone.GetComponent<CloneCharacter>().Stop(this.gameObject);
									Camera.main.GetComponent<CameraToCharacter>().target = GameObject.Find("Clone");
									Camera.main.GetComponent<CameraToCharacter>().timer = 0.1f;
								}
							}
						}
					}
				}
			}
			else 
			{
				ported = false; 
			}
		}

		//Finish tile simply finishes the level if the player travels to it.
		if (Tiletype == 4) 
		{
			Vector2 position = new Vector2(transform.position.x, transform.position.z);
			Vector2 playerPos = new Vector2(player.transform.position.x, player.transform.position.z);
			// Uses a wider 0.25 radius, checks only the player and has no latch, so SwapToFinish
			// and Stop repeat every frame while the player is in range.
			if (Vector2.Distance(position, playerPos) < 0.25f) 
			{
				Camera.main.GetComponent<GameGUI>().SwapToFinish();
				player.GetComponent<Character>().Stop(this.gameObject);
			} 
		}
	}
	//Fades a tile in(1) and (out)2
	public void Swap()
	{
		// Each call toggles between fading out and fading back in, restarting alpha at 0.
		if (breaking)
		{
			return;
		}
		if (!fading) 
		{
			fading = true;
			unfade = false;
			alpha = 0;
		} 
		else 
		{
			fading = false;
			unfade = true;
			alpha = 0;
		}
	}

	public void Collapse()
	{
		// Infinite and finish tiles never change.
		if (Tiletype == 0 || Tiletype == 4)
		{
			return;
		}
		
		if (Tiletype == 1) 
		{
			// Random.Range with ints excludes the upper bound, so values are 1 to 99 and 49 of
			// them are even.
			if (Random.Range(1,100)%2 == 0)
			{
				GetComponentInChildren<SkinnedMeshRenderer> ().material = cracked1;
			} 
			else 
			{
				GetComponentInChildren<SkinnedMeshRenderer> ().material = cracked2;
			}
		}
		// Type 1 tiles keep going to the hit count after cracking; buttons and teleports stop
		// here.
		if (Tiletype == 2 || Tiletype == 3)
		{
			return;
		}
		// A TwoHits tile has hits 2: the first Collapse leaves 1 and plays Break, and the second
		// starts the fade and Destroy.
		if (hits > 1) 
		{
			hits -= 1;
			gameObject.GetComponent<TileAnimationEvents>().Break();
		}
		else 
		{
			fading = true;
			unfade = false;
			alpha = 0;
			breaking = true;
			gameObject.GetComponent<TileAnimationEvents>().Destroy();
		}
	}

	public void Destroyed()
	{
		// Removes the whole tile GameObject.
		Destroy(this.gameObject);
	}

	//All functions below are used by the strip script on how to setup initial tile state
	public void Single()
	{
		GetComponent<TileAnimationEvents>().Break();
		if (Random.Range(1,100)%2 == 0)
		{
			GetComponentInChildren<SkinnedMeshRenderer> ().material = cracked1;
		} 
		else 
		{
			GetComponentInChildren<SkinnedMeshRenderer> ().material = cracked2;
		}
		// With -1, Update matches no trigger, and Collapse runs straight to the hit count, where
		// hits 1 means the next collapse destroys the tile.
		Tiletype = -1;
		hits = 1;
		saveValue = 1;
	}

	public void Fade()
	{
		// Adds itself to StartFaded, then Swap moves it from not fading to fading.
		GameObject.Find("Grid").GetComponent<Loader>().StartFaded.Add(this.gameObject);
		Swap();
	}

	public void TwoHits()
	{
		Tiletype = 1;
		hits = 2;
		GetComponentInChildren<SkinnedMeshRenderer> ().material = uncracked;
		saveValue = 2;
	}

	public void Infinite()
	{
		Tiletype = 0;
		GetComponentInChildren<SkinnedMeshRenderer> ().material = infinite;
		saveValue = 3;
	}

	public void Starter()
	{
		// Changes only the tag and the material; Tiletype is left as it was.
		tag = "Start";
		GetComponentInChildren<SkinnedMeshRenderer> ().material = startmat;
		saveValue = 4;
	}

	public void Finish()
	{
		Tiletype = 4;
		GetComponentInChildren<SkinnedMeshRenderer> ().material = finish;
		saveValue = 5;
	}

	public void CloneStarter()
	{
		tag = "CloneStart";
		GetComponentInChildren<SkinnedMeshRenderer> ().material = startmat;
		saveValue = 7;
	}

	public void Collectable()
	{
		GameObject part = (GameObject)Instantiate(CollectablePrefab, new Vector3(transform.position.x,0.025f,transform.position.z), Quaternion.identity);
		// The tile's name must parse as an integer, or int.Parse throws a FormatException.
		part.GetComponent<Collectables>().tile = int.Parse(this.name);
	}

	public void Button(int buttonNumber)
	{
		buttonValue = buttonNumber;
		gameObject.layer = 11;
		Tiletype = 2;
		saveValue = 8;
		GetComponentInChildren<SkinnedMeshRenderer> ().material = button;
		// Each call adds the number, so repeated numbers appear more than once in ButtonValues.
		GameObject.Find("Grid").GetComponent<Loader>().ButtonValues.Add(buttonNumber);
	}

	public void ButtonTarget(int buttonNumber)
	{
		buttonIndex = buttonNumber;
		GameObject.Find("Grid").GetComponent<Loader>().ButtonTargetValues.Add(buttonNumber);
	}

	public void Teleport(int Number)
	{
		// Tiles sharing this number form a teleport group; Update pairs each one with every other
		// member.
		teleportIndex = Number;
		Tiletype = 3;
		GetComponentInChildren<SkinnedMeshRenderer> ().material = teleport;
		gameObject.layer = 12;
		saveValue = 9;
		GameObject.Find("Grid").GetComponent<Loader>().TeleportTargetValues.Add(Number);
	}
}
