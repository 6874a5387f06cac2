/*
 * Drives the menu scenes through the shared GameTest helpers. Each test seeds PlayerPrefs in the
 * callback given to Start, then feeds clicks, keys, slider moves and waits through Run. It then
 * checks panels, prefs, volumes, the scene and the Log. The f1.0 key decides whether a start
 * counts as a first run, and the BackButton pref records which overlay Escape acts on.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : GameTest
{
	/// <summary>
	/// With f1.0 already 1 the menu keeps the seeded prefs; the first-run test below shows them
	/// wiped when this key is absent.
	/// </summary>
	static void Returning() { Pref("f1.0", 1); }

	[Fact]
	public void SplashPlaysTheMovieThenLoadsTheMenu()
	{
		Start("Splash");
		Assert.Contains("[movie] Splash.mp4", Log);
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void StartShowsSavedStatsReportsThemAndRevealsTheMenu()
	{
		Start("MainMenu", () =>
		{
			Returning();
			Pref("StatsTotalRunDistance", 250); Pref("HeroTotalDeath", 4); Pref("StatsTotalCoins", 70);
			Pref("EnemyTotalDeath", 5); Pref("Subchapters", 24);
			PlayerPrefs.SetFloat("BGM", 0.4f);
		});
		var menu = Get<MainMenu>();
		// Order is distance, hero deaths, coins, enemy deaths, with Ft appended to the distance.
		Assert.Equal(new[] { "250 Ft", "4", "70", "5" }, menu.statsArrays.Select(t => t.text));
		Assert.Equal(0.4f, menu.bgmSlider.value);
		Assert.Equal(0.4f, GameObject.Find("BGM").GetComponent<AudioSource>().volume);
		Assert.Equal(1f, Get<MainMenuAudioManager>().Sfx.volume);
		Assert.Contains("Play Games: local user authenticated", Log);
		Assert.Contains("OneSignal: started", Log);
		Assert.Contains("ReportScore 25 LEADERBOARD_ID_PLACEHOLDER", Log);
		// The trailing space keeps achievement 1 from also matching 10.
		foreach (int a in new[] { 1, 2, 4, 7 }) Assert.Contains("ReportProgress ACHIEVEMENT_ID_PLACEHOLDER_" + a + " ", Log);
		foreach (int a in new[] { 3, 5, 8, 9, 10 }) Assert.DoesNotContain("ACHIEVEMENT_ID_PLACEHOLDER_" + a + " ", Log);
		var ui = Get<UIAnimation>();
		// The reveal is staged: title and Play by 0.7 s, the other three buttons by 2.2 s in
		// total.
		Run("wait 0.7");
		Assert.True(ui.title.activeSelf && ui.PlayButton.activeSelf);
		Assert.False(ui.armoryButton.activeSelf || ui.statsButton.activeSelf || ui.settingsButton.activeSelf);
		Run("wait 1.5");
		Assert.True(ui.armoryButton.activeSelf && ui.statsButton.activeSelf && ui.settingsButton.activeSelf);
	}

	[Fact]
	public void FirstRunWipesThePrefsOnceAndVolumesDefaultToOne()
	{
		// No f1.0 here, so the seeded 70 coins read back as 0 and SFX 0.2 falls back to 1; the
		// second start, now with f1.0 set, keeps its 5.
		Start("MainMenu", () => { Pref("StatsTotalCoins", 70); PlayerPrefs.SetFloat("SFX", 0.2f); });
		Assert.Equal("0", Get<MainMenu>().statsArrays[2].text);
		Assert.Equal(1, PlayerPrefs.GetInt("f1.0"));
		Assert.Equal(1f, Get<MainMenuAudioManager>().Sfx.volume);
		Assert.Equal(1f, Get<MainMenuAudioManager>().rewardSound.volume);
		Start("MainMenu", () => Pref("StatsTotalCoins", 5));
		Assert.Equal("5", Get<MainMenu>().statsArrays[2].text);
	}

	[Fact]
	public void SettingsSlidersSaveVolumesAndEscapeCloses()
	{
		Start("MainMenu", Returning);
		var menu = Get<MainMenu>();
		Run("click MainMenu.OnClickMainMenuSettingsPanel");
		// Settings stores 99 and stats 98; Escape then closes that panel and resets the pref to 0
		// instead of raising the quit prompt.
		Assert.Equal(99, PlayerPrefs.GetInt("BackButton"));
		Assert.True(menu.settingsPanel.activeSelf && menu.settingsPanel.GetComponent<Image>().enabled);
		// Each slider saves its pref and sets the live source in the same step.
		Run("slider MainMenu.bgmSlider 0.3", "slider MainMenu.sfxSlider 0.2");
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("BGM"));
		Assert.Equal(0.3f, GameObject.Find("BGM").GetComponent<AudioSource>().volume);
		Assert.Equal(0.2f, PlayerPrefs.GetFloat("SFX"));
		Assert.Equal(0.2f, Get<MainMenuAudioManager>().Sfx.volume);
		Run("key Escape");
		Assert.Equal(0, PlayerPrefs.GetInt("BackButton"));
		Assert.False(menu.settingsPanel.GetComponent<Image>().enabled);
		Assert.Equal("SOff", menu.settingsPanel.transform.GetChild(0).GetComponent<Animator>().currentState);
		Assert.False(menu.quitPanel.activeSelf);
	}

	[Fact]
	public void StatsPanelOpensAndEscapeCloses()
	{
		Start("MainMenu", Returning);
		var menu = Get<MainMenu>();
		Run("click MainMenu.OnClickMainmenuStatsPanel");
		Assert.Equal(98, PlayerPrefs.GetInt("BackButton"));
		Assert.True(menu.statsPanel.activeSelf && menu.statsPanel.GetComponent<Image>().enabled);
		Run("key Escape");
		Assert.Equal(0, PlayerPrefs.GetInt("BackButton"));
		Assert.False(menu.statsPanel.GetComponent<Image>().enabled);
		Assert.False(menu.quitPanel.activeSelf);
	}

	[Fact]
	public void EscapeTogglesTheQuitPromptAndYesQuits()
	{
		Start("MainMenu", Returning);
		var quit = Get<MainMenu>().quitPanel;
		// With nothing open, Escape toggles the prompt and marks it 100; No also hides it and
		// resets BackButton to 0.
		Run("key Escape");
		Assert.True(quit.activeSelf);
		Assert.Equal(100, PlayerPrefs.GetInt("BackButton"));
		Run("key Escape");
		Assert.False(quit.activeSelf);
		Run("key Escape", "click MainMenu.OnClickQuitNo");
		Assert.False(quit.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("BackButton"));
		Run("click MainMenu.OnClickQuitYes");
		Assert.True(Application.hasQuit);
	}

	[Fact]
	public void FirstPlayShowsTheIntroAndContinueLoadsChapters()
	{
		Start("MainMenu", Returning);
		// Without IntroVideo, Play runs the intro and shows the continue panel instead of leaving;
		// PlayContinueGame then loads chapter selection.
		Run("click MainMenu.OnClickPlayButton", "wait 2");
		Assert.Contains("[movie] AnyaIntro.mp4", Log);
		Assert.True(Get<MainMenu>().continuPanel.activeSelf);
		Assert.Equal("MainMenu", Scene);
		Run("click MainMenu.PlayContinueGame", "wait 0.1");
		Assert.Equal("ChapterSelection", Scene);
	}

	[Theory]
	[InlineData("OnClickPlayButton", "ChapterSelection")]
	[InlineData("OnClickArmoryButton", "Armory")]
	public void LaterPlayAndArmoryLoadAfterOneSecond(string button, string scene)
	{
		Start("MainMenu", () => { Returning(); Pref("IntroVideo", 1); Pref("ArmourTabVal", 2); });
		// With IntroVideo set, the switch comes about a second after the click: still the menu at
		// 0.9 s, loaded by 1.1 s.
		Run("click MainMenu." + button, "wait 0.9");
		Assert.Equal("MainMenu", Scene);
		Assert.DoesNotContain("AnyaIntro", Log);
		Run("wait 0.2");
		Assert.Equal(scene, Scene);
		if (scene == "Armory") Assert.Equal(0, PlayerPrefs.GetInt("ArmourTabVal"));
	}

	[Fact]
	public void SocialRateUnlockAndReset()
	{
		Start("MainMenu", Returning);
		// UnlockAll should leave Subchapters 49 and MainChapters 1; ResetAll also deletes f1.0, so
		// the next start is a first run.
		Run("click MainMenu.ShowLeaderboard", "click MainMenu.ShowAchievements", "click MainMenu.OnClickRatemeButton", "click MainMenu.UnlockAll");
		Assert.Contains("Play Games: ShowLeaderboardUI", Log);
		Assert.Contains("Play Games: ShowAchievementsUI", Log);
		Assert.Contains("[url] market://details?id=com.example.game", Log);
		Assert.Equal(49, PlayerPrefs.GetInt("Subchapters"));
		Assert.Equal(1, PlayerPrefs.GetInt("MainChapters"));
		Run("click MainMenu.ResetAll");
		Assert.False(PlayerPrefs.HasKey("Subchapters") || PlayerPrefs.HasKey("f1.0"));
	}

	[Fact]
	public void DailyRewardClaimStartsTheCountdown()
	{
		Start("MainMenu", Returning);
		var daily = Get<RewardSetup>();
		Assert.Equal("Collect Reward", daily.HourInfo.text);
		// A claim schedules a notification 86400 s (24 h) ahead, so a moment later the countdown
		// reads 23 h : 59 m.
		Run("click RewardSetup.ClaimReward", "wait 0.1");
		Assert.Contains("LocalNotification: #1 in 86400 s", Log);
		Assert.False(daily.rewardButton.interactable);
		Assert.StartsWith("23 h : 59 m", daily.HourInfo.text);
		Assert.Equal(1, PlayerPrefs.GetInt("HourRewards"));
		Run("click RewardSetup.FB", "click RewardSetup.OpenSupport");
		Assert.Contains("[url] https://social.example/studiogames/", Log);
		Assert.Contains("[url] mailto:support@studio.example?subject=", Log);
	}

	[Theory]
	[InlineData(-5, true)]
	[InlineData(90, false)]
	public void SavedRewardTimeDecidesWhetherItCanBeClaimed(int minutes, bool claimable)
	{
		Start("MainMenu", () =>
		{
			Returning(); Pref("HourRewards", 1);
			// RewardHour holds DateTime.ToBinary text. A time 5 minutes past is claimable and
			// restarts the 24 h count. A time 90 minutes ahead blocks the claim and, less the
			// elapsed moment, reads 1 h : 29 m.
			PlayerPrefs.SetString("RewardHour", DateTime.Now.AddMinutes(minutes).ToBinary().ToString());
		});
		var daily = Get<RewardSetup>();
		Run("wait 0.1", "click RewardSetup.ClaimReward");
		Assert.Equal(claimable, Log.Contains("LocalNotification"));
		Assert.StartsWith(claimable ? "23 h : 59 m" : "1 h : 29 m", daily.HourInfo.text);
		Assert.False(daily.rewardButton.interactable);
	}

	[Fact]
	public void RewardGemsAreAddedAndThePanelClosesStepByStep()
	{
		Start("MainMenu", () => { Returning(); Pref("TotalGems", 100); });
		Assert.Equal(100, PlayerPrefs.GetInt("TotalGems"));
		Run("click RewardSetup.ClaimReward", "wait 0.1");
		var gems = Get<RewardGemScript>();
		// The reward is a multiple of 10 from 20 to 150, saved into TotalGems before any collect
		// click.
		int val = int.Parse(gems.gemRewardText.text);
		Assert.True(val >= 20 && val <= 150 && val % 10 == 0);
		Assert.Equal(100 + val, PlayerPrefs.GetInt("TotalGems"));
		// Gems hide one by one: at 0.5 s the first is gone but the fifth remains, and by 2 s the
		// panel is shut.
		Run("click RewardGemScript.CollectRewardGems", "wait 0.5");
		Assert.False(gems.gems[0].activeSelf);
		Assert.True(gems.gems[4].activeSelf);
		Run("wait 1.5");
		Assert.False(gems.panelRerward.activeSelf);
		Assert.True(gems.rewaradButton.activeSelf && gems.collectReward1.activeSelf);
	}

	[Fact]
	public void TheDelayedCloseClosesTheRewardPanel()
	{
		Start("MainMenu", Returning);
		Run("click RewardSetup.ClaimReward", "wait 0.1", "click RewardGemScript.DelayCloseRewardpanel", "wait 5");
		Assert.False(Get<RewardGemScript>().panelRerward.activeSelf);
	}

	[Fact]
	public void ReturningToTheMenuKeepsTheFirstMusic()
	{
		Start("MainMenu", Returning);
		GameObject bgm = GameObject.Find("BGM");
		SceneManager.LoadScene("MainMenu");
		Run("wait 0.1");
		Assert.Equal("MainMenu", Scene);
		// Single fails if the reload leaves a second BGM object, and the new MainMenu must reuse
		// the old source.
		Assert.Same(bgm, Engine.SceneObjects().Single(g => g.name == "BGM"));
		Assert.Same(bgm.GetComponent<AudioSource>(), Get<MainMenu>().bgmManager);
	}
}
