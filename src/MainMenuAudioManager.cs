/*
 * Holds the menu's audio sources. Awake takes MainmenuBGM from the object named "BGM", Start
 * applies the saved SFX volume (default 1), and SetSFXSound gives Sfx and rewardSound the same
 * volume.
 */
using UnityEngine;

public class MainMenuAudioManager : MonoBehaviour
{
	public AudioSource MainmenuBGM;
	public AudioSource Sfx;
	public AudioClip buttonSounds;
	public AudioSource rewardSound;
	public AudioClip rewardEndSound;
	// Use this for initialization
	void Awake ()
	{
		MainmenuBGM = GameObject.Find ("BGM").GetComponent<AudioSource> ();
	}

	private void Start ()
	{
		SetSFXSound (PlayerPrefs.GetFloat ("SFX", 1));
	}

	public void SetSFXSound (float val)
	{
		Sfx.volume = val;
		rewardSound.volume = val;
	}

	public void PlayButtonSound ()
	{
		Sfx.PlayOneShot (buttonSounds);
	}

	public void PlayRewardSound ()
	{
		rewardSound.Play ();
	}

	public void PlayRewardEndSound ()
	{

		Sfx.PlayOneShot (rewardEndSound);
	}

}
