using UnityEngine;

/// <summary>
/// Snaps this object onto the target each frame while locked, or until the swap timer set by the
/// characters runs out.
/// </summary>
public class CameraToCharacter : MonoBehaviour {
	
	public GameObject target;
	public bool locked;
	public float timer;
	// Use this for initialization
	void Start () {
		locked = true;
	}
	
	// Update is called once per frame
	void Update () {
				if(locked || timer > 0)
				{
				this.transform.position = target.transform.position;
				timer -= Time.deltaTime;
				}
	}
}
