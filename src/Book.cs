/*
 * Opens the book when the scene starts, unless the stored "Menu" preference is -1. Opening records
 * a target position, starts the animation on the object named "book", and sets open.
 */
using UnityEngine;

public class Book : MonoBehaviour {
	public Vector3 FinalPos;
	public bool open;
	// Use this for initialization
	void Start () {
		open = false;
		if(PlayerPrefs.GetInt("Menu") != -1)
		{
			OpenBook();
		}
	}
	// Update is called once per frame
	void Update () {
		
	}
	public void OpenBook()
	{
		float thickness = GetComponent<Collider>().bounds.max.x;
		// The shift along x is a sixteenth of the collider's world-space max x. For example, a max
		// x of 8 gives +0.5.
		Vector3 newpos = new Vector3(transform.position.x + thickness/16, transform.position.y, transform.position.z) ;
		FinalPos = newpos;
		GameObject.Find("book").GetComponent<BookAnimations>().Open();

			open = true;
		
	}
}
