/*
 * Runs the ChapterSelection scene: chapter and level buttons, the prize panel, lives, ads, the
 * shop and back navigation. Progress comes from saved prefs. Subchapters counts finished levels
 * and MainChapters the highest open chapter, so seeding them before Start decides which buttons
 * are open. BackButton records the back state: 3 on the chapter list, 4 on a chapter map and
 * higher numbers for panels opened from them. Escape returns to the state below.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChapterSelectionTests : GameTest
{
	static MainMenuUIManager Ui { get { return Get<MainMenuUIManager>(); } }
	/// <summary>
	/// Levels are numbered from 1, so level n is subChapters[n − 1].
	/// </summary>
	static Button Level(int n) { return Ui.subChapters[n - 1].GetComponent<Button>(); }
	/// <summary>
	/// Saves the lives left and a loss time that many seconds in the past, stored as
	/// DateTime.ToBinary text. The life timer then acts as if the last life was lost that long ago.
	/// </summary>
	static void LostLifeAgo(int lives, int seconds)
	{
		Pref("LIVES_LEFT", lives);
		PlayerPrefs.SetString("LOST_LIFE_TIME", DateTime.Now.AddSeconds(-seconds).ToBinary().ToString());
	}

	// Job 10
	[Fact]
	public void StartSeedsTotalsShowsProgressAndPopups()
	{
		Start("ChapterSelection", () =>
		{
			// A saved 5 gems with BfrGems 1 shows as 55 and moves BfrGems to 2, where a fresh
			// start shows 50. The second visit below still shows 55, so the gems are not added
			// again.
			Pref("Subchapters", 10); Pref("TotalCoins", 1000); Pref("BfrGems", 1); Pref("TotalGems", 5);
			PlayerPrefs.SetFloat("prisonMapLeft", -300f);
		});
		Assert.Equal(3, PlayerPrefs.GetInt("BackButton"));
		Assert.Equal("55", Ui.totalGemsCount.text);
		Assert.Equal("1000", Ui.totalCoinsCount.text);
		Assert.Equal(10, PlayerPrefs.GetInt("TotalLives"));
		Assert.Equal(2, PlayerPrefs.GetInt("BfrGems"));
		// MainChapters is unset, so only chapter 0 is open. With 10 levels done, level 10 shows as
		// finished, 11 is open and 12 stays locked.
		Assert.True(Ui.MainChapters[0].GetComponent<Button>().interactable);
		Assert.False(Ui.MainChapters[1].GetComponent<Button>().interactable);
		Assert.True(Ui.lockPic[1].gameObject.activeSelf);
		Assert.Equal(Ui.FinishedSubImage, Level(10).GetComponent<Image>().sprite);
		Assert.True(Level(11).interactable);
		Assert.NotEqual(Ui.FinishedSubImage, Level(11).GetComponent<Image>().sprite);
		Assert.False(Level(12).interactable);
		// The map's saved scroll position is restored, and with 10 finished levels the rate prompt
		// shows, which a fresh start does not.
		Assert.Equal(-300f, Ui.PrisonContent.anchoredPosition.x);
		Assert.True(Ui.rateusPanel.activeSelf);

		// The start popup comes up about 3 seconds in: it is not there at 2.9 s and is shown by
		// 3.1 s.
		Run("wait 2.9");
		Assert.False(Ui.panelInitPopup.activeSelf);
		Run("wait 0.2");
		Assert.True(Ui.panelInitPopup.activeSelf);
		Assert.True(Ui.panelarmoryPopup.activeSelf);

		// Continued and seen once: neither popup comes back on the next visit.
		Run("click MainMenuUIManager.EndInitPopupPanel");
		Assert.False(Ui.panelInitPopup.activeSelf);
		Start("ChapterSelection");
		Run("wait 3.5");
		Assert.False(Ui.panelInitPopup.activeSelf);
		Assert.False(Ui.panelarmoryPopup.activeSelf);
		Assert.Equal("55", Ui.totalGemsCount.text);
	}

	[Fact]
	public void FreshStartSeedsDefaultTotalsAndNoPrompts()
	{
		Start("ChapterSelection");
		Run("wait 3.5");
		// Nothing saved: 50 gems, 0 coins, 10 total lives, and only level 1 playable.
		Assert.Equal("50", Ui.totalGemsCount.text);
		Assert.Equal("0", Ui.totalCoinsCount.text);
		Assert.Equal(10, PlayerPrefs.GetInt("TotalLives"));
		Assert.True(Level(1).interactable);
		Assert.False(Level(2).interactable);
		Assert.False(Ui.rateusPanel.activeSelf);
		Assert.False(Ui.panelarmoryPopup.activeSelf);
	}

	// Job 11
	[Fact]
	public void ChaptersOpenTheirMapsAndBackGoesToTheMapThenTheMenu()
	{
		Start("ChapterSelection", () => Pref("MainChapters", 1));
		// Escape is ignored while the chapter buttons come in, so MainMenu does not load.
		Run("key Escape", "wait 2");   // held back while the chapters come in
		Assert.DoesNotContain("loading MainMenu", Log);

		// Chapter 0 opens map "J" with BackButton 4. Escape closes it within 4 seconds without
		// leaving the scene.
		Run("click MainMenuUIManager.OnClickChapterButton 0", "wait 2.5");
		Assert.True(Ui.subLevelMenus[0].activeSelf);
		Assert.Equal("J", PlayerPrefs.GetString("chapterName"));
		Assert.Equal(4, PlayerPrefs.GetInt("BackButton"));
		Run("key Escape", "wait 4");
		Assert.False(Ui.subLevelMenus[0].activeSelf);
		Assert.Equal("ChapterSelection", Scene);

		Run("click MainMenuUIManager.OnClickChapterButton 1", "wait 2.5");
		Assert.True(Ui.subLevelMenus[1].activeSelf);
		Assert.Equal("M", PlayerPrefs.GetString("chapterName"));
		Run("click MainMenuUIManager.OnClickBackButtonToHome", "wait 5");
		Assert.False(Ui.subLevelMenus[1].activeSelf);

		// Chapter 2 shows a coming-soon notice for about 2 seconds. Escape from the chapter list
		// then loads MainMenu.
		Run("click MainMenuUIManager.OnClickChapterButton 2");
		Assert.True(Ui.comingsoon.activeSelf);
		Run("wait 2.1");
		Assert.False(Ui.comingsoon.activeSelf);
		Run("key Escape", "wait 2");
		Assert.Contains("[scene] loading MainMenu", Log);
	}

	// Job 12
	[Fact]
	public void LevelButtonStagesItsPrizeAndPlayLoadsTheLevel()
	{
		Start("ChapterSelection", () => Pref("Subchapters", 3));
		Run("wait 2", "click MainMenuUIManager.OnClickChapterButton 0", "wait 3");
		// With 3 levels done, index 1 is already finished. Its 12 gems show at alpha 0.1 and no
		// prize is staged.
		Run("click SubChapterSelection.OpenPrizePanel 1");
		Assert.True(Ui.levelSelectionPanel.activeSelf);
		Assert.Equal(7, PlayerPrefs.GetInt("BackButton"));
		Assert.Equal("12", Ui.gemsCount.text);
		Assert.Equal(0.1f, Ui.gemsCount.color.a, 3);
		Assert.Equal(0, PlayerPrefs.GetInt("TempPrizeVal"));

		// Index 4 is the next level to play. Its 15 gems and 1 life are staged in TempPrizeVal and
		// TempLivesVal, and Play loads J5 (index + 1), with analytics reporting level 5 and 5
		// lives.
		Run("click SubChapterSelection.OpenPrizePanel 4");
		Assert.Equal("15", Ui.gemsCount.text);
		Assert.Equal("1", Ui.livesCount.text);
		Assert.Equal(1f, Ui.gemsCount.color.a);
		Assert.Equal(15, PlayerPrefs.GetInt("TempPrizeVal"));
		Assert.Equal(1, PlayerPrefs.GetInt("TempLivesVal"));

		Run("click SubChapterSelection.PlayScene", "wait 0.5");
		Assert.Contains("Analytics: levelStart {levelnumber=5, life=5", Log);
		Assert.Contains("[scene] loading J5", Log);
	}

	[Fact]
	public void ASubChapterButtonLoadsTheOpenChaptersFirstLevel()
	{
		Start("ChapterSelection", () => Pref("HeroHealth", 10));
		// A sub-chapter button skips the prize panel and loads the chapter's first level, J1.
		Run("wait 2", "click MainMenuUIManager.OnClickChapterButton 0", "wait 1", "click MainMenuUIManager.OnClickSubChapterButton 0", "wait 1");
		Assert.Equal("J1", Scene);
	}

	[Fact]
	public void WithNoLivesPlayOpensTheNoLivesPanelWhichCloses()
	{
		// No lives are left, lost a second ago, so none has come back yet. Play opens the no-lives
		// panel (BackButton 20) instead of loading, and Escape closes it and returns to state 3.
		Start("ChapterSelection", () => LostLifeAgo(0, 1));
		Run("wait 2", "click MainMenuUIManager.OnClickChapterButton 0", "wait 3");
		Run("click SubChapterSelection.OpenPrizePanel 0", "click SubChapterSelection.PlayScene", "wait 1");
		Assert.True(Ui.panelNoLives.activeSelf);
		Assert.False(Ui.levelSelectionPanel.activeSelf);
		Assert.Equal(20, PlayerPrefs.GetInt("BackButton"));
		Assert.DoesNotContain("loading J", Log);
		Run("key Escape");
		Assert.False(Ui.panelNoLives.activeSelf);
		Assert.Equal(3, PlayerPrefs.GetInt("BackButton"));
	}

	// Job 13
	[Fact]
	public void AnAdStartsTheLevelAndTheSkippableAdPlaysOnce()
	{
		// SHOWSKIPADD 1 plays the video ad once at start and is reset to 0.
		Start("ChapterSelection", () => { Pref("SHOWSKIPADD", 1); Pref("MainChapters", 1); });
		Assert.Contains("Ads: test ad shown (zone video)", Log);
		Assert.Equal(0, PlayerPrefs.GetInt("SHOWSKIPADD"));

		// Chapter 1's index 25 is level M26. With internet, its panel offers both the ad and gems.
		Run("wait 2", "click MainMenuUIManager.OnClickChapterButton 1", "wait 3", "click SubChapterSelection.OpenPrizePanel 25");
		var video = Get<VideoCheck>();
		Assert.True(video.WatchVideo.activeSelf);
		Assert.True(video.UseGems.activeSelf);
		Assert.False(video.useGemsNoInternet.activeSelf);

		// Watching the rewarded ad loads M26 and leaves the 50 gems untouched.
		Run("click AdManager.WatchAdStart", "wait 0.5");
		Assert.Contains("Ads: test ad shown (zone rewardedVideo)", Log);
		Assert.Contains("[scene] loading M26", Log);
		Assert.Equal(50, PlayerPrefs.GetInt("TotalGems"));
	}

	[Fact]
	public void PlayWithGemsSpendsThemAndDoesNothingWhenShort()
	{
		Start("ChapterSelection");
		Run("wait 2", "click MainMenuUIManager.OnClickChapterButton 0", "wait 3", "click SubChapterSelection.OpenPrizePanel 0");
		// 60 is more than the 50 gems, so nothing happens. 20 is paid, leaving 30, and J1 loads.
		Run("click SubChapterSelection.PlaySceneUsingGem 60", "wait 0.5");
		Assert.Equal(50, PlayerPrefs.GetInt("TotalGems"));
		Assert.DoesNotContain("loading J", Log);
		Run("click SubChapterSelection.PlaySceneUsingGem 20", "wait 0.5");
		Assert.Equal(30, PlayerPrefs.GetInt("TotalGems"));
		Assert.Contains("[scene] loading J1", Log);
	}

	// Job 14
	[Fact]
	public void ShopSettingsAndRatePromptFromTheMap()
	{
		Start("ChapterSelection", () => Pref("Subchapters", 20));
		// The 1000 option is refused with only 50 gems. The 250 coin option and the 100 gem pack
		// then leave 250 coins and 125 gems.
		Run("wait 2", "click MainMenuUIManager.GoldPurchase 1000");
		Assert.Equal(0, PlayerPrefs.GetInt("TotalCoins"));
		Run("click MainMenuUIManager.GoldPurchase 250", "click MainMenuUIManager.GemsPurchase 100", "click MainMenuUIManager.OnClickCloseInAppPanel");
		Assert.Equal("250", Ui.totalCoinsCount.text);
		Assert.Equal("125", Ui.totalGemsCount.text);

		Run("click MainMenuUIManager.OnClickSettingsPanel", "slider MainMenuUIManager.settingsBgmSlider 0.3");
		// Settings raises BackButton by 2, from the list (3 → 5) and from a map (4 → 6), and
		// Escape lowers it back. Once closed, the panel's image is disabled.
		Assert.Equal(5, PlayerPrefs.GetInt("BackButton"));
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("BGM"));
		Assert.Equal(0.3f, BGMCont.Instance.GetComponent<AudioSource>().volume);
		Run("key Escape");
		Assert.Equal(3, PlayerPrefs.GetInt("BackButton"));
		Assert.False(Ui.settingsPanel.GetComponent<Image>().enabled);
		Run("click MainMenuUIManager.OnClickChapterButton 0", "wait 2.5", "click MainMenuUIManager.OnClickSettingsPanel");
		Assert.Equal(6, PlayerPrefs.GetInt("BackButton"));
		Run("key Escape");
		Assert.Equal(4, PlayerPrefs.GetInt("BackButton"));

		// With 20 finished levels the rate prompt shows. Yes opens the store link and saves rate
		// as 1. Opening the armory at tab 2 saves ArmourTabVal for that scene.
		Assert.True(Ui.rateusPanel.activeSelf);
		Run("click MainMenuUIManager.OnRateUsYesClicked");
		Assert.Contains("market://details?id=", Log);
		Assert.Equal(1, PlayerPrefs.GetInt("rate"));
		Run("click MainMenuUIManager.OpenArmoryScene 2");
		Assert.Equal(2, PlayerPrefs.GetInt("ArmourTabVal"));
		Assert.Contains("[scene] loading Armory", Log);
	}

	// Job 15
	[Fact]
	public void LivesShowACountdownAndComeBackEvery121Seconds()
	{
		// The loss was 150 seconds ago and one life returns every 121 seconds: 3 + 1 = 4 lives,
		// and 150 − 121 = 29 seconds into the next leaves 92 s, 01:32, or 01:31 if a second ticks
		// over.
		Start("ChapterSelection", () => LostLifeAgo(3, 150));
		var lives = Get<LifeManagerScript>();
		Assert.Equal("4 / 5", lives.livesText.text);
		Assert.Matches("^01:3[12]$", lives.lifeTime.text);
		Assert.True(lives.lifeTime.gameObject.activeSelf);
	}

	[Fact]
	public void LivesNeverGoAboveFive()
	{
		// 1000 seconds would return 8 lives, but the count stops at 5 and the timer hides.
		// GiveLives cannot push past 5 either.
		Start("ChapterSelection", () => LostLifeAgo(3, 1000));
		Run("wait 0.1");
		var lives = Get<LifeManagerScript>();
		Assert.Equal("5 / 5", lives.livesText.text);
		Assert.False(lives.lifeTime.gameObject.activeSelf);
		Run("click LifeManagerScript.GiveLives 3");
		Assert.Equal(5, PlayerPrefs.GetInt("LIVES_LEFT"));
	}
}
