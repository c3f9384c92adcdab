/*
 * Moves the main figure over a tile grid. Touch input builds a route of adjoining tiles, and
 * Movement walks the figure along that route, collapsing each tile it leaves. The figure is marked
 * stuck, and may lose, when no adjoining tile remains. A two-finger pinch zooms the orthographic
 * camera, a multi-tap drag pans it, and a quick multi-tap release recentres it. When a clone
 * exists, the two figures pass control through the CloneActive and inMenus flags set on both
 * objects. Restart, next and back all tear the grid down with MakeGrid.DestroyAll and reload
 * through Loader after a short Invoke delay, with the level index kept in PlayerPrefs under
 * leveltoload.
 */
using System.Collections.Generic;
using UnityEngine;

public class Character : MonoBehaviour {

	public bool noTouch;

	public GameObject Grid;
	/// <summary>
	/// The last tile of the planned route, not the tile the figure is standing on. New tiles must
	/// adjoin it, and Movement targets it once the route runs out.
	/// </summary>
	public GameObject currentTile;
	public GameObject Line;
	/// <summary>
	/// The tile most recently left or teleported from. Teleport ignores a destination equal to it.
	/// </summary>
	public GameObject oneWayPort; 
	
	/// <summary>
	/// route[0] is the tile being left and route[routePos] is the tile being walked to. Movement
	/// removes index 0 on arrival, so routePos stays at 1 while the figure walks.
	/// </summary>
	public List<GameObject> route = new List<GameObject>();

	public bool Clone;
	public bool CloneActive;
	
	/// <summary>
	/// True while a single-touch gesture is in progress. While it is set, Update does not call
	/// Movement for the hero.
	/// </summary>
	public bool began;
	bool zoom;
	public bool stuck;
	public GameObject target;
	
	public int routePos;
	
	public bool inMenus;

	public bool StartAni;

	public GameObject page2;

	float resetTimer;

	public Vector3 lastPosition;

	bool skip;

	/// <summary>
	/// Goes up by one each time a route tile is reached.
	/// </summary>
	public float stepCounter;

