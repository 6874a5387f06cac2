// The ChapterSelection scene: the chapter map with its three chapter buttons, the prison (levels
// 1-25) and mountain (26-50) maps with their level buttons, the top bar with the totals and lives,
// the level prize panel, and the settings, shop, no-lives and popup panels, with the menu music.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		static partial void AddChapterSelection()
		{
			builders["ChapterSelection"] = BuildChapterSelection;
		}

		static void BuildChapterSelection()
		{
			GameObject Btn(string name, Transform parent, bool animated = false)
			{
				GameObject g = Kit.Button(name, parent).gameObject;
				if (animated) g.AddComponent<Animator>();
				return g;
			}
			GameObject Panel(string name, Transform parent, bool animated = false)
			{
				GameObject g = Kit.Obj(name, parent, active: false);
				if (animated) g.AddComponent<Animator>();
				return g;
			}
			string[] maps = { "Prison", "Mountain", "Castle" };

			// The music first: the sound manager's Awake takes BGMCont.Instance.
			Kit.Add<BGMCont>("BGM").gameObject.AddComponent<AudioSource>();
			var sound = Kit.Add<ArmorySoundManager>("AudioManager");
			sound.Sfx = sound.gameObject.AddComponent<AudioSource>();

			GameObject managers = Kit.Obj("ChapterSelection");
			var ui = managers.AddComponent<MainMenuUIManager>();
			var levels = managers.AddComponent<SubChapterSelection>();
			var prizes = managers.AddComponent<PrizeManager>();
			var lives = managers.AddComponent<LifeManagerScript>();
			managers.AddComponent<MainChapterAnims>();
			var ads = managers.AddComponent<AdManager>();
			ads.zoneId = "rewardedVideo";
			ads.zoneId2 = "video";
			// Level n (index n - 1) gives 10 + n gems, and every fifth level a life.
			prizes.GemsVal = Kit.Arr(50, i => 11 + i);
			prizes.LivesVal = Kit.Arr(50, i => i % 5 == 4 ? 1 : 0);

			Transform canvas = Kit.Obj("Canvas").transform;
			ui.chaptersMenu = Kit.Obj("ChaptersMenu", canvas);
			ui.mainMap = Kit.Obj("MainMap", ui.chaptersMenu.transform);
			ui.mainMap.AddComponent<Animator>();
			ui.MainChapters = Kit.Arr(3, i => Btn(maps[i] + "Chapter", ui.chaptersMenu.transform, true));
			ui.lockPic = Kit.Arr(3, i => Kit.Add<Image>("Lock", ui.MainChapters[i].transform));
			Btn("BackButton", canvas);
			Btn("SettingsButton", canvas);

			// The chapter maps: two map halves that reveal, and the scrolled content with the levels.
			ui.subLevelMenus = Kit.Arr(3, i => Panel(maps[i] + "Levels", canvas));
			GameObject[] halves = Kit.Arr(4, i => Kit.Obj(maps[i / 2] + "Map" + (i % 2 + 1), ui.subLevelMenus[i / 2].transform));
			foreach (GameObject h in halves) h.AddComponent<Animator>();
			ui.prisonMap1 = halves[0]; ui.prisonMap2 = halves[1]; ui.mountainMap1 = halves[2]; ui.mountainMap2 = halves[3];
			ui.PrisonContent = Kit.Obj("PrisonContent", ui.subLevelMenus[0].transform).AddComponent<RectTransform>();
			ui.MountainContent = Kit.Obj("MountainContent", ui.subLevelMenus[1].transform).AddComponent<RectTransform>();
			ui.subChapters = Kit.Arr(50, i => Btn("Level" + (i + 1), i < 25 ? ui.PrisonContent : ui.MountainContent, true));

			// The top bar: totals, lives and the turning coin.
			ui.prizePanel = Kit.Obj("PrizePanel", canvas);
			ui.prizePanel.AddComponent<Animator>();
			Transform bar = ui.prizePanel.transform;
			ui.totalGemsCount = Kit.Label("Gems", bar);
			ui.totalCoinsCount = Kit.Label("Coins", bar);
			ui.totalLivesCount = lives.livesText = Kit.Label("Lives", bar);
			lives.lifeTime = Kit.Label("LifeTime", bar);
			var coin = Kit.Add<coinAnim>("Coin", bar);
			coin.coin = coin.gameObject.AddComponent<Image>();
			coin.coins = Kit.Arr(6, i => Kit.Asset<Sprite>("coin" + i));
			coin.timeSpeed = 0.1f;
			Btn("ShopButton", bar);

			// The level's prize panel: its gems and lives, and the ways to start it.
			ui.levelSelectionPanel = Panel("LevelSelectionPanel", canvas);
			Transform level = ui.levelSelectionPanel.transform;
			ui.rewardsImage = Kit.Add<Image>("Rewards", level).gameObject;
			ui.gemsCount = Kit.Label("PrizeGems", ui.rewardsImage.transform);
			ui.livesCount = Kit.Label("PrizeLives", ui.rewardsImage.transform);
			Btn("Play", level);
			Btn("Close", level);
			var video = ui.levelSelectionPanel.AddComponent<VideoCheck>();
			video.WatchVideo = Btn("WatchVideo", level);
			video.orText = Kit.Label("Or", level, "or").gameObject;
			video.UseGems = Btn("PlayWithGems", level);
			video.useGemsNoInternet = Btn("PlayWithGemsOnly", level);

			ui.panelNoLives = Panel("PanelNoLives", canvas);
			Kit.Label("NoLives", ui.panelNoLives.transform, "No lives left");
			Btn("Close", ui.panelNoLives.transform);
			ui.panelInApp = Panel("PanelInApp", canvas);
			ui.settingsPanel = Panel("SettingsPanel", canvas);
			ui.settingsPanel.AddComponent<Image>().enabled = false;
			Kit.Settings(ui.settingsPanel, out ui.settingsBgmSlider, out ui.settingsSfxSlider, ui.SetBGMVal, ui.SetSFXVal);

			ui.comingsoon = Kit.Label("ComingSoon", canvas, "Coming soon").gameObject;
			ui.comingsoon.SetActive(false);
			ui.rateusPanel = Panel("RateUsPanel", canvas);
			Btn("Yes", ui.rateusPanel.transform);
			Btn("Later", ui.rateusPanel.transform);
			ui.panelInitPopup = Panel("InitPopup", canvas);
			Btn("Continue", ui.panelInitPopup.transform);
			ui.panelarmoryPopup = Panel("ArmoryPopup", canvas);
			Btn("OpenArmory", ui.panelarmoryPopup.transform);
			ui.panelRestrictBackButton = Kit.Obj("PanelRestrictBackButton", canvas);
			ui.loadingScreen = Kit.Label("LoadingScreen", canvas, "Loading...").gameObject;
		}
	}
}
