using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The level's HUD and panels. The "BackButton" pref says which panel the back key closes (see
/// GameManager.CheckBackButtonUpdate): 8 in play, 9 paused, 10 settings, 11 quit decision, 12 the
/// ways to continue, 13 the gem warning, 14 the gem shop, 15 no lives, -1 none.
/// A failed run counts down on panelContinue; its continue button stops the countdown and shows
/// panelContinueYes (gems or an ad). When the countdown runs out the run is lost, which costs a
/// life, and panelBackToMenu offers the menu or a retry.
/// </summary>
public class LevelUIManager : MonoBehaviour
{
	public GameManager myGameManager;
	public AudioManagerScript audioManager;

	// HUD
	public Text coin;
	public Text heroLife;
	public Slider levelEndSlider;
	public Image powerupUI;
	public GameObject pauseButton;
	public GameObject coinParent;
	// Set while a press is on the pause button or a pause panel is open, so the press is not read
	// as a tap on the track.
	public bool isPointerEnterPauseButton;

	// Pause, settings, quit decision
	public GameObject panelPause;
	public GameObject panelSettings;
	public GameObject panelPauseDecision;

	// Failed run
	public GameObject panelLevelFailed;
	public Text levelFailedText;
	public Text levelFailedMountainText;
	public GameObject YoudiedText;
	public GameObject failedText;
	public GameObject panelContinue;
	public Text continuePanelTimer;
	public Text continuePanelTotalDistText;
	public GameObject panelContinueYes;
	public Button watchVideoButton;
	public GameObject adRestrictPanel;
	public GameObject panelBackToMenu;
	public GameObject panelNoLives;

	// Gems
	public GameObject panelPurchaseGemWarnig;
	public GameObject panelInApp;
	public Text inApptextGems;

	// Level completed
	public GameObject panelLevelCompleted;
	public Text LevelCompTotCoins;
	public Text LevelCompTotGems;
	// Set when the last level is won: the end movie plays on the way back to the menu.
	public bool showEndVideo;

	void Start ()
	{
		coin.text = "0";
		levelEndSlider.value = 0;
		powerupUI.transform.parent.gameObject.SetActive (false);
		panelPause.SetActive (false);
		panelSettings.SetActive (false);
		panelPauseDecision.SetActive (false);
		panelLevelFailed.SetActive (false);
		panelContinue.SetActive (true);
		panelContinueYes.SetActive (false);
		panelBackToMenu.SetActive (false);
		adRestrictPanel.SetActive (false);
		panelNoLives.SetActive (false);
		panelPurchaseGemWarnig.SetActive (false);
		panelInApp.SetActive (false);
		panelLevelCompleted.SetActive (false);
	}

	void PauseGame ()
	{
		Time.timeScale = 0;
		myGameManager.hero.isGamePaused = true;
		isPointerEnterPauseButton = true;
	}

	void BackToPlay ()
	{
		PlayerPrefs.SetInt ("BackButton", 8);
		Time.timeScale = 1;
		myGameManager.hero.isGamePaused = false;
		isPointerEnterPauseButton = false;
	}

	public void PauseButtonClick ()
	{
		audioManager.PlayButtonClickSound ();
		PauseGame ();
		panelPause.SetActive (true);
		PlayerPrefs.SetInt ("BackButton", 9);
	}

	public void ResumeButton ()
	{
		audioManager.PlayButtonClickSound ();
		panelPause.SetActive (false);
		BackToPlay ();
	}

	// The pause panel's settings button.
	public void OnClickOpenSettingsPanel ()
	{
		audioManager.PlayButtonClickSound ();
		PauseGame ();
		panelPause.SetActive (false);
		panelSettings.SetActive (true);
		PlayerPrefs.SetInt ("BackButton", 10);
	}

	public void OnClickCloseSettingsPanel ()
	{
		audioManager.PlayButtonClickSound ();
		panelSettings.SetActive (false);
		BackToPlay ();
	}

