/*
 * Plays levels through swipes, taps, waits and animation events sent by the test, then checks the
 * hero, GameManager, LevelUIManager and the saved prefs. Most tests use Play, which marks the
 * tutorial slide as seen so the hero runs at once; Start leaves the slide up and the hero still.
 * Distances are reached with RunTo, which turns a target z into seconds at 7 units a second.
 * Events such as HeroDeathShow or EndHeroJumpHigh must be sent by hand before the next step
 * happens.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The levels, on the example's one track (see example/Scenes.Levels.cs): the hero runs 7 units a
/// second from z 0 in the middle lane; the right lane is clear up to LevelEnd at z 200. The
/// soldiers (job 25) are tested in VillainTests, beside their builder.
/// </summary>
public class LevelTests : GameTest
{
	static GameManager GM { get { return Get<GameManager>(); } }
	static LevelUIManager UI { get { return Get<LevelUIManager>(); } }

	/// <summary>Runs on until the hero is at z (at 7 units a second).</summary>
	void RunTo(float z) { Run("wait " + ((z - Z) / 7f).ToString(CultureInfo.InvariantCulture)); }

	/// <summary>Runs into Chopper1 in the middle lane after the checkpoint, and the failed panel opens.</summary>
	void DieAfterCheckPoint()
	{
		// The hero moves out of the middle lane at once, then returns to it at z 80, past the
		// checkpoint.
		Run("swipe right");
		// From z 0 this waits 80 / 7 ≈ 11.43 s. The invariant culture keeps the decimal point a
		// dot whatever the locale.
		RunTo(80);
		Run("swipe left", "wait 3", "event Hero TimeScaleChange", "event Hero HeroDeathShow", "wait 1.1");
	}

	[Fact]
	public void StartShowsTheSlideThenTheHeroRuns()
	{
		// HeroArmory 2 dresses the hero in Outfit2. Until the slide is closed the hero stands
		// still; a second after, it has passed z 6 and BackButton is 8.
		Start("J1", () => Pref("HeroArmory", 2));
		Assert.True(Shown("SlideSwipes") && Shown("PrisonLight") && !Shown("MountainLight"));
		Assert.Equal("Outfit2", Hero.heroArmoryMaterial.mainTexture.name);
		Assert.Equal(0, Hero.heroMoveSpeed);
		Run("click GameManager.OnCloseTutSlidePanels", "wait 1");
		Assert.True(Z > 6 && UI.levelEndSlider.value > 0.03f && !Shown("SlideSwipes"));
		Assert.Equal(8, Int("BackButton"));
	}

	[Theory]
	[InlineData("J12", "SlideVillain")]
	[InlineData("J19", "SlideJumps")]
	[InlineData("M26", "SlideMountain")]
	[InlineData("J2", null)]
	public void EachChapterStartHasItsSlide(string scene, string slide)
	{
		// The chapter openings J12, J19 and M26 show a slide and J2 shows none. Only M26 lights
		// the mountain.
		Start(scene);
		Assert.Equal(slide != null, GM.isTutSlideOn);
		if (slide != null) Assert.True(Shown(slide));
		Assert.Equal(scene == "M26", Shown("MountainLight"));
	}

	[Fact]
	public void SwipesSteerJumpAndSlideAndATapAttacks()
	{
		Play("J1");
		// At z 10.5 a left swipe leaves x at 0, while a right one moves the hero to the lane at
		// 2.2.
		RunTo(10.5f);
		Run("swipe left", "wait 0.3");
		Assert.Equal(0, Hero.transform.position.x);
		Run("swipe right", "wait 0.5");
		Assert.Equal(2.2f, Hero.transform.position.x);
		// A jump shrinks the collider to 0.8 and a slide to 0.6, each until its reset event. A tap
		// stops the hero to attack until EndAttack.
		Run("swipe up", "wait 0.3");
		Assert.Equal(0.8f, Hero.heroCollider.height);
		Run("event Hero ResetJumpColliderValue", "swipe down");
		Assert.Equal(0.6f, Hero.heroCollider.height);
		Run("event Hero ResetSlideColliderValue", "tap");
		Assert.True(Hero.isHeroStoped && Hero.isHeroInActionMode);
		Run("event Hero EndAttack", "wait 0.5");
		Assert.Equal("HeroRun", Hero.heroAnimator.currentState);
		Assert.False(Hero.isHeroStoped);
	}

	[Fact]
	public void NoAttackWhileThePrisonVillainChases()
	{
		// In J12 the villain chase is on, so a tap starts no attack.
		Play("J12");
		Run("wait 0.5", "tap");
		Assert.False(Hero.isHeroInActionMode);
	}

	[Theory]
	[InlineData(5f, "10")]
	[InlineData(0f, "5")]
	public void CoinsCountAndTheMagnetDrawsTheSideCoinsForItsTime(float magnetTime, string coins)
	{
		// By z 45 the magnet's 5 seconds draw in the side coins for 10, where the lane alone gives
		// 5. The saved stat matches the label.
		Play("J1", () => PlayerPrefs.SetFloat("MagnetTimer", magnetTime));
		RunTo(45);
		Assert.Equal(coins, UI.coin.text);
		Assert.Equal(int.Parse(coins), Int("StatsTotalCoins"));
	}

	[Fact]
	public void TheShieldPassesObstaclesAndTakesTheJumpZoneByItself()
	{
		// The hero takes the right lane to 134, then returns to the middle. The 5-second shield
		// carries it through obstacles to z 158 alive and takes the jump zone by itself to z 172.
		// After EndHeroJumpHigh the shield ends, physics resumes and the run goes on past 180.
		Play("J1", () => PlayerPrefs.SetFloat("ShieldTimer", 5));
		Run("swipe right");
		RunTo(134);
		Run("swipe left");
		RunTo(158);
		Assert.True(GM.shieldPowerup && !Hero.isHeroDead);
		Run("wait 0.5");
		Assert.Equal("JumpHigh", Hero.heroAnimator.currentState);
		Assert.Equal(172, Z);
		Run("event Hero EndHeroJumpHigh", "wait 2");
		Assert.False(GM.shieldPowerup || Hero.heroRigidbody.isKinematic);
		Assert.Equal("HeroRun", Hero.heroAnimator.currentState);
		Assert.True(Z > 180 && !Hero.isHeroDead);
	}

	[Fact]
	public void HittingAnObstacleFailsTheRunAndTheCountdownCostsALife()
	{
		Play("J1");
		// In the middle lane the hero hits an obstacle within 7.5 s, at about z 52.
		Run("wait 7.5");
		Assert.True(Hero.isHeroDead);
		Run("event Hero TimeScaleChange", "event Hero HeroDeathShow", "wait 1.1");
		// The continue countdown starts at 10. When it runs out, the back-to-menu panel shows and
		// a life is spent, 5 → 4.
		Assert.Equal("10", UI.continuePanelTimer.text);
		Assert.Equal(1, Int("HeroTotalDeath"));
		Assert.True(Int("StatsTotalRunDistance") > 40);
		Run("wait 11.5");
		Assert.True(Shown("PanelBackToMenu"));
		Assert.Equal(4, Int("LIVES_LEFT"));
		Run("click LevelUIManager.OnClickBackToMenu");
		Assert.Equal("ChapterSelection", Scene);
	}

	[Fact]
	public void RunningIntoTheGapIsAFall()
	{
		Play("J1");
		Run("swipe right");
		// In the middle lane between z 112 and 127 the hero falls into the gap: death state,
		// failed panel and a levelDead event.
		RunTo(112);
		Run("swipe left");
		RunTo(127);
		Run("wait 1.1");
		Assert.Equal("HeroDeath", Hero.heroAnimator.currentState);
		Assert.True(Shown("PanelLevelFailed"));
		Assert.Contains("levelDead", Log);
	}

	[Fact]
	public void ContinueWithGemsRestartsAtTheCheckPoint()
	{
		Play("J1", () => Pref("TotalGems", 50));
		DieAfterCheckPoint();
		// A second tap during the continue's delay takes nothing more.
		Run("click LevelUIManager.OnClickOpenContinuePanel", "click GameManager.OnClickContinueCheckPoint 10", "click GameManager.OnClickContinueCheckPoint 10", "wait 1.1");
		// The hero is back at the checkpoint, z 73, for one charge of 10 gems (50 → 40), with a
		// count from 3. It runs again once the count ends.
		Assert.Equal(73, Z);
		Assert.Equal("3", GM.checkpointCounterText.text);
		Assert.Equal(40, Int("TotalGems"));
		Run("wait 3.5");
		Assert.True(Z > 75 && !Hero.isHeroDead);
		Assert.Equal("HeroRun", Hero.heroAnimator.currentState);
		Assert.Equal(8, Int("BackButton"));
	}

	[Fact]
	public void ShortOfGemsTheContinueOpensTheGemWarning()
	{
		// 5 gems cannot pay 10, so the warning opens (BackButton 13). Retry at 10 is refused, and
		// at 5 it spends everything and restarts the level from z 0.
		Play("J1", () => Pref("TotalGems", 5));
		DieAfterCheckPoint();
		Run("click LevelUIManager.OnClickOpenContinuePanel", "click GameManager.OnClickContinueCheckPoint 10");
		Assert.True(Shown("PanelGemWarning"));
		Assert.Equal(13, Int("BackButton"));
		Run("click LevelUIManager.OnClickRetryUsingGems 10");
		Assert.Equal(5, Int("TotalGems"));
		Run("click LevelUIManager.OnClickRetryUsingGems 5");
		Assert.Equal(0, Int("TotalGems"));
		Assert.Equal(0, Z);
	}

	[Fact]
	public void AWatchedAdContinues()
	{
		Play("J1");
		DieAfterCheckPoint();
		// A watched ad continues from the checkpoint at z 73, as gems would.
		Run("click LevelUIManager.OnClickOpenContinuePanel", "click SceneAdManager.WatchAdtoContinue", "wait 2.2");
		Assert.Contains("test ad shown", Log);
		Assert.Equal(73, Z);
	}

	[Fact]
	public void PanelsAndTheBackKeyWalkTheBackStates()
	{
		// No lives are left and one was just lost, so Retry later opens the no-lives panel.
		Play("J1", () => { Pref("LIVES_LEFT", 0); PlayerPrefs.SetString("LOST_LIFE_TIME", DateTime.Now.ToBinary().ToString()); });
		// Escape pauses, with state 9 and time stopped; a second Escape resumes, with state 8.
		Run("wait 0.5", "key Escape");
		Assert.True(Shown("PanelPause") && Time.timeScale == 0);
		Assert.Equal(9, Int("BackButton"));
		Run("key Escape");
		Assert.Equal(8, Int("BackButton"));
		Assert.Equal(1, Time.timeScale);
		Run("click LevelUIManager.OnClickOpenSettingsPanel", "key Escape", "click LevelUIManager.OnClickOpenPauseDecisionPanel");
		Assert.True(!Shown("PanelSettings") && Shown("PanelPauseDecision"));
		// The shop opened from the pause decision panel is state 14. With no paid purchase queued
		// the buy fails and its button is enabled again. Escape then returns to state 12.
		Run("key Escape", "click LevelUIManager.OnClickOpenInAppPanel");
		Assert.Equal(14, Int("BackButton"));
		Run("click IAPManager.BuySmallGems");
		Assert.Contains("Purchase failed: smallgems", Log);
		Assert.True(Get<IAPManager>().inAppButtons[0].interactable);
		Run("key Escape");
		Assert.True(!Shown("PanelInApp") && Int("BackButton") == 12);
		Run("click LevelUIManager.OnClickRetry");
		Assert.True(Shown("PanelNoLives") && Int("BackButton") == 15);
		Run("key Escape");
		Assert.False(Shown("PanelNoLives"));
	}

	[Theory]
	[InlineData(0, 1)]
	[InlineData(5, 5)]
	public void ReachingTheLevelEndSavesProgressAndShowsTheWinnings(int saved, int expected)
	{
		// Progress only rises: 0 becomes 1 for J1, and 5 stays 5.
		Play("J1", () =>
		{
			Pref("Subchapters", saved); Pref("TotalCoins", 100); Pref("TotalGems", 50);
			Pref("TempPrizeVal", 12); Pref("TempLivesVal", 1); Pref("LIVES_LEFT", 3);
			PlayerPrefs.SetString("LOST_LIFE_TIME", DateTime.Now.ToBinary().ToString());
		});
		// In the clear right lane, 30 s at 7 units a second passes LevelEnd at z 200.
		Run("swipe right", "wait 30");
		Assert.Equal(expected, Int("Subchapters"));
		Assert.True(Int("StatsTotalRunDistance") > 150 && Int("StatsContTotalRunDistanceDeath") > 150);
		Assert.False(Shown("PanelLevelCompleted"));
		// The completed panel shows 2 s later: 100 + 5 coins, 50 + the staged 12 gems, and 3 + the
		// staged 1 life.
		Run("wait 2");
		Assert.Equal("105", UI.LevelCompTotCoins.text);
		Assert.Equal("62", UI.LevelCompTotGems.text);
		Assert.Equal("4 / 5", Get<LifeManagerScript>().livesText.text);
		Assert.Contains("Social: ReportScore 1", Log);
		Assert.Contains("levelCompleted", Log);
	}

	[Fact]
	public void AScreenshotIsPreviewedSharedAndClosed()
	{
		Play("J1");
		// The HUD hides for the capture. A flash follows at about 0.45 s and the preview 0.2 s
		// later, with the hero stopped and the HUD back.
		Run("wait 0.5", "click NativeShare.CaptureImg");
		Assert.False(Shown("HUD"));
		Assert.Contains("[screenshot]", Log);
		Run("wait 0.45");
		Assert.True(Shown("PanelFlash"));
		Run("wait 0.2");
		Assert.True(Shown("PanelScreenshot") && Shown("HUD") && Hero.heroMoveSpeed == 0);
		Assert.Equal(1, Get<RawImage>().texture.width);
		// Sharing passes the text to the platform. Closing the preview restarts the run at speed 7
		// with input on.
		Run("click NativeShare.ShareScreenshotWithText Beat this", "wait 0.2");
		Assert.Contains("\"Beat this\"", Log);
		Assert.Contains("startActivity", Log);
		Run("click NativeShare.CloseSharePanel", "wait 0.4");
		Assert.False(Shown("PanelScreenshot"));
		Assert.True(Hero.heroMoveSpeed == 7 && GM.inputManager.enabled);
	}

	[Fact]
	public void PerFrameScriptsRunAndTheEditorHelpersWork()
	{
		Play("J1");
		// The coin icon's sprite changes between two reads 0.1 s apart.
		Image coin = GameObject.Find("CoinIcon").GetComponent<Image>();
		Run("wait 0.1");
		string first = coin.sprite.name;
		Run("wait 0.1");
		Assert.NotEqual(first, coin.sprite.name);
		Run("swipe right");
		RunTo(95);
		// By z 95, Chopper1 has moved toward the hero, below z 105, and the water, river and
		// signboard have scrolled or turned.
		Assert.True(GameObject.Find("Chopper1").transform.position.z < 105);
		Assert.True(GameObject.Find("Water").GetComponent<Renderer>().material.mainTextureOffset.x > 1);
		Assert.True(GameObject.Find("River").GetComponent<Renderer>().materials[1].mainTextureOffset.y > 0.5f);
		Assert.True(GameObject.Find("Signboard").transform.eulerAngles.y > 90);
		// Camera angles are zeroed so that CamSet's 15° tilt on x shows. lostLife takes one life
		// from 5.
		Camera.main.transform.eulerAngles = Vector3.zero;
		Run("click GameObjectFind.AssignVal", "click TempInst.CreateInst", "click CamInitScript.CamSet", "click LifeManagerScript.lostLife");
		Assert.Equal(15, Camera.main.transform.eulerAngles.x, 3);
		Assert.True(GameObject.Find("Spike_Pe1").GetComponent<AudioSource>().loop);
		Assert.True(!Shown("IdleMarker") && Shown("SoldierIdle(Clone)"));
		Assert.Equal(4, Int("LIVES_LEFT"));
	}
}
