using UnityEngine;

/// <summary>
/// The scene's sounds. The background music is the AudioSource's clip; each play method plays its
/// own clip once.
/// </summary>
public class music : MonoBehaviour {
	public static music Instance;

	public AudioClip rotate;
	public AudioClip win;
	public AudioClip lose;
	public AudioClip fromMenu;
	public AudioClip lvl;
	public AudioClip gameButtons;

	void Awake () {
		Instance = this;
	}

	public void playRotate () { GetComponent<AudioSource>().PlayOneShot(rotate); }
	public void playWin () { GetComponent<AudioSource>().PlayOneShot(win); }
	public void playLose () { GetComponent<AudioSource>().PlayOneShot(lose); }
	public void playFromMenu () { GetComponent<AudioSource>().PlayOneShot(fromMenu); }
	public void playLvl () { GetComponent<AudioSource>().PlayOneShot(lvl); }
	public void playGameButtons () { GetComponent<AudioSource>().PlayOneShot(gameButtons); }
}
