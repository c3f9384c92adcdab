using UnityEngine;

public class Background : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// With the texture anchored at screen centre, an inset offset by half the screen covers it
		// fully, e.g. 1280x720 gives (-640, -360, 1280, 720).
		GetComponent<GUITexture>().pixelInset = new Rect(0 - Screen.width/2, 0 - Screen.height/2, Screen.width, Screen.height); 
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
