/*
 * Picks the clone's animation each frame. While a start, lose or win clip plays, clips are slowed
 * to 0.75 speed and idle/run selection is paused. After that, any position change since the last
 * frame plays Run and none plays Idle. When the one-shot finishes, CloneCharacter.StartAni is
 * cleared.
 */
using UnityEngine;

public class CloneAnimation : MonoBehaviour {

	Vector3 lastPos;
	bool Playing;
	public bool lost;
	// Use this for initialization
	void Start () {
		lost = false;
		lastPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if (Playing == true) {
			if (GetComponent<Animation>().IsPlaying("Start_new") || GetComponent<Animation>().IsPlaying("Lose") || GetComponent<Animation>().IsPlaying("Win"))
			{ 
									foreach (AnimationState state in GetComponent<Animation> ()) {
											state.speed = 0.75f; 
									}
									return;
							}
				lastPos = transform.position;
				Playing = false;
			GetComponent<CloneCharacter>().StartAni = false;
		}
		
		
		// A loss freezes idle and run selection.
		if (lost) {
			return;
		}
		if (lastPos == transform.position) {
			if (!GetComponent<Animation>().IsPlaying("Idle"))
			{
				
				GetComponent<Animation>().CrossFade("Idle");
			}
		} 
		else {
			
			if (!GetComponent<Animation>().IsPlaying("Run")) {
				GetComponent<Animation>().CrossFade ("Run");
			}
		}
		
		lastPos = transform.position;
	}
	
	public void Lose()
	{
		// Repeated calls do nothing until Character clears lost.
		if (lost) {
			return;
		}
		Playing = true;
		GetComponent<Animation> ().CrossFade ("Lose");
		lost = true;
	}

	public void Win()
	{
		Playing = true;
	}
	
	public void Starting()
	{
		Playing = true;
		GetComponent<Animation> ().Stop ();
		GetComponent<Animation> ().Play ("Start_new");
		GetComponent<CloneCharacter> ().StartAni = true;
	}
	
	public void Swap()
	{
		Playing = true;
		GetComponent<Animation> ().CrossFade ("Swap");
	}
}
