/*
 * Runs the main menu scene. Start clears all saved prefs on the first launch and applies stored
 * volumes to the sliders and audio sources. It then fills the stats labels and reports the
 * leaderboard score and achievements from PlayerPrefs. Buttons open the settings, stats and quit
 * overlays, or load the ChapterSelection or Armory scene after a one-second delay behind the
 * loading panel. The PlayerPrefs int "BackButton" records which overlay is open (0 none, 100 quit,
 * 99 settings, 98 stats), and Update reads it each time Escape is pressed to decide what to close.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class MainMenu : MonoBehaviour
{
	/// <summary>
	/// Plays button sounds and sets the startup volumes, while audioManager below receives SFX
	/// slider changes; both must be assigned.
	/// </summary>
	public MainMenuAudioManager audiManager;
	public GameObject mainMenuPanel;
	public Text maxDistWithoutDying;
	public GameObject loadingPanel;
	public GameObject bg;
	public GameObject quitPanel;
	public GameObject continuPanel;

	public GameObject settingsPanel;
	public GameObject statsPanel;

	public Slider sfxSlider, bgmSlider;
	public MainMenuAudioManager audioManager;
	/// <summary>
	/// Any inspector value is replaced in Awake by the AudioSource found on the object named "BGM".
	/// </summary>
	public AudioSource bgmManager;
	/// <summary>
	/// Needs at least four Texts, in this order: total distance, hero deaths, coins, enemy deaths.
	/// </summary>
	public Text[] statsArrays;
	void Awake ()
	{
		// GetInt returns 0 when the key is absent, so a fresh install shows "0 Ft"; a stored 350
		// shows "350 Ft".
		maxDistWithoutDying.text = PlayerPrefs.GetInt ("StatsTotalRunDistanceDeath").ToString () + " Ft";
		bgmManager = GameObject.Find ("BGM").GetComponent<AudioSource> ();
	}
	// Use this for initialization
	void Start ()
	{

		Input.multiTouchEnabled = false;
		settingsPanel.SetActive (false);

		PlayerPrefs.SetInt ("BackButton", 0);

		// The flag defaults to 0 when absent, so the wipe below runs on a first launch or after
		// ResetAll, and setting the flag afterwards keeps it from running again.
		int flag = PlayerPrefs.GetInt ("f1.0", 0);

		continuPanel.SetActive (false);

		if (flag == 0) {
			print ("DEFAULT VAL");
			PlayerPrefs.DeleteAll ();
			PlayerPrefs.SetInt ("f1.0", 1);
		}
		loadingPanel.SetActive (false);



		// Keeps the device screen from dimming while the menu is open.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;


		// Both volumes default to 1 (full) when no value has been saved.
		audiManager.MainmenuBGM.volume = PlayerPrefs.GetFloat ("BGM", 1);
		audiManager.Sfx.volume = PlayerPrefs.GetFloat ("SFX", 1);


		mainMenuPanel.SetActive (true);

	

		GetSFXVal ();
		GetBGMVal ();

		LoadGameStats ();

		UpdateLeaderBoard ();
		UpdateAchievements ();

	}

	void UpdateAchievements ()
	{
		int distanceInFeet = PlayerPrefs.GetInt ("StatsTotalRunDistance");

		print ("totaDistInMeter = " + distanceInFeet);

		// The thresholds add up: a total of 300 ft reports the first two achievements and not the
		// third. Each is reported as fully complete on every menu start, and the result callbacks
		// do nothing.
		if (distanceInFeet >= 100) {
			Social.ReportProgress ("ACHIEVEMENT_ID_PLACEHOLDER_1", 100.0f, (bool success) => {
			});
		}
		if (distanceInFeet >= 250) {
			Social.ReportProgress ("ACHIEVEMENT_ID_PLACEHOLDER_2", 100.0f, (bool success) => {
			});
		}
		if (distanceInFeet >= 500) {
			Social.ReportProgress ("ACHIEVEMENT_ID_PLACEHOLDER_3", 100.0f, (bool success) => {
			});
		}

		if (PlayerPrefs.GetInt ("EnemyTotalDeath") >= 5) {
			Social.ReportProgress ("ACHIEVEMENT_ID_PLACEHOLDER_4", 100.0f, (bool success) => {
			});
		}
		if (PlayerPrefs.GetInt ("EnemyTotalDeath") >= 20) {
			Social.ReportProgress ("ACHIEVEMENT_ID_PLACEHOLDER_5", 100.0f, (bool success) => {
			});
		}
		if (PlayerPrefs.GetInt ("EnemyTotalDeath") >= 50) {
			Social.ReportProgress ("ACHIEVEMENT_ID_PLACEHOLDER_6", 100.0f, (bool success) => {
			});
		}

		int subChapter = PlayerPrefs.GetInt ("Subchapters");
		// These checks compare the saved Subchapters count; a count of 49, as set by UnlockAll,
		// meets all four thresholds below.
		if (subChapter > 11) {
			Social.ReportProgress ("ACHIEVEMENT_ID_PLACEHOLDER_7", 100.0f, (bool success) => {
			});
		}

		int subChapter2 = PlayerPrefs.GetInt ("Subchapters");
		if (subChapter2 > 24) {
			Social.ReportProgress ("ACHIEVEMENT_ID_PLACEHOLDER_8", 100.0f, (bool success) => {
			});
		}

		int subChapter3 = PlayerPrefs.GetInt ("Subchapters");
		if (subChapter3 > 24) {
			Social.ReportProgress ("ACHIEVEMENT_ID_PLACEHOLDER_9", 100.0f, (bool success) => {
			});
		}

		int subChapter4 = PlayerPrefs.GetInt ("Subchapters");
		if (subChapter4 >= 49) {
			Social.ReportProgress ("ACHIEVEMENT_ID_PLACEHOLDER_10", 100.0f, (bool success) => {
			});
		}

	}

	void UpdateLeaderBoard ()
	{

		int subChapter = PlayerPrefs.GetInt ("Subchapters");
		// Reports one more than the stored value, so a stored 11 posts a score of 12, and a
		// missing key posts 1.
		Social.ReportScore (subChapter + 1, "LEADERBOARD_ID_PLACEHOLDER", (bool success) => {
		});



	}

	void LoadGameStats ()
	{

		statsArrays [0].text = PlayerPrefs.GetInt ("StatsTotalRunDistance").ToString () + " Ft";
		statsArrays [1].text = PlayerPrefs.GetInt ("HeroTotalDeath").ToString ();
		statsArrays [2].text = PlayerPrefs.GetInt ("StatsTotalCoins").ToString ();
		statsArrays [3].text = PlayerPrefs.GetInt ("EnemyTotalDeath").ToString ();
	}


	//	 bgm control here
	public void SetBGMVal ()
	{
		// Saves and applies the volume on every call, so the next Start restores it.
		PlayerPrefs.SetFloat ("BGM", bgmSlider.value);

		bgmManager.volume = bgmSlider.value;
	}

	public void SetSFXVal ()
	{
		PlayerPrefs.SetFloat ("SFX", sfxSlider.value);
		audioManager.SetSFXSound (sfxSlider.value);
	}

	void GetBGMVal ()
	{

		float volume = PlayerPrefs.GetFloat ("BGM", 1);
		bgmSlider.value = volume;
		bgmManager.volume = volume;
	}

	void GetSFXVal ()
	{

		float volume = PlayerPrefs.GetFloat ("SFX", 1);
		sfxSlider.value = volume;
		audioManager.SetSFXSound (volume);
	}

	// Update is called once per frame
	void Update ()
	{
		CheckBackButtonUpdate ();
	}

	void CheckBackButtonUpdate ()
	{
		// Each Escape press moves one step: 0 opens the quit panel and sets 100, 100 hides it and
		// resets to 0, and 99 or 98 closes the settings or stats panel, whose close handlers reset
		// it to 0.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (PlayerPrefs.GetInt ("BackButton") == 0) {
				print ("Close Warning Panel");
				quitPanel.SetActive (true);
				PlayerPrefs.SetInt ("BackButton", 100);
			} else if (PlayerPrefs.GetInt ("BackButton") == 100) {
				print ("Close Warning Panel");
				quitPanel.SetActive (false);
				PlayerPrefs.SetInt ("BackButton", 0);

			} else if (PlayerPrefs.GetInt ("BackButton") == 99) {
				print ("Close Settings Panel");

				OnClickCloseMainMenuSettingsPanel ();

			} else if (PlayerPrefs.GetInt ("BackButton") == 98) {
				print ("Close Stats Panel");

				OnClickCloseMainMenuStatsPanel ();

			}

		}
	}

	public void	OnClickPlayButton ()
	{
		audiManager.PlayButtonSound ();
		int flag = PlayerPrefs.GetInt ("IntroVideo", 0);
		// On the first play only, the intro movie runs and the continue panel appears; its
		// PlayContinueGame button then loads chapter selection. Later plays go straight to the
		// delayed load.
		if (flag == 0) {

			Handheld.PlayFullScreenMovie ("AnyaIntro.mp4", Color.black, FullScreenMovieControlMode.Hidden,
				FullScreenMovieScalingMode.AspectFill);
			PlayerPrefs.SetInt ("DefaultUI", 0);
			PlayerPrefs.SetInt ("IntroVideo", 1);
			continuPanel.SetActive (true);
		} else {

			PlayerPrefs.SetInt ("DefaultUI", 0);
			loadingPanel.SetActive (false);
			// Invoke finds the method by its name, so renaming LoadingDelayPlayButton breaks this
			// call without a compile error.
			Invoke ("LoadingDelayPlayButton", 1f);
			CloseMainMenuPanel ();
		}
	}

	//leaderboard and achievements functions here 

	public void ShowLeaderboard ()
	{
		audiManager.PlayButtonSound ();
		Social.ShowLeaderboardUI ();
	}
	public void ShowAchievements ()
	{
		audiManager.PlayButtonSound ();
		Social.ShowAchievementsUI ();
	}


	public void OnClickRatemeButton ()
	{
		audiManager.PlayButtonSound ();
		Application.OpenURL ("market://details?id=com.example.game");

		print ("android rate");
	}

	void LoadingDelayPlayButton ()
	{
		StartCoroutine (LoadChapterSelectoinPanel ());
	}

	void LoadingDelayArmoryButton ()
	{
		StartCoroutine (LoadArmoryPanel ());
	}

	void DelayContinuePanelText ()
	{
	}

	public void PlayContinueGame ()
	{
		audiManager.PlayButtonSound ();

		StartCoroutine (LoadChapterSelectoinPanel ());
	}

	public void OnClickSettingsButton ()
	{
		audiManager.PlayButtonSound ();


	}

	/// <summary>
	/// Stores the unlocked progress; the new Subchapters value reaches the achievements and
	/// leaderboard the next time Start runs.
	/// </summary>
	public void UnlockAll ()
	{
		PlayerPrefs.SetInt ("Subchapters", 49);
		PlayerPrefs.SetInt ("MainChapters", 1);
	}

	/// <summary>
	/// Also deletes the first-launch and intro-movie flags, so the next Start wipes prefs again and
	/// the next Play shows the movie.
	/// </summary>
	public void ResetAll ()
	{
		PlayerPrefs.DeleteAll ();
	}


	public void OnClickArmoryButton ()
	{

		// The one-second delay leaves the loading panel on screen while CloseMainMenuPanel hides
		// the menu.
		Invoke ("LoadingDelayArmoryButton", 1f);

		PlayerPrefs.SetInt ("ArmourTabVal", 0);
		CloseMainMenuPanel ();
	}

	void CloseMainMenuPanel ()
	{
		loadingPanel.SetActive (true);
		mainMenuPanel.SetActive (false);
		bg.SetActive (false);
	}

	/// <summary>
	/// The coroutine waits until the asynchronous scene load has finished.
	/// </summary>
	IEnumerator LoadChapterSelectoinPanel ()
	{
		AsyncOperation async = SceneManager.LoadSceneAsync ("ChapterSelection");
		yield return async;

		SceneManager.LoadScene ("ChapterSelection");
		


	}

	IEnumerator LoadArmoryPanel ()
	{

		AsyncOperation async = SceneManager.LoadSceneAsync ("Armory");
		loadingPanel.SetActive (true);
		mainMenuPanel.SetActive (false);
		bg.SetActive (false);
		yield return async;
		SceneManager.LoadScene ("Armory");
	}

	public void OnClickQuitNo ()
	{
		// Resetting to 0 lets the next Escape press open the quit panel again.
		PlayerPrefs.SetInt ("BackButton", 0);
		quitPanel.SetActive (false);
	}

	public void OnClickQuitYes ()
	{
		Application.Quit ();
	}

	// SETTINGS PANEL FUNCTIONS HERE 
	public void OnClickMainMenuSettingsPanel ()
	{
		PlayerPrefs.SetInt ("BackButton", 99);

		// The Image is the dim backdrop. The child's Animator plays the "SOn" or "SOff" trigger to
		// slide the panel in or out; the panel is shown first, as an inactive Animator drops a trigger.
		settingsPanel.GetComponent<Image> ().enabled = true;
		settingsPanel.SetActive (true);
		settingsPanel.transform.GetChild (0).GetComponent<Animator> ().SetTrigger ("SOn");

		audiManager.PlayButtonSound ();

	}

	public void OnClickCloseMainMenuSettingsPanel ()
	{
		// Only the backdrop image is disabled here; the panel object stays active while its child
		// animates out.
		PlayerPrefs.SetInt ("BackButton", 0);

		settingsPanel.transform.GetChild (0).GetComponent<Animator> ().SetTrigger ("SOff");
		audiManager.PlayButtonSound ();
		settingsPanel.GetComponent<Image> ().enabled = false;
	}

	//stats panel functions here 
	public void OnClickMainmenuStatsPanel ()
	{
		// The value 98 makes the next Escape press close this panel.
		PlayerPrefs.SetInt ("BackButton", 98);

		audiManager.PlayButtonSound ();
		statsPanel.GetComponent<Image> ().enabled = true;
		statsPanel.SetActive (true);
		statsPanel.transform.GetChild (0).GetComponent<Animator> ().SetTrigger ("SOn");
	}

	public void OnClickCloseMainMenuStatsPanel ()
	{
		PlayerPrefs.SetInt ("BackButton", 0);

		statsPanel.transform.GetChild (0).GetComponent<Animator> ().SetTrigger ("SOff");
		audiManager.PlayButtonSound ();
		statsPanel.GetComponent<Image> ().enabled = false;
	}

}
