/*
 * Runs a pickup each frame. While intact, it keeps its idle animation playing and checks whether
 * the character, or the clone when the character reports one, is within 0.5 units. On contact it
 * plays a sound, adds one to the GameGUI count and starts the break animation. Once that animation
 * stops, it destroys itself.
 */
using UnityEngine;

public class Collectables : MonoBehaviour {
	/// <summary>
	/// Grid tile index of this pickup; Loader.Save reads it into the level's collectable list.
	/// </summary>
	public int tile;
	private bool destroy;
	private GameObject player;
	// Use this for initialization
	void Start () {
		player = GameObject.Find("Character");
		destroy = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(destroy)
		{
			if(!GetComponent<Animation>().IsPlaying("Collectable_Break"))
			{
				Destroy(gameObject);
			}
		}
		else
		{
			if(!GetComponent<Animation>().IsPlaying("Collectable_Idle"))
			{
				GetComponent<Animation>().CrossFade("Collectable_Idle");
			}

			if(Vector3.Distance(transform.position, player.transform.position) < 0.5f)
			{
				GameObject.Find("Character").GetComponent<SoundEvents>().PlayCollectable();
				Camera.main.GetComponent<GameGUI>().collectables += 1;
				// Setting destroy moves later frames into the first branch, so each pickup is
				// counted once.
				destroy = true;
				GetComponent<Animation>().CrossFade("Collectable_Break");
			}
			else if(player.GetComponent<Character>().Clone == true)
			{
				GameObject clone;
				clone = GameObject.Find("Clone");
				if(Vector3.Distance(transform.position, clone.transform.position) < 0.5f)
				{
					GameObject.Find("Character").GetComponent<SoundEvents>().PlayCollectable();
					Camera.main.GetComponent<GameGUI>().collectables += 1;
					destroy = true;
					GetComponent<Animation>().CrossFade("Collectable_Break");
				}
			}
		}
	}
}
