/*
 * Shows step-by-step tutorial hints over the game. A nonzero tutorialNumber selects a sequence,
 * and each mouse-button release advances linepos. While a tutorial is active, OnGUI keeps the
 * character, and the clone when present, in menus. Past its last line, each sequence resets
 * linepos to 1 and tutorialNumber to 0 and releases the characters. GameGUI sets tutorialNumber to
 * 0 when leaving a level.
 */
using UnityEngine;

public class Tutorials : MonoBehaviour {
	/// <summary>
	/// 0 shows nothing. Values 1 to 5 select a sequence. Any other positive value sets inMenus but
	/// draws nothing.
	/// </summary>
	public int tutorialNumber;
	public string currenttxt;
	public int linepos;
	public GUISkin skin;
	public Texture tex1;
	// Use this for initialization
	void Start () {
		linepos = 1;
	}
	
	// Update is called once per frame
	void Update () {
		// Releases are counted in Update, once per frame, and OnGUI reads the result.
		if(tutorialNumber > 0 && Input.GetMouseButtonUp(0))
		{
			linepos++;
		}
	}

	void OnGUI()
	{

		if(tutorialNumber > 0)
		{
			
			if(Input.touchCount > 0)
			{
				if(Input.GetTouch(0).phase == TouchPhase.Began)
				{
					
				}
			}
			// This is reapplied on every OnGUI call while a tutorial runs, so the characters stay
			// in menus until the sequence ends.
			GameObject.Find("Character").GetComponent<Character>().inMenus = true;
			if(GameObject.Find("Character").GetComponent<Character>().Clone == true)
			{
				GameObject.Find("Clone").GetComponent<CloneCharacter>().inMenus = true;
			}
		}
		if(tutorialNumber == 0)
		{
			return;
		}
		// Sequences 1 and 2 return early, while 3 to 5 reach the end of the method. The effect is
		// the same.
		if(tutorialNumber == 1)
		{
			MovementTutorial();
			return;
		}
		else if(tutorialNumber == 2)
		{
			CameraTutorial();
			return;
			
		}
		else if(tutorialNumber == 3)
		{
			ButtonTutorial();
		}
		else if(tutorialNumber == 4)
		{
			TeleportTutorial();
		}
		else if(tutorialNumber == 5)
		{
			CloneTutorial();
		}
		
	}
	void MovementTutorial()

	{
		GUI.skin = skin;
		// For example, linepos 3 shows the pinch hint, and a fourth release brings linepos to 5,
		// which ends the sequence.
		if(linepos == 1)
		{
			currenttxt = "Drag along the tiles to make a path";
			
		}
		else if(linepos == 2)
		{
			currenttxt = "Double tap then drag to look around";
		}
		else if(linepos == 3)
		{
			currenttxt = "Zoom in/out by pinching the screen";
		}
		else if(linepos == 4)
		{
			currenttxt = "Quickly double tap to reset the camera";
		}
		else if(linepos == 5)
		{
			// DrawHint still runs on this call, showing the last text once more before
			// tutorialNumber 0 stops drawing.
			linepos = 1;
			tutorialNumber = 0;
			GameObject.Find("Character").GetComponent<Character>().inMenus = false;
			if(GameObject.Find("Character").GetComponent<Character>().Clone == true)
			{
				GameObject.Find("Clone").GetComponent<CloneCharacter>().inMenus = false;
			}
			
		}
		DrawHint();
	}
	void DrawHint()
	{
		GUI.skin = skin;
		// The label box spans 20% to 75% of the width and 58% to 88% of the height, drawn over a
		// full-screen tex1.
		Rect pos = new Rect(Screen.width * 0.2f, Screen.height * 0.58f, Screen.width * 0.55f, Screen.height * 0.3f);
		Rect fullscreen = new Rect(0,0,Screen.width, Screen.height);
		GUI.DrawTexture(fullscreen, tex1);
		GUI.Label(pos, currenttxt);
		
		
	}
	void CameraTutorial()
	{
		if(linepos == 1)
		{
			currenttxt = "Hey, I can’t see the exit!";
			
		}
		else if(linepos == 2)
		{
			currenttxt = "Try double tapping and dragging to look around";
		}
		else if(linepos == 3)
		{
			linepos = 1;
			tutorialNumber = 0;
			GameObject.Find("Character").GetComponent<Character>().inMenus = false;
			if(GameObject.Find("Character").GetComponent<Character>().Clone == true)
			{
				GameObject.Find("Clone").GetComponent<CloneCharacter>().inMenus = false;
			}
		}
		DrawHint();
	}
	void ButtonTutorial()
	{
		if(linepos == 1)
		{
			currenttxt = "uhhh...where do I go?";
			
		}
		else if(linepos == 2)
		{
			currenttxt = "Look around, maybe theres a switch";
		}
		else if(linepos == 3)
		{
			currenttxt = "right...maybe over there";
		}
		else if(linepos == 4)
		{
			linepos = 1;
			tutorialNumber = 0;
			GameObject.Find("Character").GetComponent<Character>().inMenus = false;
			if(GameObject.Find("Character").GetComponent<Character>().Clone == true)
			{
				GameObject.Find("Clone").GetComponent<CloneCharacter>().inMenus = false;
			}
		}
		DrawHint();
	}
	void TeleportTutorial()
	{
		// This sequence and the clone one set no text and call no DrawHint. They only wait for
		// three releases (linepos 1 to 4) before ending.
		if(linepos == 1)
		{

			
		}
		else if(linepos == 2)
		{

		}
		else if(linepos == 3)
		{

		}
		else if(linepos == 4)
		{
			linepos = 1;
			tutorialNumber = 0;
			GameObject.Find("Character").GetComponent<Character>().inMenus = false;
			if(GameObject.Find("Character").GetComponent<Character>().Clone == true)
			{
				GameObject.Find("Clone").GetComponent<CloneCharacter>().inMenus = false;
			}
		}
	}
	void CloneTutorial()
	{
		if(linepos == 1)
		{

		}
		else if(linepos == 2)
		{

		}
		else if(linepos == 3)
		{

		}
		else if(linepos == 4)
		{
			linepos = 1;
			tutorialNumber = 0;
			GameObject.Find("Character").GetComponent<Character>().inMenus = false;
			if(GameObject.Find("Character").GetComponent<Character>().Clone == true)
			{
				GameObject.Find("Clone").GetComponent<CloneCharacter>().inMenus = false;
			}
		}
	}

}
