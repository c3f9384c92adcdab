using UnityEngine;

/// <summary>
/// Plays the game's sound effects while the "SFX" preference is 1, and the music while BGM is 1.
/// </summary>
public class SoundEvents : MonoBehaviour {
	public int BGM;
	public AudioClip open;
	public AudioClip start;
	public AudioClip win;
	public AudioClip lose;
	public AudioClip teleport;
	public AudioClip collectable;

	// Use this for initialization
	void Start () {
		BGM = PlayerPrefs.GetInt("BGM");
	}

	// Update is called once per frame
	void Update () {
		// The music source's own clip is the music; it follows BGM as the menu toggles it.
		AudioSource music = GetComponent<AudioSource>();
		if(BGM == 1 && !music.isPlaying)
		{
			music.Play();
		}
		else if(BGM != 1 && music.isPlaying)
		{
			music.Stop();
		}
	}
	public void PlayOpen() { Play(open); }
	public void PlayStart() { Play(start); }
	public void PlayWin() { Play(win); }
	public void PlayLose() { Play(lose); }
	public void PlayTeleport() { Play(teleport); }
	public void PlayCollectable() { Play(collectable); }
	void Play(AudioClip clip)
	{
		if(PlayerPrefs.GetInt("SFX") == 1)
		{
			GetComponent<AudioSource>().PlayOneShot(clip);
		}
	}
}