	float touches;
	// Use this for initialization
	void Start () {
	
		stuck = false;
		inMenus = false;
		routePos = 0;
		lastPosition = transform.position;
		Camera.main.GetComponent<Tutorials> ().tutorialNumber = 0;
		// Blocks input and movement from the first frame. RestartLevel, invoked 0.6 s later, keeps
		// the flag set.
		GameObject.Find ("Character").GetComponent<Character> ().inMenus = true;
		if (GameObject.Find("Character").GetComponent<Character>().Clone == true) {
			GameObject.Find ("Clone").GetComponent<CloneCharacter> ().inMenus = false;
		}
		GameObject.Find ("Border").layer = 15;
		page2.GetComponent<Renderer>().enabled = true;
		// Start ends by rebuilding the level.
		Invoke ("RestartLevel", 0.6f);
	} 
	// Update is called once per frame
	void Update () {

		// Falls back to the Start-tagged tile whenever either reference is null or has been
		// destroyed.
		if (target == null || currentTile == null) {
			GameObject temp = GameObject.FindWithTag("Start");
			currentTile = temp;
			target = temp;
		}

		// While inMenus is set, nothing below runs: no movement, no camera lock and no touch
		// handling.
		if (inMenus) {
			return;
		}

		// With a clone present, the hero standing on a fading tile counts as a loss for both
		// figures, played once.
		if (Clone == true) {
			if (currentTile.GetComponent<Tiles>().fading && !this.gameObject.GetComponent<CharacterAnimation>().lost) {
				GameObject.Find("Clone").GetComponent<CloneAnimation>().Lose();
				this.gameObject.GetComponent<CharacterAnimation>().Lose();
				this.gameObject.GetComponent<SoundEvents>().PlayLose();
				stuck = true;
			}
			// While the clone has control, the hero only keeps walking its remaining route. Touch
			// input is left to the clone.
			if (CloneActive == true) {
				Movement();
				return;
			}
		}
	
		if (began == false) {
	
				if(target != null)
				Movement();
				else {
					GameObject temp = GameObject.FindWithTag("Start");
					currentTile = temp;
					target = temp;
					route.Add(currentTile);
				}

		}
		// The camera follows the hero only while route remains and no gesture is active. Otherwise
		// it is unlocked so it can be panned.
		if (CloneActive == false) {
			if (routePos < route.Count) {
				if (began == true) {
					Camera.main.GetComponent<CameraToCharacter> ().locked = false;
				} else {
					Camera.main.GetComponent<CameraToCharacter> ().locked = true;
				}
			} else {
				Camera.main.GetComponent<CameraToCharacter> ().locked = false;
			}
		}

		if (Input.touchCount == 	2) {
			zoom = true;
		} else {
			zoom =false;
		}
		if (zoom == true) {
			Touch touchZero = Input.GetTouch(0); 
			Touch touchOne = Input.GetTouch(1);
			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
			float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
			// Pinch distance change is scaled by 0.075 and added to the orthographic size, then
			// clamped to 1–10. For example, fingers spreading from 200 px to 240 px give -40 ×
			// 0.075 = -3, which zooms in.
			float deltaMagDiff = prevTouchDeltaMag - touchDeltaMag;
			Camera.main.orthographicSize +=deltaMagDiff * 0.075f;                 
			Camera.main.orthographicSize = Mathf.Max(Camera.main.orthographicSize, 1.0f);
			Camera.main.orthographicSize = Mathf.Min(Camera.main.orthographicSize, 10.0f);
			// A pinch uses up the frame, so no tap or route input is read.
			return;
		}
		if (Input.touchCount == 1) {
			began = true;
		}
		if (began == true) {
			resetTimer+=Time.deltaTime;
			// A multi-tap pans the camera instead of building a route.
			if ( Input.GetTouch(0).tapCount > 1)
			{
				if ( Input.GetTouch(0).phase != TouchPhase.Ended)
				{
					Vector2 touchDeltaPosition = Input.GetTouch(0).deltaPosition;
					float x = (2f * touchDeltaPosition.y + touchDeltaPosition.x) / 2f;
					// The drag is turned into ground-plane motion. For a delta of (10, 20), x =
					// (40+10)/2 = 25 and z = (40-10)/2 = 15, so the camera moves (-25, 0, -15)/25
					// = (-1, 0, -0.6), against the finger.
					float z = (2f * touchDeltaPosition.y - touchDeltaPosition.x) / 2f;
					Vector3 temp = new Vector3(-x ,0,-z);
					Camera.main.transform.position += temp/25f;
				}
				else if (resetTimer < 0.5f)
				{
					// A multi-tap released within 0.5 s of the gesture's start recentres the
					// camera on the figure. A longer one just ends the gesture.
					Camera.main.transform.position = transform.position;
					resetTimer = 0;
					began = false;
				} else {
					began = false;
					resetTimer = 0;
				}
			} 
			else if (StartAni == true) {
				// While the start animation plays, touches are dropped and the gesture is ended.
				began = false;
				resetTimer = 0;
				return;
			} else {
				if ( Input.GetTouch(0).phase != TouchPhase.Ended)
				{
					if (noTouch == true) {
						return;
					}
					// This runs on every frame of a held touch, so dragging across tiles extends
					// the route one tile at a time.
					Ray ray = Camera.main.ScreenPointToRay (Input.GetTouch(0).position);
					RaycastHit hit; 
					if (Physics.Raycast (ray, out hit, 1000, 1 << 10 | 1 << 11 | 1 << 12 | 1 << 13 | 1 << 22)) {
						// A hit on layer 22 hands control to the clone.
						if (hit.collider.transform.gameObject.layer == 22) {
							CharacterSwap ();
							return;
						}
				
						// Touching the clone's tile directly is ignored.
						if (Clone == true) {
							if (hit.collider.gameObject == GameObject.Find ("Clone").GetComponent<CloneCharacter> ().currentTile) {
								skip = true;
							} else {
								skip = false;
							}
						} else {
							skip = false;
						}
						if (skip == false) {
							GameObject temp = hit.collider.gameObject;
							// Layer 13 hits are mapped to the nearest Tile-tagged object.
							if (hit.collider.gameObject.layer == 13) {
								temp = FindClosestTile(hit.point);
							}
							if (temp.gameObject != currentTile) {
								if (Clone == true) {
									// The nearest-tile lookup can land on the clone's tile, so the
									// clone's tile is checked again here.
									if (temp.gameObject == GameObject.Find ("Clone").GetComponent<CloneCharacter> ().currentTile) {
										return;
									}
								}
								if (temp.gameObject.tag != "Player") {
									bool contained = false;
									// Fading tiles can be neither added nor backtracked to.
									if (temp.gameObject.GetComponent<Tiles>().fading == false) {
										foreach (GameObject e in route) {
											if (e == temp.gameObject) {
												contained = true;
												int loc = route.IndexOf (e);
												// Touching a tile already in the route cuts the
												// route back to it, unless that tile lies before the
												// one being left. For example, with route [A,B,C,D]
												// and routePos 1, touching C (index 2) leaves
												// [A,B,C] with C as currentTile.
												if (loc >= routePos - 1) {
													List<GameObject> newRoute = new List<GameObject> ();
													for (int x = 0; x < loc + 1; x++) {
														newRoute.Add (route [x]);
													}
													route = newRoute;
													currentTile = e;
												}
											}
										}
										if (contained == false) {
											// New tiles are appended only if they adjoin
											// currentTile, so the route stays a chain of
											// neighbours.
											if (Grid.GetComponent<MakeGrid> ().AdjoiningTile (currentTile, temp.gameObject)) {
												currentTile = temp.gameObject;
												route.Add (temp.gameObject);
											}
										}
									}
									// Button and teleport tiles glow whenever they are not already
									// in the route, even if adjacency rejected them.
									if (temp.gameObject.layer == 11 && contained == false) {
										temp.gameObject.GetComponent<Tiles>().ButtonGlow();
									}
									if (temp.gameObject.layer == 12  && contained == false) {
										temp.gameObject.GetComponent<Tiles>().TeleportGlow();
									}
								}
							}
						}
					}
				} else {
					began = false;
					resetTimer = 0;
				}
			}
		}
	}
	
