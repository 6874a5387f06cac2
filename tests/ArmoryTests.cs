/*
 * Drives the Armory scene through text commands and checks what its managers leave in PlayerPrefs
 * and on screen. Each test seeds prefs in the Start callback, which are saved before the scene
 * loads. It then waits a second so the scene's start-up has run before reading ArmorSceneManager,
 * ArmoryManager, SpecialManager or IAPManager through Get. Purchases are checked both ways: the
 * saved total and the label showing it must agree.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ArmoryTests : GameTest
{
	/// <summary>
	/// Tests the object's own active flag, not whether its parents are active, so a button counts
	/// as shown even inside a hidden panel.
	/// </summary>
	static bool On(Component c) { return c.gameObject.activeSelf; }

	// 16
	[Fact]
	public void StartReadsTabTotalsVolumesAndSavedOutfits()
	{
		Start("Armory", () =>
		{
			// ArmourTabVal picks the opening tab and ArmoryCurrentSelection the worn outfit. In
			// ArmoryPurchased a '1' marks an outfit still locked, so "0001" leaves only outfit 3
			// locked.
			Pref("ArmourTabVal", 1);
			Pref("ArmoryCurrentSelection", 2);
			PlayerPrefs.SetString("ArmoryPurchased", "0001");
			PlayerPrefs.SetFloat("BGM", 0.4f);
		});
		var ui = Get<ArmorySceneUI>();
		// Checked before any wait: the background panel only comes on once the scene has run.
		Assert.False(ui.armoryBgPanel.activeSelf);
		Run("wait 1");
		var scene = Get<ArmorSceneManager>();
		var outfits = Get<ArmoryManager>();
		Assert.Equal(1, PlayerPrefs.GetInt("BackButton"));
		Assert.Equal(new[] { false, true, false, false }, scene.panels.Select(p => p.activeSelf));
		Assert.Same(scene.imageOn, scene.tabSelectionImages[1].sprite);
		// No coin or gem totals are saved, so the scene shows its starting 50 gems and 0 coins.
		Assert.Equal("50", scene.totGems.text);
		Assert.Equal("0", scene.totCoins.text);
		// The saved BGM volume reaches the music source, while effects stay at full volume with no
		// saved value.
		Assert.Equal(0.4f, BGMCont.Instance.GetComponent<AudioSource>().volume);
		Assert.Equal(1f, scene.soundManager.Sfx.volume);
		Assert.True(ui.armoryBgPanel.activeSelf && ui.armoryPrizePanel.activeSelf && ui.armoryCameraHero.activeSelf);
		Assert.False(ui.armoryCameraHero.GetComponent<Animator>().enabled);
		Assert.Equal(new[] { false, false, false, true }, outfits.buttonLockArmory.Select(On));
		Assert.Equal(new[] { false, false, true, false }, outfits.currentSelectedImage.Select(On));
		Assert.Same(outfits.heroTextures[2], outfits.hero.mainTexture);
		Assert.Equal("5000", outfits.armoryPurchaseVal[3].text);
	}

	// 17
	[Fact]
	public void OutfitsPreviewBuySelectAndTabs()
	{
		// With no ArmoryPurchased saved, the string reads "0111": outfit 0 owned, outfits 1 to 3
		// locked. Clicking locked outfit 3 only previews its texture and leaves the string as it
		// was.
		Start("Armory", () => Pref("TotalCoins", 1500));
		Run("wait 1", "click ArmoryManager.OnClickChangeArmoryButtons 3");
		var outfits = Get<ArmoryManager>();
		Assert.Same(outfits.heroTextures[3], outfits.hero.mainTexture);
		Assert.Equal("0111", PlayerPrefs.GetString("ArmoryPurchased"));

		// Buying outfit 1 takes 1500 − 500 = 1000 coins and clears its locked flag, giving "0011",
		// and the coin label follows.
		Run("click ArmoryManager.OnClickCheckGold 1");
		Assert.Equal(500, PlayerPrefs.GetInt("TotalCoins"));
		Assert.Equal("0011", PlayerPrefs.GetString("ArmoryPurchased"));
		Assert.False(On(outfits.buttonLockArmory[1]));
		Assert.True(On(outfits.buttonUnselectArmory[1]));
		Assert.Equal("500", Get<ArmorSceneManager>().totCoins.text);

		// Selecting writes both HeroArmory and ArmoryCurrentSelection, and outfit 0 drops back to
		// an unselected button.
		Run("click ArmoryManager.OnClickSelectArmory 1");
		Assert.Equal(1, PlayerPrefs.GetInt("HeroArmory"));
		Assert.Equal(1, PlayerPrefs.GetInt("ArmoryCurrentSelection"));
		Assert.True(On(outfits.buttonsSelectArmory[1]) && !On(outfits.buttonUnselectArmory[1]));
		Assert.True(On(outfits.buttonUnselectArmory[0]) && !On(outfits.currentSelectedImage[0]));

		Run("click ArmorSceneManager.OnClickTab 3");
		Assert.Equal(new[] { false, false, false, true }, Get<ArmorSceneManager>().panels.Select(p => p.activeSelf));
	}

	// 18
	[Fact]
	public void UpgradesSetTimersAndReachMax()
	{
		// Tab 1 holds the upgrades. The first magnet click sets the timer to 7 seconds and shows
		// the next level's 9 seconds and its price of 250.
		Start("Armory", () => Pref("TotalCoins", 3000));
		Run("wait 1", "click ArmorSceneManager.OnClickTab 1", "click SpecialManager.OnClickMagnet");
		var special = Get<SpecialManager>();
		Assert.Equal(7f, PlayerPrefs.GetFloat("MagnetTimer"));
		Assert.Equal("7 seconds", special.currentMaxTimerVal.text);
		Assert.Equal("9 seconds", special.textMagnetVal.text);
		Assert.Equal("250", special.incMagnetVal.text);

		// Three more clicks step the timer 7 → 9 → 11 → 13. At level 4 the buy button hides and
		// the max marker shows.
		Run("click SpecialManager.OnClickMagnet", "click SpecialManager.OnClickMagnet", "click SpecialManager.OnClickMagnet");
		Assert.Equal(4, PlayerPrefs.GetInt("MagnetNum"));
		Assert.Equal(13f, PlayerPrefs.GetFloat("MagnetTimer"));
		Assert.False(special.buttonMagnet.activeSelf);
		Assert.True(On(special.maxReachedMagnet));

		// The shield's first level gives 6 seconds. The four magnet levels cost 1850 together and
		// the shield 150, leaving 3000 − 1850 − 150 = 1000.
		Run("click SpecialManager.OnClickShield");
		Assert.Equal(6f, PlayerPrefs.GetFloat("ShieldTimer"));
		Assert.Equal(3000 - 1850 - 150, PlayerPrefs.GetInt("TotalCoins"));
		Assert.Equal("1000", Get<ArmorSceneManager>().totCoins.text);
	}

	// 19
	[Fact]
	public void GoldForGemsAndDeclinedGemPurchase()
	{
		Start("Armory", () => Pref("TotalGems", 120));
		// Tab 3 trades gems for coins: option 1 turns 120 gems into 70 and gives 500 coins.
		Run("wait 1", "click ArmorSceneManager.OnClickTab 3", "click IAPManager.GoldPurchase 1");
		var scene = Get<ArmorSceneManager>();
		Assert.Equal(70, PlayerPrefs.GetInt("TotalGems"));
		Assert.Equal(500, PlayerPrefs.GetInt("TotalCoins"));
		Assert.Equal("500", scene.totCoins.text);

		var iap = Get<IAPManager>();
		// With no paid purchase queued the store declines. The buttons come back enabled and no
		// gems are added.
		Run("click ArmorSceneManager.OnClickTab 2", "click IAPManager.BuySmallGems");
		Assert.Contains("IAP: purchase of smallgems declined, unpaid", Log);
		Assert.All(iap.inAppButtons, b => Assert.True(b.interactable));
		Assert.Equal(70, PlayerPrefs.GetInt("TotalGems"));
		Assert.Equal("125 GEMS", iap.gemsReq[0].text);
		Assert.Equal("$0.99", iap.moneyText[0].text);
	}

	// 20
	[Fact]
	public void SettingsOpenCloseAndBackToMainMenu()
	{
		Start("Armory");
		// Settings sets BackButton to 2 and hides the hero's rotation area. The slider writes BGM
		// and the music volume at once.
		Run("wait 1", "click ArmorSceneManager.OnClickSettingsPanel", "slider ArmorSceneManager.settingsBgmSlider 0.3");
		var scene = Get<ArmorSceneManager>();
		Assert.Equal(2, PlayerPrefs.GetInt("BackButton"));
		Assert.True(scene.panelSettings.activeSelf);
		Assert.False(scene.heroRotaionArea.activeSelf);
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("BGM"));
		Assert.Equal(0.3f, BGMCont.Instance.GetComponent<AudioSource>().volume);

		// The first Escape closes settings and restores BackButton 1; the second leaves the scene.
		Run("key Escape", "wait 1.1");
		Assert.Equal(1, PlayerPrefs.GetInt("BackButton"));
		Assert.False(scene.panelSettings.activeSelf);
		Assert.True(scene.heroRotaionArea.activeSelf);

		// A loading panel shows first. MainMenu loads only after a further delay: it has loaded by
		// 2.2 s but not at 1 s.
		Run("key Escape", "wait 1");
		Assert.DoesNotContain("[scene] loading MainMenu", Log);
		Assert.True(scene.panelLoading.activeSelf);
		Run("wait 1.2");
		Assert.Contains("[scene] loading MainMenu", Log);
	}

	[Fact]
	public void BackGoesToChapterSelectionFromTheArmoryPopup()
	{
		// With ArmourPopup at 0, Back goes to ChapterSelection rather than the main menu and sets
		// ArmourPopup to 1.
		Start("Armory", () => Pref("ArmourPopup", 0));
		Run("wait 1", "click ArmorSceneManager.OnClickBackButton", "wait 2.5");
		Assert.Contains("[scene] loading ChapterSelection", Log);
		Assert.DoesNotContain("[scene] loading MainMenu", Log);
		Assert.Equal(1, PlayerPrefs.GetInt("ArmourPopup"));
	}

	[Fact]
	public void NothingIsBoughtWhenShort()
	{
		// 90 coins and 5 gems pay for none of these: outfit 1, the magnet, the shield or gold
		// option 0. Totals and locks must stay untouched, and MagnetNum and ShieldNum must not
		// even be created.
		Start("Armory", () => { Pref("TotalCoins", 90); Pref("TotalGems", 5); });
		Run("wait 1", "click ArmoryManager.OnClickCheckGold 1", "click SpecialManager.OnClickMagnet", "click SpecialManager.OnClickShield", "click IAPManager.GoldPurchase 0");
		Assert.Equal(90, PlayerPrefs.GetInt("TotalCoins"));
		Assert.Equal(5, PlayerPrefs.GetInt("TotalGems"));
		Assert.Equal("0111", PlayerPrefs.GetString("ArmoryPurchased"));
		Assert.True(On(Get<ArmoryManager>().buttonLockArmory[1]));
		Assert.False(PlayerPrefs.HasKey("MagnetNum") || PlayerPrefs.HasKey("ShieldNum"));
	}

	[Fact]
	public void MaxedUpgradeShowsMaxAtStart()
	{
		// Level 4 is the cap, so a saved ShieldNum of 4 shows the max marker from the start, with
		// the saved 12 seconds. The magnet, at no level, keeps its button.
		Start("Armory", () => { Pref("ShieldNum", 4); PlayerPrefs.SetFloat("ShieldTimer", 12f); });
		Run("wait 1", "click ArmorSceneManager.OnClickTab 1");
		var special = Get<SpecialManager>();
		Assert.False(special.buttonShield.activeSelf);
		Assert.True(On(special.maxReachedShield));
		Assert.Equal("12 seconds", special.currentMaxShieldVal.text);
		Assert.True(special.buttonMagnet.activeSelf && !On(special.maxReachedMagnet));
	}

	[Fact]
	public void PaidGemPurchaseAddsItsGems()
	{
		Start("Armory", () => Pref("TotalGems", 50));
		// Queues a successful payment, so the medium pack goes through: 50 + 280 = 330 gems, with
		// the buttons enabled again afterwards.
		UnityPurchasing.PayNextPurchase();
		Run("wait 1", "click IAPManager.BuyMediumGems");
		Assert.Contains("Purchase OK: mediumgems", Log);
		Assert.Equal(330, PlayerPrefs.GetInt("TotalGems"));
		Assert.Equal("330", Get<ArmorSceneManager>().totGems.text);
		Assert.All(Get<IAPManager>().inAppButtons, b => Assert.True(b.interactable));
	}
}
