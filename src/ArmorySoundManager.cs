/*
 * Uses the music AudioSource found on the BGMCont singleton and a local Sfx source for button
 * clicks. Awake sets volumes from PlayerPrefs, whose default here is 0, and
 * ArmorSceneManager.Start later applies its own default of 1.
 */
using UnityEngine;

public class ArmorySoundManager : MonoBehaviour {
	public AudioSource MainmenuBGM;
	public AudioSource Sfx;
	public AudioClip buttonSounds;
	public BGMCont bgm;


	// Use this for initialization
	void Awake(){
		MainmenuBGM = BGMCont.Instance.GetComponent<AudioSource> ();																			//sets the references for the component
		SetBGMSound (PlayerPrefs.GetFloat ("BGM"));
		SetSFXSound (PlayerPrefs.GetFloat ("SFX"));
	}
	
	public void SetBGMSound(float val){
		MainmenuBGM.volume = val;
	}
	public void SetSFXSound(float val){
		Sfx.volume = val;
	}
	
	public void PlayButtonSound(){
		Sfx.PlayOneShot (buttonSounds);
	}
}
