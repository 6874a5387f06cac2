/*
 * Moves the dot in "LOADING" one space right every 0.1 s across four steps and loops. It starts
 * again each time the object is enabled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TextAnim : MonoBehaviour {

	// Use this for initialization
	void OnEnable () {
		StartCoroutine (TextAnimLoading());
	}
	
	IEnumerator TextAnimLoading () {
		GetComponent<Text> ().text = "LOADING.";
		yield return new WaitForSeconds (0.1f);
		GetComponent<Text> ().text = "LOADING .";
		yield return new WaitForSeconds (0.1f);
		GetComponent<Text> ().text = "LOADING  .";
		yield return new WaitForSeconds (0.1f);
		GetComponent<Text> ().text = "LOADING   .";
		yield return new WaitForSeconds (0.1f);
		// Loops by starting a fresh coroutine each cycle. Disabling the object stops it, and
		// OnEnable starts a new one.
		StartCoroutine (TextAnimLoading());
	}

}