	/// <summary>
	/// Scans every Tile-tagged object for the one nearest to point. It returns this figure's own
	/// object if none exists within 10000 units.
	/// </summary>
	GameObject FindClosestTile(Vector3 point)
	{
		float sDistance = 10000;
		GameObject temp = this.gameObject;
		GameObject[] tiles = GameObject.FindGameObjectsWithTag("Tile");
		foreach(GameObject element in tiles)
		{
			float distance = Vector3.Distance(point, element.transform.position);
			if(distance < 0)
				distance *= -1;
			if(distance < sDistance)
			{
				temp = element;
				sDistance = distance;
			}
		}
		return temp;
	}
	
	/// <summary>
	/// Hands control to the clone. Both CloneActive flags are set, and the camera retargets the
	/// clone and follows it for 0.1 s even while unlocked. Both figures' input stays blocked until
	/// SwapDelay clears inMenus 0.2 s later.
	/// </summary>
	public void CharacterSwap()
	{
		CloneActive = true;
		GameObject.Find ("Clone").GetComponent<CloneCharacter> ().CloneActive = true;
		GameObject.Find ("Clone").GetComponent<CloneAnimation> ().Swap ();
		Camera.main.GetComponent<CameraToCharacter> ().target = GameObject.Find ("Clone");
		Camera.main.GetComponent<CameraToCharacter> ().timer = 0.1f;
		inMenus = true;
		began = false;
		GameObject.Find ("Clone").GetComponent<CloneCharacter> ().inMenus = true;
		Invoke ("SwapDelay", 0.2f);
	}

