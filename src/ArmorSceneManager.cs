/*
 * Drives the armory screen. On start it opens the tab saved in "ArmourTabVal", shows the gem and
 * coin totals, and restores both volume sliders from PlayerPrefs. The PlayerPrefs key "BackButton"
 * is state shared with Update: 1 means Escape starts leaving the scene, 2 means the settings panel
 * is open and Escape closes it, and any other value makes Escape do nothing. Leaving goes through
 * ArmorySceneUI, which plays the closing animations and then calls BackButtonArmoryPanel. That
 * method picks the target scene and loads it after a one-second delay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ArmorSceneManager : MonoBehaviour {

	public Sprite imageOn;
	public Sprite imageOff;
	public Image[] tabSelectionImages;
	public GameObject[] panels;
	public Text totGems;
	public Text totLives;
	public Text totCoins;
	public GameObject panelPrize;
	public GameObject panelLoading;
	public GameObject panelContent;
	public GameObject panelSettings;
	public LifeManagerScript lifeManager;

	public GameObject hero;

	public Slider settingsBgmSlider;
	public Slider settingsSfxSlider;
	public ArmorySoundManager soundManager;

	public GameObject heroRotaionArea;

	public ArmorySceneUI armoryUIAnim;


	// Use this for initialization
	void Start () {	

		// Reset to 1 on entry, because the stored value persists and a previous exit leaves it at
		// 0.
		PlayerPrefs.SetInt ("BackButton", 1);

		panelLoading.SetActive (false);
		// The key defaults to 0 when unset. An index outside tabSelectionImages turns every tab
		// off.
		OnClickInitTab (PlayerPrefs.GetInt ("ArmourTabVal"));
		lifeManager.getAmountOfLives ();
		GetIAPValues ();
		GetBGMVal();
		GetSFXVal ();
	}

	
	// Update is called once per frame
	void Update () {
		CheckBackButtonUpdate ();
	}

	void CheckBackButtonUpdate(){
		// GetKeyDown is true only on the frame the key goes down, so holding Escape triggers once.
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(PlayerPrefs.GetInt("BackButton") == 1)
			{
				// The exit is under way: later presses do nothing.
				PlayerPrefs.SetInt("BackButton", 0);
				OnClickBackButton();
			}
			else if(PlayerPrefs.GetInt("BackButton") == 2)
			{
				// OnClickCloseSettingsPanel also sets 1, so either route leaves the state at 1.
				PlayerPrefs.SetInt("BackButton", 1);
				OnClickCloseSettingsPanel();
			}
		}
	}

	/// <summary>
	/// Saves the slider value and applies it at once. GetBGMVal reads it back on the next visit.
	/// </summary>
	public void SetBGMVal(){
		PlayerPrefs.SetFloat ("BGM", settingsBgmSlider.value);
		soundManager.SetBGMSound (settingsBgmSlider.value);
	}

	public void SetSFXVal(){
		PlayerPrefs.SetFloat ("SFX", settingsSfxSlider.value);
		soundManager.SetSFXSound (settingsSfxSlider.value);
	}

	void GetBGMVal(){
		// A default of 1 gives full volume on first run.
		float val = PlayerPrefs.GetFloat ("BGM", 1);
		settingsBgmSlider.value = val;
		soundManager.SetBGMSound (val);
	}
	
	void GetSFXVal(){
		float val = PlayerPrefs.GetFloat ("SFX", 1);
		settingsSfxSlider.value = val;
		soundManager.SetSFXSound (val);
	}

	public void OnClickSettingsPanel(){
		heroRotaionArea.SetActive (false);
		// State 2 makes Escape close this panel instead of leaving the scene.
		PlayerPrefs.SetInt ("BackButton", 2);
		soundManager.PlayButtonSound ();
		panelSettings.SetActive (true);
	}
	public void OnClickCloseSettingsPanel(){

		panelSettings.transform.GetChild (0).GetComponent<Animator> ().SetTrigger ("SOff");
		PlayerPrefs.SetInt ("BackButton", 1);
		soundManager.PlayButtonSound ();
		// The one-second delay lets the "SOff" trigger on the first child play before
		// DelaySettingsClose hides the panel and shows the rotation area again.
		Invoke ("DelaySettingsClose", 1);
	}
	void DelaySettingsClose(){
		panelSettings.SetActive (false);
		heroRotaionArea.SetActive (true);
	}

	public void GetIAPValues(){
		// Gems default to 50 when never saved, and coins default to 0.
		totGems.text = PlayerPrefs.GetInt ("TotalGems",50).ToString ();
		totCoins.text = PlayerPrefs.GetInt ("TotalCoins").ToString ();
	}
	/// <summary>
	/// Same tab switch as OnClickInitTab plus a click sound. panels needs at least as many entries
	/// as tabSelectionImages.
	/// </summary>
	public void OnClickTab(int val){
		soundManager.PlayButtonSound ();
		
		for(int i=0;i<tabSelectionImages.Length;i++){
			
			if(i==val){
				tabSelectionImages[i].sprite = imageOn;
				panels[i].SetActive(true);
			}else{
				tabSelectionImages[i].sprite = imageOff;
				panels[i].SetActive(false);
			}
		}
	}

	
	public void OnClickInitTab(int val){
		for(int i=0;i<tabSelectionImages.Length;i++){
			
			if(i==val){
				tabSelectionImages[i].sprite = imageOn;
				panels[i].SetActive(true);
			}else{
				tabSelectionImages[i].sprite = imageOff;
				panels[i].SetActive(false);
			}
		}
	}
	public void OnClickBackButton(){
		soundManager.PlayButtonSound ();
		armoryUIAnim.ReverseAnimArmoryBackButton ();
	}

	/// <summary>
	/// Trace: tab 2 or 3 goes to chapter selection. Tab 0 with ArmourPopup 0 also goes to chapter
	/// selection. Tab 0 with ArmourPopup 1, the default, goes to the main menu. Tab 1 loads nothing
	/// and shows no loading panel. ArmourPopup is reset to 1 in every case.
	/// </summary>
	public void BackButtonArmoryPanel(){
		int val = PlayerPrefs.GetInt ("ArmourTabVal");
		int popUpVal = PlayerPrefs.GetInt ("ArmourPopup", 1);
		print ("val = " + val + "   popUpVal  ="+popUpVal);
		if(val==2 ||val==3 || (popUpVal == 0 && val == 0)){
			Invoke("DelayLoadSelectionPanel", 1);
			PanelCloseAtEnd();
		}else if(val ==0){
			Invoke("DelayLoadMainMenu", 1);
			PanelCloseAtEnd();
		}
		PlayerPrefs.SetInt ("ArmourPopup", 1);
	}

	void DelayLoadSelectionPanel(){
		StartCoroutine (LoadSelectionPanel ());
	}
	void DelayLoadMainMenu(){
		StartCoroutine (LoadMainMenuPanel ());
	}
	IEnumerator LoadMainMenuPanel(){
		
		AsyncOperation async = SceneManager.LoadSceneAsync ("MainMenu");
		yield return async;
		SceneManager.LoadScene ("MainMenu");
	}
	IEnumerator LoadSelectionPanel(){
		
		AsyncOperation async = SceneManager.LoadSceneAsync ("ChapterSelection");
		yield return async;
		SceneManager.LoadScene ("ChapterSelection");
	}
	/// <summary>
	/// While the next scene loads, the loading panel is shown and the hero, content and prize are
	/// hidden.
	/// </summary>
	void PanelCloseAtEnd(){
		panelLoading.SetActive (true);
		hero.SetActive (false);
		panelContent.SetActive (false);
		panelPrize.SetActive (false);
	}

}
