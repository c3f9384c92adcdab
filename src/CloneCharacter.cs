/*
 * Moves the second figure with the same tile-route rules as Character, but reads touches only
 * while CloneActive is true. Otherwise Update just walks the clone along its remaining route. It
 * starts on the CloneStart tile, refuses the hero's current tile, and hands control back through a
 * layer-17 tap. Unlike the hero, it keeps walking during its start animation and while the camera
 * is panned. It is marked stuck at once when its route ends with no adjoining tile, without
 * playing a loss.
 */
using UnityEngine;
using System.Collections.Generic;

public class CloneCharacter : MonoBehaviour 
{
	public bool noTouch;

	public GameObject Grid;

	public GameObject currentTile;
	public GameObject oneWayPort;
	public GameObject Line;
	public List<GameObject> route = new List<GameObject>();
	
	public bool Clone;
	/// <summary>
	/// Set while this figure has control. CharacterSwap on either figure sets both figures' flags
	/// together.
	/// </summary>
	public bool CloneActive;
	
	bool began;
	bool zoom;
	bool skip;
	public bool stuck;
	public GameObject target;
	
	/// <summary>
	/// Index of the tile being walked to. Movement and Stop keep it at 1 so that route[0] is the
	/// tile being left.
	/// </summary>
	public int routePos;
	
	public bool inMenus;

	public bool StartAni;

	float resetTimer;

	public Vector3 lastPosition;

