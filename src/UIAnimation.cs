/*
 * Hides the title and four menu buttons at start, then reveals them one by one. The title appears
 * at 0.1 s, then play, armory, stats and settings follow 0.5 s apart, so settings appears at 2.1
 * s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIAnimation : MonoBehaviour {

     public GameObject title,PlayButton,armoryButton,settingsButton,statsButton;
	void Start () {

        title.SetActive(false);
        PlayButton.SetActive(false);
        armoryButton.SetActive(false);
        settingsButton.SetActive(false);
        statsButton.SetActive(false);
        StartCoroutine(ShowUI());

    }

    IEnumerator ShowUI()
    {
        yield return new WaitForSeconds(0.1f);
        title.SetActive(true);

        yield return new WaitForSeconds(0.5f);
        PlayButton.SetActive(true);

        yield return new WaitForSeconds(0.5f);
        armoryButton.SetActive(true);

        yield return new WaitForSeconds(0.5f);
        statsButton.SetActive(true);

        yield return new WaitForSeconds(0.5f);
        settingsButton.SetActive(true);

    }

}
