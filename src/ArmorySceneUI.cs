/*
 * Staggers the armory screen's entrance and exit. Start hides three objects, then reveals the
 * background at 0.1 s, the hero camera at 0.4 s and the prize panel at 0.7 s. At 1.0 s it disables
 * the camera's Animator. The exit fires "Rev" triggers in the opposite order, then hands off to
 * ArmorSceneManager.BackButtonArmoryPanel, which chooses the scene.
 */
using UnityEngine;
using System.Collections;

public class ArmorySceneUI : MonoBehaviour {

	public GameObject armoryPrizePanel;
	public GameObject armoryBgPanel;
	public GameObject armoryCameraHero;

	public ArmorSceneManager armorymanager;

	// Use this for initialization
	void Start () {
		armoryBgPanel.SetActive(false);
		armoryPrizePanel.SetActive (false);
		armoryCameraHero.SetActive (false);
		StartCoroutine (InitialArmoryPage ());
	}
	IEnumerator InitialArmoryPage(){

		yield return new WaitForSeconds (0.1f);
		armoryBgPanel.SetActive(true);
		yield return new WaitForSeconds (0.3f);
		armoryCameraHero.SetActive (true);
		yield return new WaitForSeconds (0.3f);
		armoryPrizePanel.SetActive(true);
		yield return new WaitForSeconds (0.3f);
		armoryCameraHero.GetComponent<Animator>().enabled = false;
	}
	
	IEnumerator InitialArmoryReversePage(){
		
		yield return new WaitForSeconds (0.1f);
		armoryPrizePanel.GetComponent<Animator>().SetTrigger("Rev");
		yield return new WaitForSeconds (0.3f);
		armoryCameraHero.GetComponent<Animator>().SetTrigger("Rev");
		yield return new WaitForSeconds (0.3f);
		// The trigger goes to the background's first child, not to the panel itself.
		armoryBgPanel.transform.GetChild (0).GetComponent<Animator>().SetTrigger("Rev");
		yield return new WaitForSeconds (0.3f);
		armorymanager.BackButtonArmoryPanel ();
		
	}


	public void ReverseAnimArmoryBackButton(){
		StartCoroutine (InitialArmoryReversePage ());
	}
}