	void SwapDelay()
	{
		inMenus = false;
		GameObject.Find ("Clone").GetComponent<CloneCharacter> ().inMenus = false;
	}
	
	/// <summary>
	/// Places the figure 0.5 above destination and drops its route. It is skipped when destination
	/// is oneWayPort, or, with a clone, when destination is the clone's current tile. Storing
	/// original in oneWayPort refuses an immediate teleport back to it.
	/// </summary>
	public void Teleport(GameObject destination, GameObject original)
	{
		if(destination != oneWayPort)
		{
			if(Clone == true)
			{
				if(destination != GameObject.Find("Clone").GetComponent<CloneCharacter>().currentTile)
				{
					transform.position = new Vector3(destination.transform.position.x, destination.transform.position.y + 0.5f, destination.transform.position.z);
					route.Clear();
					GameObject.Find ("Character").GetComponent<SoundEvents> ().PlayTeleport ();
					target = destination;
					oneWayPort = original;
					currentTile = destination;
				}
			}
			else
			{
				transform.position = new Vector3(destination.transform.position.x, destination.transform.position.y + 0.5f, destination.transform.position.z);
				route.Clear();
				GameObject.Find ("Character").GetComponent<SoundEvents> ().PlayTeleport ();
				target = destination;
				oneWayPort = original;
				currentTile = destination;
			}
		}
		
	} 
	
	void Movement()
	{
		if (currentTile == null || target == null) {
			return;
		}

			// Moves toward target at 2 units per second.
			transform.position = Vector3.MoveTowards(transform.position, target.transform.position, 2f * Time.smoothDeltaTime);

			// When the route is used up, it is reset to just currentTile with routePos 1. If
			// nothing adjoins that tile, WaitForTriggers re-checks one second later before marking
			// the figure stuck.
			if(routePos == route.Count)
			{
				route.Clear();
				route.Add(currentTile);
				routePos = 1;
				target = currentTile;
			if(GameObject.Find ("Grid").GetComponent<MakeGrid>().NoAdjoiningTile(target))
				{
					Invoke("WaitForTriggers", 1);
				}else {
					stuck = false;
				}
			}
		


				if (routePos < route.Count) {
					target = route [routePos];

						Vector2 currentPos = new Vector2 (transform.position.x, transform.position.z);
						Vector2 locationPos = new Vector2 (route [routePos].transform.position.x, route [routePos].transform.position.z);
						// Arrival is judged on x and z only, within 0.1. The tile left behind then
						// collapses and becomes oneWayPort, and removing it shifts the next tile
						// into index routePos.
						if (Vector2.Distance (locationPos, currentPos) <0.1f) {
								if (route [0] == null) {
										// If the first tile was destroyed, it falls back to the
										// Start tile.
										route [0] = GameObject.FindWithTag ("Start");
								}
								route [0].GetComponent<Tiles> ().Collapse ();
								oneWayPort = route [0];
								route.RemoveAt (0);
								stepCounter++;
								} else {

								}
				} 


	
		Vector3 movementVector =  transform.position - lastPosition;
		if (movementVector != Vector3.zero)
		{
			Quaternion newRotation = Quaternion.LookRotation (movementVector, Vector3.up);
			// Zeroing x and z leaves only the turn about the vertical axis. The lerp at 10 ×
			// deltaTime then eases the figure toward that heading.
			newRotation.x = 0;
			newRotation.z = 0;
			transform.rotation = Quaternion.Lerp(transform.rotation, newRotation, Time.deltaTime * 10f);
		}
		lastPosition = transform.position;
	}
	