	public float stepCounter;
	// Use this for initialization
	void Start () 
	{
		stuck = false;
		routePos = 0;
		lastPosition = transform.position;
	} 
	// Update is called once per frame
	void Update () 
	{
		

		// Falls back to the CloneStart tile whenever either reference is null or destroyed.
		if (target == null || currentTile == null) {
			GameObject temp = GameObject.FindWithTag("CloneStart");
			currentTile = temp;
			target = temp;
		}

		if (inMenus) {
			return;
		}

		// During the start animation the clone only walks, and input is ignored.
		if (StartAni == true) {
			Movement();
			return;
		}
		// While the hero has control, the clone only walks its remaining route.
		if (Clone == true && CloneActive == false) {
			Movement();
			return;
		}

		if (began == false) {
			if(target != null)
				Movement();
			else {
				GameObject temp = GameObject.FindWithTag("CloneStart");
				currentTile = temp;
				target = temp;
			}
		}
		// The camera follows the clone only while route remains and no gesture is active.
		if (CloneActive == true) {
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
			float deltaMagDiff = prevTouchDeltaMag - touchDeltaMag;
			// Pinch zoom uses the same 0.075 scale and 1–10 clamp as the hero.
			Camera.main.orthographicSize +=deltaMagDiff * 0.075f;                 
			Camera.main.orthographicSize = Mathf.Max(Camera.main.orthographicSize, 1.0f);
			Camera.main.orthographicSize = Mathf.Min(Camera.main.orthographicSize, 10.0f);
			return;
		}
		if (Input.touchCount == 1) {
			began = true;
		}
		if (began == true) {
			resetTimer+=Time.deltaTime;
			if ( Input.GetTouch(0).tapCount > 1)
			{
				// The clone keeps walking while the camera is panned.
				Movement();
				if ( Input.GetTouch(0).phase != TouchPhase.Ended)
				{
					Vector2 touchDeltaPosition = Input.GetTouch(0).deltaPosition;
					float x = (2f * touchDeltaPosition.y + touchDeltaPosition.x) / 2f;
					// For a delta of (10, 20), x = 25 and z = 15, so the camera moves (-25, 0,
					// -15)/30 ≈ (-0.83, 0, -0.5).
					float z = (2f * touchDeltaPosition.y - touchDeltaPosition.x) / 2f;
					Vector3 temp = new Vector3(-x ,0,-z);
					Camera.main.transform.position += temp/30f;
				}
				else if (resetTimer < 0.5f)
				{
					// A multi-tap released within 0.5 s of the gesture's start recentres the
					// camera on the clone.
					Camera.main.transform.position = transform.position;
					resetTimer = 0;
					began = false;
				} else {
					began = false;
					resetTimer = 0;
				}
			} 
			else if ( Input.GetTouch(0).phase != TouchPhase.Ended){
				if (noTouch == true) {
					return;
				}
				Ray ray = Camera.main.ScreenPointToRay (Input.GetTouch(0).position);
				RaycastHit hit; 
				if (Physics.Raycast (ray, out hit, 1000, 1 << 10 | 1 << 11 | 1 << 12 | 1 << 13 | 1 << 14 | 1 << 17 | 1 << 18 | 1 << 19 | 1 << 20 | 1 << 21)) {
					// A hit on layer 17 hands control back to the hero.
					if (hit.collider.transform.gameObject.layer == 17) {
						CharacterSwap ();
						return;
					}
					
					if (Clone == true) {
						// Touching the hero's tile is ignored, and the resolved tile is checked
						// against it again further down.
						if (hit.collider.gameObject == GameObject.Find ("Character").GetComponent<Character> ().currentTile) {
							skip = true;
						} else {
							skip = false;
						}
					} else {
						skip = false;
					}
					if (skip == false) {
						GameObject temp = hit.collider.gameObject;
						if (hit.collider.gameObject.layer == 13) {
							temp = FindClosestTile(hit.point);
						}
						if (temp.gameObject != currentTile) {
							if (Clone == true) {
								if (temp.gameObject == GameObject.Find ("Character").GetComponent<Character> ().currentTile) {
									return;
								}
							}
							if (temp.gameObject.tag != "Player") {
								bool contained = false;
								if (temp.gameObject.GetComponent<Tiles>().fading == false) {
									foreach (GameObject e in route) {
										if (e == temp.gameObject) {
											contained = true;
											int loc = route.IndexOf (e);
											// Backtracking cuts the route after the touched tile.
											// For example, route [A,B,C] with routePos 1 and a
											// touch on B gives [A,B].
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
										// Only tiles adjoining currentTile, the route's last tile,
										// are appended.
										if (Grid.GetComponent<MakeGrid> ().AdjoiningTile (currentTile, temp.gameObject)) {
											currentTile = temp.gameObject;
											route.Add (temp.gameObject);
										}
									}
								}
								// Glow fires for any touched tile not already in the route,
								// whether or not it was added.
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
			}else {
				began = false;
				resetTimer = 0;
			}
		}
		
		
		
	}
	
	/// <summary>
	/// Nearest Tile-tagged object to point. It returns the clone's own object when none exists
	/// within 10000 units.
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
	/// Returns control to the hero. Both CloneActive flags are cleared, and the camera is pointed
	/// back at the hero for 0.1 s. Input is blocked on both figures until SwapDelay runs 0.2 s
	/// later.
	/// </summary>
	public void CharacterSwap()
	{
		CloneActive = false;
		GameObject.Find ("Character").GetComponent<Character> ().CloneActive = false;
		GameObject.Find ("Character").GetComponent<CharacterAnimation> ().Swap ();
		Camera.main.GetComponent<CameraToCharacter> ().target = GameObject.Find ("Character");
		Camera.main.GetComponent<CameraToCharacter> ().timer = 0.1f;
		inMenus = true;
		began = false;
		GameObject.Find ("Character").GetComponent<Character> ().inMenus = true;
		Invoke ("SwapDelay", 0.2f);
	}
	
	void SwapDelay()
	{
		inMenus = false;
		GameObject.Find ("Character").GetComponent<Character> ().inMenus = false;
	}

	void Movement()
	{
		if (currentTile == null || target == null) {
			return;
		}

		transform.position = Vector3.MoveTowards(transform.position, target.transform.position, 2f * Time.smoothDeltaTime);
		
		// When the route is used up, it resets to currentTile. stuck is set at once rather than
		// after a delayed re-check.
		if(routePos == route.Count)
		{
			route.Clear();
			route.Add(currentTile);
			routePos = 1;
			target = currentTile;
			if(GameObject.Find ("Grid").GetComponent<MakeGrid>().NoAdjoiningTile(target))
			{
				stuck = true;
			}else {
				stuck = false;
			}
		}
		
		
		
		if (routePos < route.Count) {
			target = route [routePos];
			Vector2 currentPos = new Vector2 (transform.position.x, transform.position.z);
			Vector2 locationPos = new Vector2 (route [routePos].transform.position.x, route [routePos].transform.position.z);
			// Arrival is judged on the ground plane within 0.1. The tile left behind then
			// collapses and becomes oneWayPort.
			if (Vector2.Distance (locationPos, currentPos) <0.1f) {
				if (route [0] == null) {
					// A destroyed first tile falls back to currentTile rather than a start tile.
					route [0] = currentTile;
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
				// Only the turn about the vertical axis is kept before easing the rotation.
				newRotation.x = 0;
				newRotation.z = 0;
				transform.rotation = Quaternion.Lerp(transform.rotation, newRotation, Time.deltaTime * 10f);
			}
			lastPosition = transform.position;
		}

	/// <summary>
	/// Same rules as the hero's Teleport, with the hero's tile blocked instead. The sound is played
	/// through the hero's SoundEvents.
	/// </summary>
	public void Teleport(GameObject destination, GameObject original)
	{
		if(destination != oneWayPort)
		{
			if(Clone == true)
			{
				if(destination != GameObject.Find("Character").GetComponent<Character>().currentTile)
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
	
	/// <summary>
	/// The next Movement call sees the route used up and walks the clone to Button.
	/// </summary>
	public void Stop(GameObject Button)
	{
		route.Clear();
		route.Add(Button);
		routePos = 1;
		currentTile = Button;
	}
	
}
