using UnityEngine;

/// <summary>
/// The magnet. The hero turns this object on with timer set to maxPowerupSec; while it runs,
/// every coin (tag "Coin") within magnetRange flies to the hero, whose trigger collects it. When
/// the time is out the magnet, its effect and its HUD go off again.
/// </summary>
public class CoinPowerup : MonoBehaviour {

	public HeroScript hero;
	public float maxPowerupSec;
	public float timer;
	public float magnetRange = 8f;
	public float pullSpeed = 20f;

	void Update () {
		if (hero.myGameManager.isLevelFailed) {
			return;
		}
		timer -= Time.deltaTime;
		if (timer <= 0) {
			MagnetEnd ();
			return;
		}
		// The shield's countdown has the HUD while both run.
		if (!hero.myGameManager.shieldPowerup) {
			hero.myLevelUIManager.powerupUI.fillAmount = timer / maxPowerupSec;
		}
		Vector3 target = new Vector3 (hero.transform.position.x, hero.transform.position.y + 0.5f, hero.transform.position.z);
		foreach (GameObject coin in GameObject.FindGameObjectsWithTag ("Coin")) {
			if (Vector3.Distance (coin.transform.position, target) < magnetRange) {
				coin.transform.position = Vector3.MoveTowards (coin.transform.position, target, pullSpeed * Time.deltaTime);
			}
		}
	}

	void MagnetEnd () {
		timer = 0;
		hero.magnetPowerupEffect.SetActive (false);
		if (!hero.myGameManager.shieldPowerup) {
			hero.myLevelUIManager.powerupUI.fillAmount = 1;
			hero.myLevelUIManager.powerupUI.transform.parent.gameObject.SetActive (false);
			hero.myGameManager.powerupText.text = string.Empty;
		}
		gameObject.SetActive (false);
	}
}
