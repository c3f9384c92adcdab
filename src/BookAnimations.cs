using UnityEngine;

/// <summary>
/// Plays the book's opening and page flip animations.
/// </summary>
public class BookAnimations : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// While the page flip plays, every animation state runs at half speed, and at full speed after.
		if(GetComponent<Animation>().IsPlaying("Page Flip"))
		{
			foreach(AnimationState state in GetComponent<Animation>())
			{
				state.speed = 0.5f;
			}
		}
		else
		{
			foreach(AnimationState state in GetComponent<Animation>())
			{
				state.speed = 1f;
			}
		}
	}
	public void Open()
	{

			GetComponent<Animation>().CrossFade("Opening");

		
	}
	void MoveBook()
	{
		GetComponent<Book>().open = true;
	}
	public void Flip()
	{
		GetComponent<Animation>().CrossFade("Page Flip");
	}

}
