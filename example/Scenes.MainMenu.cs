// The splash and the main menu scenes, as their scene files would hold them.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		static partial void AddSplashAndMainMenu()
		{
			// The splash scene holds a single object, whose introvideo component is all it has.
			builders["Splash"] = () => Kit.Add<introvideo>("IntroVideo");
			builders["MainMenu"] = BuildMainMenu;
		}

		static void BuildMainMenu()
		{
			// The menu music (kept across scenes by BGMCont). The audio manager comes after the menu:
			// Unity does not order their Starts, and both apply the saved volumes.
			var bgm = Kit.Add<AudioSource>("BGM");
			// The object must keep the name BGM, since a level destroys the object of that name as
			// the menu music; the levels name their own music LevelMusic for this reason.
			bgm.gameObject.AddComponent<BGMCont>();
			Kit.Add<MYGPS>("GPS");
			Kit.Add<OneSignalNotifi>("OneSignal");

			Transform canvas = Kit.Obj("Canvas").transform;
			// MainMenu and UIAnimation both sit on the canvas, so the menu logic and its button
			// animation share one object.
			var menu = canvas.gameObject.AddComponent<MainMenu>();
			var audio = Kit.Add<MainMenuAudioManager>("AudioManager");
			audio.Sfx = audio.gameObject.AddComponent<AudioSource>();
			audio.rewardSound = audio.gameObject.AddComponent<AudioSource>();
			var ui = canvas.gameObject.AddComponent<UIAnimation>();
			menu.bg = Kit.Obj("BG", canvas);
			menu.mainMenuPanel = Kit.Obj("MainMenuPanel", canvas);
			Transform main = menu.mainMenuPanel.transform;
			ui.title = Kit.Obj("Title", main);
			// UIAnimation takes these buttons as GameObjects, so each Button is reduced to its
			// object.
			ui.PlayButton = Kit.Add<Button>("PlayButton", main).gameObject;
			ui.armoryButton = Kit.Add<Button>("ArmoryButton", main).gameObject;
			ui.statsButton = Kit.Add<Button>("StatsButton", main).gameObject;
			ui.settingsButton = Kit.Add<Button>("SettingsButton", main).gameObject;
			// These buttons get no field here; their names alone tell them apart.
			foreach (string b in new[] { "LeaderboardButton", "AchievementsButton", "RateButton", "FBButton", "SupportButton" }) Kit.Add<Button>(b, main);

			// The daily reward button with its countdown.
			var daily = Kit.Add<RewardSetup>("DailyReward", main);
			daily.rewardButton = Kit.Add<Button>("DailyRewardButton", daily.transform);
			daily.HourInfo = Kit.Add<Text>("HourInfo", daily.rewardButton.transform);
			// Both gem images are children of the reward button, one for the open state and one
			// for the closed.
			daily.gemImageOpen = Kit.Add<Image>("GemOpen", daily.rewardButton.transform);
			daily.gemImageClose = Kit.Add<Image>("GemClose", daily.rewardButton.transform);
			daily.endHourInfo = Kit.Add<Text>("EndHourInfo", daily.transform);
			daily.nextRewardText = Kit.Obj("NextRewardText", daily.transform);
			// This makes two streak markers, Streak0 and Streak1.
			daily.streakImgs = Kit.Arr(2, i => Kit.Obj("Streak" + i, daily.transform));
			daily.RewardInfo = Kit.Add<Text>("RewardInfo", daily.transform);

			menu.quitPanel = Kit.Obj("QuitPanel", canvas, active: false);
			Kit.Add<Button>("YesButton", menu.quitPanel.transform);
			Kit.Add<Button>("NoButton", menu.quitPanel.transform);
			menu.continuPanel = Kit.Obj("ContinuePanel", canvas);
			Kit.Add<Button>("ContinueButton", menu.continuPanel.transform);
			menu.loadingPanel = Kit.Obj("LoadingPanel", canvas);
			Kit.Add<TextAnim>("LoadingText", menu.loadingPanel.transform).gameObject.AddComponent<Text>();

			// Settings and stats: a backdrop Image whose first child holds the sliding Animator.
			menu.settingsPanel = Kit.Add<Image>("SettingsPanel", canvas).gameObject;
			Transform box = Kit.Add<Animator>("SettingsBox", menu.settingsPanel.transform).transform;
			menu.bgmSlider = Kit.Add<Slider>("BGMSlider", box);
			menu.sfxSlider = Kit.Add<Slider>("SFXSlider", box);
			// The values are set before the listeners are added, so SetBGMVal and SetSFXVal do not
			// run during the build; 1 matches the default that AudioManagerScript reads for a
			// missing pref.
			menu.bgmSlider.value = menu.sfxSlider.value = 1f;
			// The slider's value is dropped because the handlers take no argument.
			menu.bgmSlider.onValueChanged.AddListener(v => menu.SetBGMVal());
			menu.sfxSlider.onValueChanged.AddListener(v => menu.SetSFXVal());
			menu.statsPanel = Kit.Obj("StatsPanel", canvas, active: false);
			menu.statsPanel.AddComponent<Image>();
			box = Kit.Add<Animator>("StatsBox", menu.statsPanel.transform).transform;
			// Index i takes the i-th name, so statsArrays[0] is Distance and statsArrays[3] is
			// Kills.
			menu.statsArrays = Kit.Arr(4, i => Kit.Add<Text>(new[] { "Distance", "Deaths", "Coins", "Kills" }[i], box));
			menu.maxDistWithoutDying = Kit.Add<Text>("DistanceWithoutDying", box);

			// The reward gems panel: a daily reward claim opens it, and its Start adds the gems.
			var panel = Kit.Add<Animator>("RewardPanel", canvas).gameObject;
			// The panel must start inactive, because its Start adds the gems and must run only
			// when a claim activates it.
			panel.SetActive(false);
			daily.panelClaimReward = panel;
			var gems = Kit.Add<RewardGemScript>("RewardGems", panel.transform);
			// A reward falls between these two bounds, 20 and 150 gems.
			gems.minGemVal = 20;
			gems.maxGemVal = 150;
			gems.panelRerward = panel;
			gems.gemRewardText = Kit.Add<Text>("GemRewardText", gems.transform);
			// This makes five gem objects, Gem0 to Gem4.
			gems.gems = Kit.Arr(5, i => Kit.Obj("Gem" + i, gems.transform));
			gems.textCollectReward1 = Kit.Obj("TextCollectReward", gems.transform, active: false);
			gems.collectReward1 = Kit.Obj("CollectReward", canvas, active: false);
			gems.rewaradButton = Kit.Add<Button>("RewardButton", canvas).gameObject;
			// The reward button starts hidden.
			gems.rewaradButton.SetActive(false);
		}
	}
}
