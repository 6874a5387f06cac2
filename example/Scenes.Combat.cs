// The CombatSystem scene (the hero in the middle, an enemy in each of the four lanes and two more
// waiting to run in), the older level selection of TEMP ("LevelSelect") with its "New_Demo n"
// levels, and the older menu of MyUIManagerMenu ("MenuPanels").
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		const int NewDemoCount = 5;

		static partial void AddCombatAndOlderMenus()
		{
			builders["CombatSystem"] = BuildCombatSystem;
			builders["LevelSelect"] = BuildLevelSelect;
			builders["MenuPanels"] = BuildMenuPanels;
			for (int n = 1; n <= NewDemoCount; n++) builders["New_Demo " + n] = () => Kit.Add<Camera>("Main Camera", tag: "MainCamera");
		}

		static void BuildCombatSystem()
		{
			Kit.Add<Camera>("Main Camera", tag: "MainCamera").gameObject.At(0, 6, -6).AddComponent<CameraShake>();
			var manager = Kit.Add<CombatManager>("CombatManager");
			var input = manager.gameObject.AddComponent<InputManager>();
			input.combatSystemOn = true;
			manager.hero = Kit.Add<HeroCombat>("Hero");
			manager.hero.gameObject.AddComponent<Animator>();
			manager.hero.canUseShield = true;

			// The lanes as HeroCombat indexes them: 0 up, 1 down, 2 left, 3 right; each end point faces the hero.
			string[] lanes = { "Up", "Down", "Left", "Right" };
			Vector3[] dirs = { Vector3.forward, Vector3.back, Vector3.left, Vector3.right };
			manager.endPos = Kit.Arr(4, i =>
			{
				GameObject p = Kit.Obj("EndPos" + lanes[i]).At(dirs[i].x * 2, 0, dirs[i].z * 2);
				p.transform.rotation = Quaternion.LookRotation(-dirs[i]);
				return p;
			});
			// kind 0 soldier (one hit), 1 MC (two hits), 2 JC (three lives).
			EnemyCombat Enemy(string name, int kind, bool inPlace)
			{
				var e = Kit.Add<EnemyCombat>(name);
				e.animController = e.gameObject.AddComponent<Animator>();
				e.isSoldier = kind == 0; e.isMC = kind == 1; e.isJC = kind == 2;
				e.jcLifeCount = 3;
				e.isEnemyAlive = inPlace ? 1 : 0;
				e.jclife = Kit.Label("Life", e.transform);
				return e;
			}
			manager.enemies = new[] { Enemy("SoldierUp", 0, true), Enemy("SoldierDown", 0, true), Enemy("MCLeft", 1, true), Enemy("JCRight", 2, true) };
			// The waiting ones stand off the field; the last in the list runs in first.
			manager.maxEnemies = new List<GameObject> { Enemy("MCNext", 1, false).gameObject.At(0, 0, 12), Enemy("SoldierNext", 0, false).gameObject.At(0, 0, 10) };

			manager.endPanel = Kit.Obj("EndPanel");
			manager.textResult = Kit.Label("Result", manager.endPanel.transform);
			Kit.Button("RestartButton", manager.endPanel.transform);

			// InputManager reads the runner hero's pause and chase flags on every release: the
			// level scripts are kept, switched off, with their own objects beneath them.
			GameObject level = Kit.Obj("RunnerHero", active: false);
			input.hero = level.AddComponent<HeroScript>();
			MonoBehaviour[] scripts = { input.hero, level.AddComponent<GameManager>(), level.AddComponent<LevelUIManager>() };
			var before = new HashSet<GameObject>(Engine.SceneObjects());
			foreach (MonoBehaviour s in scripts) Kit.Fill(s);
			foreach (GameObject g in Engine.SceneObjects().Where(g => !before.Contains(g) && g.transform.parent == null).ToList())
				g.transform.SetParent(level.transform, false);
		}

		static void BuildLevelSelect()
		{
			GameObject managers = Kit.Obj("LevelSelect");
			var temp = managers.AddComponent<TEMP>();
			temp.prizeManager = managers.AddComponent<PrizeManager>();
			// Level n (index n - 1) gives 10 n gems and one life for every two levels.
			temp.prizeManager.GemsVal = Kit.Arr(NewDemoCount, i => 10 * (i + 1));
			temp.prizeManager.LivesVal = Kit.Arr(NewDemoCount, i => 1 + i / 2);

			Transform canvas = Kit.Obj("Canvas").transform;
			Transform top = Kit.Obj("TopBar", canvas).transform;
			temp.totalGemsCount = Kit.Label("TotalGems", top);
			temp.totalLivesCount = Kit.Label("TotalLives", top);
			temp.totalCoinsCount = Kit.Label("TotalCoins", top);
			for (int n = 1; n <= NewDemoCount; n++) Kit.Button("Level" + n, canvas);
			temp.levelSelectionPanel = Kit.Obj("PrizePanel", canvas, active: false);
			temp.gemsCount = Kit.Label("Gems", temp.levelSelectionPanel.transform);
			temp.livesCount = Kit.Label("Lives", temp.levelSelectionPanel.transform);
			Kit.Button("PlayButton", temp.levelSelectionPanel.transform);
		}

		static void BuildMenuPanels()
		{
			var menu = Kit.Add<MyUIManagerMenu>("MenuManager");
			Transform canvas = Kit.Obj("Canvas").transform;
			Transform left = Kit.Obj("LeftPanel", canvas).transform, right = Kit.Obj("RightPanel", canvas).transform, top = Kit.Obj("TopPanel", canvas).transform;
			string[] tabs = { "Play", "Stats", "Store", "Settings" };
			// The play tab is the one showing; the others are greyed and hidden.
			menu.LeftPanel = Kit.Arr(5, i => Kit.Button((i < 4 ? tabs[i] : "Back") + "LeftButton", left));
			for (int i = 1; i < 5; i++) menu.LeftPanel[i].color = Color.grey;
			menu.RightPanel = Kit.Arr(4, i => Kit.Obj(tabs[i] + "RightPanel", right, active: i == 0));
			menu.TopPanel = Kit.Arr(4, i => Kit.Obj(tabs[i] + "TopPanel", top, active: i == 0));
			menu.PlayLeftButton = menu.LeftPanel[0]; menu.StatsLeftButton = menu.LeftPanel[1]; menu.StoreLeftButton = menu.LeftPanel[2];
			menu.SettingsLeftButton = menu.LeftPanel[3]; menu.BackLeftButton = menu.LeftPanel[4];
			menu.PlayRightPanel = menu.RightPanel[0]; menu.StatsRightPanel = menu.RightPanel[1];
			menu.StoreRightPanel = menu.RightPanel[2]; menu.SettingsRightPanel = menu.RightPanel[3];
			menu.PlayTopPanel = menu.TopPanel[0]; menu.StatsTopPanel = menu.TopPanel[1];
			menu.StoreTopPanel = menu.TopPanel[2]; menu.SettingsTopPanel = menu.TopPanel[3];
			foreach (string map in new[] { "Prison", "Mountain", "Castle" }) Kit.Button(map + "MapButton", menu.PlayRightPanel.transform);
			menu.PrisonPanel = Kit.Obj("PrisonPanel", right, active: false);
			menu.MountainPanel = Kit.Obj("MountainPanel", right, active: false);
			menu.CastlePanel = Kit.Obj("CastlePanel", right, active: false);
			// The maps are right panels too: a left button closes an open map.
			menu.RightPanel = menu.RightPanel.Concat(new[] { menu.PrisonPanel, menu.MountainPanel, menu.CastlePanel }).ToArray();
		}
	}
}