	void WaitForTriggers()
	{
		if(GameObject.Find ("Grid").GetComponent<MakeGrid>().NoAdjoiningTile(target))
			{
			if (Clone == true)
			{
				// Tile type 4 never counts as stuck. With a clone, the loss plays once both
				// figures are stuck, whichever is stuck first.
				if(currentTile.GetComponent<Tiles>().Tiletype != 4 && !this.gameObject.GetComponent<CharacterAnimation>().lost)
				{
					if(GameObject.Find("Clone").GetComponent<CloneCharacter>().stuck == true)
					{
						GameObject.Find("Clone").GetComponent<CloneAnimation>().Lose();
						this.gameObject.GetComponent<CharacterAnimation>().Lose();
						this.gameObject.GetComponent<SoundEvents>().PlayLose();
						
					}
				
					stuck = true;
				}
			}
			else{
				// Without a clone, stuck guards the loss so the sound and animation play once.
				if(currentTile.GetComponent<Tiles>().Tiletype != 4 && !stuck)
				{	
				stuck = true;	
				this.gameObject.GetComponent<SoundEvents>().PlayLose();
				this.gameObject.GetComponent<CharacterAnimation>().Lose();
				}
			}
		}
	}
	
	/// <summary>
	/// Leaves route as [Button] with routePos 1. The next Movement call therefore resets the route
	/// to Button and walks there.
	/// </summary>
	public void Stop(GameObject Button)
	{
		route.Clear();
		route.Add(Button);
		routePos = 1;
		currentTile = Button;
	}
	
	/// <summary>
	/// Stops both figures in place, marks them stuck and holds the hero before the grid is
	/// destroyed. The level reloads 0.2 s later, after the destruction has run.
	/// </summary>
	public void RestartLevel()
	{
		stuck = true;
		inMenus = true;
		Stop (currentTile);
		// Clearing lost lets CharacterAnimation resume idle and run and lets Lose play again.
		this.GetComponent<CharacterAnimation> ().lost = false;
		if (Clone == true) {
			GameObject.Find ("Clone").GetComponent<CloneCharacter> ().Stop (GameObject.Find ("Clone").GetComponent<CloneCharacter> ().currentTile);
			GameObject.Find ("Clone").GetComponent<CloneCharacter> ().stuck = true;
			GameObject.Find ("Clone").GetComponent<CloneAnimation> ().lost = false;
		}
		GameObject.Find ("Grid").GetComponent<MakeGrid> ().DestroyAll ();
		Invoke ("WaitforDestroy", 0.2f);
	}

	void WaitforDestroy()
	{
		// Runs from Invoke so the reload happens after DestroyAll, on a later frame.
		GameObject.Find ("Grid").GetComponent<Loader> ().Load ();
	}

	/// <summary>
	/// Tears down like RestartLevel but clears stuck. Emptying the route with routePos 0 makes
	/// Movement rebuild it from the new Start tile.
	/// </summary>
	public void NextLevel()
	{
		stuck = false;
		this.GetComponent<CharacterAnimation> ().lost = false;
		if (Clone == true) {
			GameObject.Find ("Clone").GetComponent<CloneCharacter> ().stuck = false;
			GameObject.Find ("Clone").GetComponent<CloneAnimation> ().lost = false;
		}
		GameObject.Find ("Grid").GetComponent<MakeGrid> ().DestroyAll ();
		route.Clear();
		routePos = 0;

		// The incremented index is stored before WaitforDestroy calls Loader.Load 0.1 s later.
		PlayerPrefs.SetInt ("leveltoload", PlayerPrefs.GetInt("leveltoload") + 1);


		Invoke ("WaitforDestroy", 0.1f);
	
	}
	
	public void BackLevel()
	{
		stuck = false;
		this.GetComponent<CharacterAnimation> ().lost = false;
		if (Clone == true) {
			GameObject.Find ("Clone").GetComponent<CloneCharacter> ().stuck = false;
			GameObject.Find ("Clone").GetComponent<CloneAnimation> ().lost = false;
		}
		GameObject.Find ("Grid").GetComponent<MakeGrid> ().DestroyAll ();
		route.Clear();
		routePos = 0;
		// Mirror of NextLevel that steps leveltoload down by one.
		PlayerPrefs.SetInt ("leveltoload", PlayerPrefs.GetInt("leveltoload") - 1); 
		Invoke ("WaitforDestroy", 0.1f);
		
	}
}