	// The pause panel's quit button; yes is OnClickBackToMenu.
	public void OnClickOpenPauseDecisionPanel ()
	{
		audioManager.PlayButtonClickSound ();
		PauseGame ();
		panelPause.SetActive (false);
		panelPauseDecision.SetActive (true);
		PlayerPrefs.SetInt ("BackButton", 11);
	}

	public void PausePanelNoDecision ()
	{
		audioManager.PlayButtonClickSound ();
		panelPauseDecision.SetActive (false);
		BackToPlay ();
	}

	// The failed panel's continue button: the countdown stops until the back key or the panel's
	// own back button (GameManager.StartContinuePanelTimer) starts it again.
	public void OnClickOpenContinuePanel ()
	{
		myGameManager.CancelContinuePanelTimer ();
		audioManager.PlayButtonClickSound ();
		panelContinue.SetActive (false);
		panelContinueYes.SetActive (true);
		PlayerPrefs.SetInt ("BackButton", 12);
	}

	// Opened by GameManager when the gems for a continue are short; it sets the state 13 itself.
	public void OnClickOpenPurchaseGemWarnigPanel ()
	{
		audioManager.PlayButtonClickSound ();
		panelPurchaseGemWarnig.SetActive (true);
	}

	public void OnClickClosePurchaseGemWarnigPanel ()
	{
		audioManager.PlayButtonClickSound ();
		panelPurchaseGemWarnig.SetActive (false);
		PlayerPrefs.SetInt ("BackButton", 12);
	}

	// The gem warning's shop button.
	public void OnClickOpenInAppPanel ()
	{
		audioManager.PlayButtonClickSound ();
		panelPurchaseGemWarnig.SetActive (false);
		inApptextGems.text = PlayerPrefs.GetInt ("TotalGems").ToString ();
		panelInApp.SetActive (true);
		PlayerPrefs.SetInt ("BackButton", 14);
	}

	public void OnClickCloseInAppPanel ()
	{
		audioManager.PlayButtonClickSound ();
		panelInApp.SetActive (false);
		PlayerPrefs.SetInt ("BackButton", 12);
	}

	/// <summary>
	/// The countdown ran out (or the player gave up): the run is lost and costs a life.
	/// </summary>
	public void OnClickOpenPanelBackToMenu ()
	{
		myGameManager.CancelContinuePanelTimer ();
		PlayerPrefs.SetInt ("BackButton", -1);
		panelContinue.SetActive (false);
		panelContinueYes.SetActive (false);
		panelBackToMenu.SetActive (true);
		myGameManager.lifeManager.lostLife ();
	}

	// The retry button: it needs a life; with none left the no-lives panel offers gems or an ad.
	public void OnClickRetry ()
	{
		audioManager.PlayButtonClickSound ();
		if (myGameManager.lifeManager.getAmountOfLives () > 0)
		{
			ReloadLevel ();
		}
		else
		{
			panelNoLives.SetActive (true);
			PlayerPrefs.SetInt ("BackButton", 15);
		}
	}

	public void CloseNoLivesPanel ()
	{
		audioManager.PlayButtonClickSound ();
		panelNoLives.SetActive (false);
		PlayerPrefs.SetInt ("BackButton", -1);
	}

	/// <summary>
	/// Retry for gems, or for 0 after a watched ad. Nothing happens when the gems are short.
	/// </summary>
	public void OnClickRetryUsingGems (int gemcount)
	{
		int totGems = PlayerPrefs.GetInt ("TotalGems");
		if (totGems >= gemcount)
		{
			PlayerPrefs.SetInt ("TotalGems", totGems - gemcount);
			ReloadLevel ();
		}
	}

	void ReloadLevel ()
	{
		Time.timeScale = 1;
		SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
	}

	// Menu buttons of the completed, back-to-menu and quit decision panels.
	public void OnClickBackToMenu ()
	{
		audioManager.PlayButtonClickSound ();
		Time.timeScale = 1;
		if (showEndVideo)
		{
			Handheld.PlayFullScreenMovie ("AnyaEnd.mp4", Color.black, FullScreenMovieControlMode.Hidden);
		}
		SceneManager.LoadScene ("ChapterSelection");
	}
}
