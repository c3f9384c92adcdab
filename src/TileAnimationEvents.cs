using UnityEngine;

/// <summary>
/// Plays a tile's crack and collapse; when the collapse has played the tile is removed.
/// </summary>
public class TileAnimationEvents : MonoBehaviour {
	bool collapsing;

	// Update is called once per frame
	void Update () {
		if(collapsing && !GetComponent<Animation>().IsPlaying("Collapse"))
		{
			collapsing = false;
			GetComponent<Tiles>().Destroyed();
		}
	}
	public void Break()
	{
		GetComponent<Animation>().Play("Crack");
	}
	public void Destroy()
	{
		GetComponent<Animation>().Play("Collapse");
		collapsing = true;
	}
}
