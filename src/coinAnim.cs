using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Plays the coin sprites in order, each held for timeSpeed seconds, looping while enabled.
/// </summary>
public class coinAnim : MonoBehaviour {

	public Sprite[] coins;                      //image that is to be animated
	public Image coin;                          //image variable
	public float timeSpeed;                     //time speed
	
	// Use this for initialization
	void OnEnable () {
		StartCoroutine(CoinAnim());
	}
	IEnumerator CoinAnim(){
		for(int i=0;i<coins.Length;i++){
			coin.sprite = coins[i];
			yield return new WaitForSeconds(timeSpeed);
		}
		// An empty coins array yields nothing, so this restarts every frame with no wait.
		StartCoroutine(CoinAnim());
	}
}
