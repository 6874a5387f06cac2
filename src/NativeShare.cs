/*
 * Runs an in-game photo mode: CaptureImg locks input, saves a screenshot to a file, flashes a
 * panel at 0.4 s and at 0.6 s calls Delay. Delay freezes the hero and any cinematic animations,
 * loads the saved file into a texture and shows it in a preview panel. CloseSharePanel undoes the
 * freeze and gives input back 0.3 s later. Sharing waits until the file exists and then hands it
 * to an Android share chooser. All of these steps share screenShotPath, which Start sets, and the
 * GameManager flags, so Start must run before any of them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public class NativeShare : MonoBehaviour {

	public string ScreenshotName = "screenshot.png";
	public RawImage scrnShot;
	public GameObject panelScreenshot;
	public GameManager myGamemnager;
	public GameObject panelLevelUI;

	string screenShotPath;
	public GameObject panelFlash;
	// Use this for initialization

	void Start () {
        
        panelFlash.SetActive(false);
		// This path is built once from persistentDataPath and ScreenshotName. It is the file that
		// Delay reads, that delayedShare polls for and that Share attaches.
		screenShotPath = Application.persistentDataPath + "/" + ScreenshotName;
	}

	public void CaptureImg(){
        // Input and attacks stay off from here until DelayInput runs after the panel closes, so
        // the scene cannot change while the capture happens.
        myGamemnager.isCapturingScreenshot = true;
		panelLevelUI.SetActive (false);
		myGamemnager.hero.canAttack = false;
		myGamemnager.inputManager.enabled = false;
		myGamemnager.hero. audioManager.PlayCameraSfx ();
		// The old file is removed first so that the existence poll in delayedShare and the read in
		// Delay find the new capture, not the last one.
		if (System.IO.File.Exists (screenShotPath)) {
			System.IO.File.Delete (screenShotPath);
		}
		Application.CaptureScreenshot (ScreenshotName);
		
		// Both timers start at the same moment, so the flash at 0.4 s comes before the preview at
		// 0.6 s. Delay also hides the flash.
		Invoke ("Delay",  0.6f);
		Invoke ("CameraFlashOn",  0.4f);
	}

	void CameraFlashOn()
	{
		panelFlash.SetActive (true);
	}

	public void CloseSharePanel()
	{
		// This undoes Delay: move speed goes to 7, the animator is turned back on, and the
		// cinematic Animator and every Animation state return to speed 1.
		myGamemnager.hero.heroMoveSpeed = 7;
		myGamemnager.hero.heroAnimator.enabled = true;
		panelScreenshot.SetActive (false);
        myGamemnager.isCapturingScreenshot = false;
		if (myGamemnager.hero.cinematicHero != null && myGamemnager.hero.cinematicCamera != null) {
			myGamemnager.hero.cinematicHero.GetComponent<Animator> ().speed = 1;
			Animation animation = myGamemnager.hero.cinematicCamera.transform.GetChild (0).GetComponent<Animation> ();
			foreach (AnimationState state in animation) {
				state.speed = 1;
			}				
		}
		// Input and attacks come back 0.3 s after the panel closes, not at once.
		Invoke ("DelayInput", 0.3f);
	} 

	void DelayInput()
	{
		myGamemnager.inputManager.enabled = true;
		myGamemnager.hero.canAttack = true;
	}

	void Delay(){
		panelLevelUI.SetActive (true);
        // Move speed 0, a disabled animator and speed 0 on the cinematic Animator and on each
        // AnimationState freeze the scene behind the preview. The freeze happens only when both
        // cinematic references are set.
        myGamemnager.hero.heroMoveSpeed = 0;
		myGamemnager.inputManager.enabled = false;
        myGamemnager.hero.heroAnimator.enabled = false;
        if (myGamemnager.hero.cinematicHero != null && myGamemnager.hero.cinematicCamera != null)
        {
            myGamemnager.hero.cinematicHero.GetComponent<Animator>().speed = 0;
            Animation animation = myGamemnager.hero.cinematicCamera.transform.GetChild(0).GetComponent<Animation>();
            foreach (AnimationState state in animation)
            {
                state.speed = 0;
            }
        }
               
		panelFlash.SetActive (false);
		// This assumes the capture has been written by now. ReadAllBytes throws if no file is at
		// screenShotPath.
		byte[] bytes = System.IO.File.ReadAllBytes (screenShotPath);
		Texture2D tex = new Texture2D(73, 73);

		tex.SetPixel (10, 10, Color.white);
		// LoadImage decodes the PNG bytes and resizes the texture to the image's own dimensions,
		// so the 73×73 starting size does not stay.
		tex.LoadImage (bytes);
		scrnShot.texture = tex;

		panelScreenshot.SetActive (true);
	}

	public void PointerEnter(){
		myGamemnager.hero.canAttack = false;
	}
	public void PointerExit(){
		// Attacks are given back only when the preview is hidden. Leaving a button while the
		// preview is open keeps attacks blocked.
		if (!panelScreenshot.activeSelf) {
			myGamemnager.hero.canAttack = true;
		}
	}
	public void PointerClick(){
		myGamemnager.hero.canAttack = false;
	}

	public void ShareScreenshotWithText(string text)
	{
		StartCoroutine (delayedShare (screenShotPath, text));
	}

	IEnumerator delayedShare(string screenShotPath, string text)
	{
		// This checks every 0.15 s, with no limit, until the capture file exists, and only then
		// starts the share.
		while (!System.IO.File.Exists (screenShotPath)) {
			yield return new WaitForSeconds (.15f);
		}	
		Share (text, screenShotPath, string.Empty, string.Empty);
	}

	public void Share(string shareText, string imagePath, string url, string subject = ""){
		AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
		intentObject.Call<AndroidJavaObject> ("setAction", intentClass.GetStatic<string> ("ACTION_SEND"));
		AndroidJavaClass uriClass = new AndroidJavaClass ("android.net.Uri");
		AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject> ("parse", "file://" + imagePath);
		intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_STREAM"), uriObject);
		intentObject.Call<AndroidJavaObject> ("setType", "image/png");
		intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_TEXT"), shareText);

		AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
		AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject> ("createChooser", intentObject, subject);
		currentActivity.Call ("startActivity", chooser);
	}
}
