using UnityEngine;

/// <summary>
/// A page of the book or a loading page: shows a menu's material, and turns away and hides.
/// </summary>
public class Page : MonoBehaviour {
	public float flipTime = 0.5f;
	float flipping;

	// Update is called once per frame
	void Update () {
		// Once turned the page is hidden; code that wants it back sets renderer.enabled again.
		if(flipping > 0)
		{
			flipping -= Time.deltaTime;
			if(flipping <= 0)
			{
				GetComponent<Renderer>().enabled = false;
			}
		}
	}
	public void ChangeMenu(Material mat)
	{
		GetComponent<Renderer>().enabled = true;
		ChangeMaterial(mat);
	}
	public void ChangeMaterial(Material mat)
	{
		GetComponent<Renderer>().material = mat;
	}
	public void Flip()
	{
		flipping = flipTime;
	}
}
