using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The level's sounds. heroAs carries the hero's run loop and his moves (each move sound replaces
/// the loop until PlayRunSound brings it back), enemyAs the villain's or soldiers' sounds, Sfx the
/// short effects. Music follows the BGM pref, every other source the SFX pref.
/// </summary>
public class AudioManagerScript : MonoBehaviour
{
	public AudioSource BGM;
	public AudioSource heroAs;
	public AudioSource enemyAs;
	public AudioSource Sfx;
	// Other sources that follow the SFX volume, such as the cinematic hero's; they add themselves.
	public List<AudioSource> sfxRemain = new List<AudioSource> ();

	// Hero. The clip arrays are sized for the indexes the callers use.
	public AudioClip[] runSounds = new AudioClip[1];
	public AudioClip moveSound;
	public AudioClip jumpStartSound;
	public AudioClip jumpHighSound;
	public AudioClip jumpDownSound;
	public AudioClip slideSound;
	public AudioClip deathSound;
	public AudioClip fallSound;
	public AudioClip[] attackSounds = new AudioClip[3];

	// Effects
	public AudioClip coinSound;
	public AudioClip powerupSound;
	public AudioClip buttonClickSound;
	public AudioClip cameraSound;
	public AudioClip defeatSound;
	public AudioClip victorySound;

	// Soldiers
	public AudioClip enemyRunSound;
	public AudioClip soldierDeathSound;

	// Prison villain
	public AudioClip prisonEnemyRunSound;
	public AudioClip[] prisonEnemyAttackSounds = new AudioClip[3];
	public AudioClip prisonEnemyVictorySound;
	public AudioClip prisonEnemySlideBreakSound;
	public AudioClip prisonEnemyJumpSound;

	// Mountain villain
	public AudioClip mountainEnemyRunSound;
	public AudioClip[] mountainEnemyJumpSounds = new AudioClip[2];
	public AudioClip mountainEnemyDamageSound;
	public AudioClip mountainEnemyDeathSound;

	void Start ()
	{
		BGM.volume = PlayerPrefs.GetFloat ("BGM", 1);
		SetSFXSound (PlayerPrefs.GetFloat ("SFX", 1));
		// Sources that add themselves in their own Start get the volume on the next frame.
		Invoke ("SetRemainVolume", 0);
	}

	public void SetSFXSound (float val)
	{
		heroAs.volume = val;
		enemyAs.volume = val;
		Sfx.volume = val;
		SetRemainVolume ();
	}

	void SetRemainVolume ()
	{
		for (int i = 0; i < sfxRemain.Count; i++) {
			if (sfxRemain [i] != null) {
				sfxRemain [i].volume = PlayerPrefs.GetFloat ("SFX", 1);
			}
		}
	}

	void PlayOn (AudioSource source, AudioClip clip, bool loop)
	{
		source.clip = clip;
		source.loop = loop;
		source.Play ();
	}

	// Hero: the run loop is not restarted while it is already playing.
	public void PlayRunSound (int val)
	{
		if (heroAs.clip != runSounds [val] || !heroAs.isPlaying) {
			PlayOn (heroAs, runSounds [val], true);
		}
	}

	public void PlayMoveSound ()
	{
		PlayOn (heroAs, moveSound, false);
	}

	public void PlayJumpStartSound ()
	{
		PlayOn (heroAs, jumpStartSound, false);
	}

	public void PlayJumpHighSound ()
	{
		PlayOn (heroAs, jumpHighSound, false);
	}

	public void PlayJumpDownSound ()
	{
		PlayOn (heroAs, jumpDownSound, false);
	}

	public void PlaySlideSound ()
	{
		PlayOn (heroAs, slideSound, false);
	}

	public void PlayDeathSound ()
	{
		PlayOn (heroAs, deathSound, false);
	}

	public void PlayAnyaFallin ()
	{
		PlayOn (heroAs, fallSound, false);
	}

	public void PlayAttackSound (int val)
	{
		Sfx.PlayOneShot (attackSounds [val]);
	}

	// Effects
	public void PlayCoinCollect ()
	{
		Sfx.PlayOneShot (coinSound);
	}

	public void PlayPowerupSound ()
	{
		Sfx.PlayOneShot (powerupSound);
	}

	public void PlayButtonClickSound ()
	{
		Sfx.PlayOneShot (buttonClickSound);
	}

	public void PlayCameraSfx ()
	{
		Sfx.PlayOneShot (cameraSound);
	}

	public void PlayDefeatSound ()
	{
		Sfx.PlayOneShot (defeatSound);
	}

	public void PlayVictorySound ()
	{
		Sfx.PlayOneShot (victorySound);
	}

	// Soldiers
	public void PlayEnemyRun ()
	{
		enemyAs.PlayOneShot (enemyRunSound);
	}

	public void PlaySoldierDeath ()
	{
		enemyAs.PlayOneShot (soldierDeathSound);
	}

	// Prison villain: the run loop is replaced by its strikes and its victory, and brought back
	// by PlayPrisonEnemyRun when the chase goes on.
	public void PlayPrisonEnemyRun ()
	{
		PlayOn (enemyAs, prisonEnemyRunSound, true);
	}

	public void PlayPrisonEnemyAttack (int val)
	{
		PlayOn (enemyAs, prisonEnemyAttackSounds [val], false);
	}

	public void PlayPrisonEnemyVictory ()
	{
		PlayOn (enemyAs, prisonEnemyVictorySound, false);
	}

	public void PlayPrisonEnemySlideBreak ()
	{
		enemyAs.PlayOneShot (prisonEnemySlideBreakSound);
	}

	public void PlayPrisonEnemyJump ()
	{
		enemyAs.PlayOneShot (prisonEnemyJumpSound);
	}

	// Mountain villain
	public void PlayMountainEnemyRun ()
	{
		PlayOn (enemyAs, mountainEnemyRunSound, true);
	}

	public void PlayMountainEnemyJump (int val)
	{
		enemyAs.PlayOneShot (mountainEnemyJumpSounds [val]);
	}

	public void PlayMountianEnemyDamage ()
	{
		enemyAs.PlayOneShot (mountainEnemyDamageSound);
	}

	public void PlayMountainEnemyDeath ()
	{
		PlayOn (enemyAs, mountainEnemyDeathSound, false);
	}
}
