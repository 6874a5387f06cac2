// The Armory scene: the top bar, four tabs (0 outfits, 1 upgrades, 2 gems, 3 gold), the settings
// panel, the hero on its camera rig and the menu music, as the armory's scene file holds them.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>
		/// Registers the builder under the scene name "Armory" in the shared builders table.
		/// </summary>
		static partial void AddArmory()
		{
			builders["Armory"] = BuildArmory;
		}

		static void BuildArmory()
		{
			// The order sets the tab indexes 0 to 3 used for both the tab buttons and the panels.
			string[] tabNames = { "Outfits", "Upgrades", "Gems", "Gold" };

			// The music first: the sound manager's Awake takes BGMCont.Instance.
			Kit.Add<BGMCont>("BGM").gameObject.AddComponent<AudioSource>();

			// The scene manager, the UI script and the lives script all share this one object.
			GameObject managers = Kit.Obj("ArmoryScene");
			var scene = managers.AddComponent<ArmorSceneManager>();
			var ui = managers.AddComponent<ArmorySceneUI>();
			var lives = managers.AddComponent<LifeManagerScript>();
			var sound = Kit.Add<ArmorySoundManager>("SoundManager");
			// The sound manager gets its own AudioSource for effects, separate from the music's.
			sound.Sfx = sound.gameObject.AddComponent<AudioSource>();

			Transform canvas = Kit.Obj("Canvas").transform;
			GameObject bg = Kit.Obj("BgPanel", canvas);
			GameObject content = Kit.Obj("Content", bg.transform);
			content.AddComponent<Animator>();
			scene.panelContent = content;
			// Tab button i and panel i are built with the same index, so tabSelectionImages[i]
			// belongs to panels[i].
			scene.tabSelectionImages = Kit.Arr(4, i => Kit.Button(tabNames[i] + "Tab", content.transform));
			scene.panels = Kit.Arr(4, i => Kit.Obj(tabNames[i] + "Panel", content.transform));
			Kit.Button("BackButton", content.transform);
			Kit.Button("SettingsButton", content.transform);

			GameObject prize = Kit.Obj("PrizePanel", canvas);
			prize.AddComponent<Animator>();
			scene.panelPrize = prize;
			scene.totGems = Kit.Label("Gems", prize.transform);
			scene.totCoins = Kit.Label("Coins", prize.transform);
			// A single label serves as both the scene's lives total and the lives script's text.
			scene.totLives = lives.livesText = Kit.Label("Lives", prize.transform);
			lives.lifeTime = Kit.Label("LifeTime", prize.transform);

			scene.heroRotaionArea = Kit.Add<Image>("HeroRotationArea", canvas).gameObject;
			// The settings panel starts inactive; the loading panel below starts active.
			scene.panelSettings = Kit.Obj("SettingsPanel", canvas, active: false);
			// The scene manager's SetBGMVal and SetSFXVal run whenever the matching slider moves.
			Kit.Settings(scene.panelSettings, out scene.settingsBgmSlider, out scene.settingsSfxSlider, scene.SetBGMVal, scene.SetSFXVal);
			scene.panelLoading = Kit.Label("LoadingPanel", canvas, "Loading...").gameObject;

			GameObject rig = Kit.Obj("ArmoryCameraHero");
			rig.AddComponent<Animator>();
			rig.AddComponent<Camera>();
			// The orbit script on the hero's rig is handed to the outfits manager as its drag
			// script below.
			var orbit = rig.AddComponent<TBDragOrbit>();
			scene.hero = Kit.Obj("Hero", rig.transform);
			ui.armoryBgPanel = bg;
			ui.armoryPrizePanel = prize;
			ui.armoryCameraHero = rig;

			// Tab 0: the outfits. Each slot: the preview button with the lock (and its price), the
			// select button, the selected mark and the current-outfit mark.
			var outfits = Kit.Add<ArmoryManager>("ArmoryManager");
			outfits.dragScript = orbit;
			outfits.hero = Kit.Asset<Material>("HeroMaterial");
			// Four empty texture slots, one for each outfit.
			outfits.heroTextures = new Texture[4];
			// The price of each outfit by slot; slot 0 costs 0.
			outfits.coinValue = new[] { 0, 1000, 2500, 5000 };
			outfits.buttons = Kit.Arr(4, i => Kit.Button("Outfit" + i, scene.panels[0].transform));
			// In slot i, the lock sits inside outfit button i and its price label inside the lock.
			outfits.buttonLockArmory = Kit.Arr(4, i => Kit.Button("Lock" + i, outfits.buttons[i].transform));
			outfits.armoryPurchaseVal = Kit.Arr(4, i => Kit.Label("Price" + i, outfits.buttonLockArmory[i].transform));
			outfits.buttonUnselectArmory = Kit.Arr(4, i => Kit.Button("Select" + i, outfits.buttons[i].transform));
			outfits.buttonsSelectArmory = Kit.Arr(4, i => Kit.Add<Image>("Selected" + i, outfits.buttons[i].transform));
			outfits.currentSelectedImage = Kit.Arr(4, i => Kit.Add<Image>("Current" + i, outfits.buttons[i].transform));

			// Tab 1: the upgrades; prices in *TimerVal, durations (s) in *CoinValues.
			var special = Kit.Add<SpecialManager>("SpecialManager");
			// Each upgrade has four steps, and index i of a timer array goes with index i of its
			// coin array.
			special.magnetTimerVal = new[] { 100, 250, 500, 1000 };
			special.magnetCoinValues = new[] { 7, 9, 11, 13 };
			special.shieldTimerVal = new[] { 150, 300, 600, 1200 };
			special.shieldCoinValues = new[] { 6, 8, 10, 12 };
			// The magnet and shield groups both sit under the upgrades panel (tab 1).
			Transform magnet = Kit.Obj("Magnet", scene.panels[1].transform).transform, shield = Kit.Obj("Shield", scene.panels[1].transform).transform;
			special.currentMaxTimerVal = Kit.Label("MagnetTime", magnet);
			special.hideMagentText = Kit.Label("MagnetNextLabel", magnet, "Next:");
			special.textMagnetVal = Kit.Label("MagnetNext", magnet);
			special.buttonMagnet = Kit.Button("MagnetBuy", magnet).gameObject;
			special.incMagnetVal = Kit.Label("MagnetPrice", special.buttonMagnet.transform);
			special.maxReachedMagnet = Kit.Label("MagnetMax", magnet, "Max");
			special.currentMaxShieldVal = Kit.Label("ShieldTime", shield);
			special.hideShieldText = Kit.Label("ShieldNextLabel", shield, "Next:");
			special.textShieldVal = Kit.Label("ShieldNext", shield);
			special.buttonShield = Kit.Button("ShieldBuy", shield).gameObject;
			special.incShieldVal = Kit.Label("ShieldPrice", special.buttonShield.transform);
			special.maxReachedShield = Kit.Label("ShieldMax", shield, "Max");

			// Tab 2: gem packs from the store; tab 3: gold bought with gems (1 gem for 10 coins).
			var iap = Kit.Add<IAPManager>("IAPManager");
			iap.isGameScene = false;
			iap.moneyVals = new[] { 99, 199, 399, 799 };
			iap.gemReqVal = new[] { 125, 280, 600, 1200 };
			// Each gem pack is a button under the gems panel (tab 2); index i of each gem-pack
			// array belongs to pack i.
			var packs = Kit.Arr(4, i => Kit.Button("GemPack" + i, scene.panels[2].transform));
			// The buttons are taken from the packs just built rather than created anew.
			iap.inAppButtons = Kit.Arr(4, i => packs[i].GetComponent<Button>());
			iap.gemsReq = Kit.Arr(4, i => Kit.Label("GemAmount" + i, packs[i].transform));
			iap.moneyText = Kit.Arr(4, i => Kit.Label("GemPrice" + i, packs[i].transform));
			// Each gold value is ten times its gem cost: 10 gems buy 100, and 200 gems buy 2000.
			iap.gemsVals = new[] { 10, 50, 100, 200 };
			iap.goldReqVal = new[] { 100, 500, 1000, 2000 };
			var gold = Kit.Arr(4, i => Kit.Button("GoldPack" + i, scene.panels[3].transform));
			// Gold pack i under the gold panel (tab 3) holds its gold amount and gem cost labels.
			iap.goldReq = Kit.Arr(4, i => Kit.Label("Gold" + i, gold[i].transform));
			iap.gemsText = Kit.Arr(4, i => Kit.Label("GoldCost" + i, gold[i].transform));
		}
	}
}
