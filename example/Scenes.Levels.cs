// The levels J1..J25 (prison) and M26..M50 (mountain), as their scene files hold them: one track
// for every level, the hero, the managers, the camera and the HUD with its panels. The soldiers,
// the villains, the cinematic and the camera triggers are added by AddLevelExtras
// (Scenes.LevelExtras.cs), which finds these objects by name or tag: "Hero" (Player),
// "GameManager" (GM), "Main Camera" (MainCamera), "AudioManager", "LevelEnd" (LevelEnd),
// "SoldierManager", "ObstacleManager", "CheckPoint", "Canvas". A screenshot freezes the Animation
// on child 0 of hero.cinematicCamera, so a cinematic trigger's camera (its child 0) needs a child
// with an Animation.
//
// The track (z along it; lanes x -2.2, 0 and 2.2; the hero starts at z 0 in the middle lane and
// runs 7 units a second; things are in the middle lane unless said):
//   z 10-18    five coins                      z 8-22    Wheel_Trap1: a wall (Obst) in the left lane
//   z 26       magnet (CoinPowerup)            z 32-40   five coins in the left lane
//   z 50       Spike_Pe1: low Obst, jump it    z 65      Gate1: high BreakObst, slide under it
//   z 75       CheckPoint (all lanes)          z 85      MoveBlockZ trigger (all lanes): Chopper1 at
//                                                        z 110 then moves 8 towards the hero
//   z 115-121  JumpDown zone                   z 125-133 a gap in the ground (side lanes go on)
//   z 140      shield                          z 150     Spike_Pe2: low Obst
//   z 160-166  JumpHigh zone (target z 172)    z 180-188 five coins in the right lane
//   z 200      LevelEnd (all lanes)            ground from z -10 to 240
// The right lane has only coins: a run that keeps to it reaches LevelEnd.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		static partial void AddLevels()
		{
			for (int n = 1; n <= 50; n++)
			{
				int level = n;
				string name = (n <= 25 ? "J" : "M") + n;
				builders[name] = () => BuildLevel(name, level);
			}
		}

		/// <summary>The level's soldiers, villain, cinematic and camera triggers (Scenes.LevelExtras.cs).</summary>
		static partial void AddLevelExtras(string scene, int level);

		static void BuildLevel(string scene, int level)
		{
			GameObject Panel(string name, Transform parent, bool active = true) { return Kit.Obj(name, parent, active: active); }

			// The level end first: its Awake gives the GameManager the sub-chapter before the
			// GameManager's own Awake reads it.
			GameObject end = Kit.Box("LevelEnd", null, "LevelEnd", 0, 1.5f, 200, 7, 3, 1, true);
			end.AddComponent<EndScene>();

			// Ground: the gap at z 125-133 is in the middle lane only.
			Transform track = Kit.Obj("Track").transform;
			GameObject Ground(string name, float x, float w, float z0, float z1)
			{
				GameObject g = Kit.Box(name, track, "Ground", x, -0.2f, (z0 + z1) / 2, w, 1, z1 - z0, false);
				Ground gr = g.AddComponent<Ground>();
				gr.trackSize = 3;
				gr.xval = 2.2f;
				return g;
			}
			Ground("Ground1", 0, 6.6f, -10, 125);
			Ground("GroundLeft", -2.2f, 2.2f, 125, 133);
			Ground("GroundRight", 2.2f, 2.2f, 125, 133);
			Ground("Ground2", 0, 6.6f, 133, 240);

			Transform coins = Kit.Obj("Coins", track).transform;
			for (int i = 0; i < 5; i++) Kit.Box("Coin" + (i + 1), coins, "Coin", 0, 1, 10 + 2 * i, 0.6f, 0.6f, 0.6f, true);
			for (int i = 0; i < 5; i++) Kit.Box("Coin" + (i + 6), coins, "Coin", -2.2f, 1, 32 + 2 * i, 0.6f, 0.6f, 0.6f, true);
			for (int i = 0; i < 5; i++) Kit.Box("Coin" + (i + 11), coins, "Coin", 2.2f, 1, 180 + 2 * i, 0.6f, 0.6f, 0.6f, true);
			Kit.Box("Magnet", track, "CoinPowerup", 0, 1, 26, 0.8f, 0.8f, 0.8f, true);
			Kit.Box("Shield", track, "ShieldPowerup", 0, 1, 140, 0.8f, 0.8f, 0.8f, true);

			// The obstacles, named as GameObjectFind.AssignVal sorts them for their sounds.
			Transform obstacles = Kit.Obj("Obstacles", track).transform;
			Kit.Box("Wheel_Trap1", obstacles, "Obst", -2.2f, 1.65f, 15, 1.5f, 2.7f, 14, false);
			Kit.Box("Spike_Pe1", obstacles, "Obst", 0, 0.5f, 50, 1.5f, 0.4f, 1, false);
			Kit.Box("Spike_Pe2", obstacles, "Obst", 0, 0.5f, 150, 1.5f, 0.4f, 1, false);
			// A gate the hero slides under; the prison villain breaks it (its trigger child).
			GameObject gate = Kit.Obj("Gate1", obstacles).At(0, 0, 65);
			Kit.Box("GateTrigger", gate.transform, "BreakObst", 0, 2, 65, 2, 2, 1, true);
			GameObject chopper = Kit.Box("Chopper1", obstacles, "Obst", 0, 1.5f, 110, 1.5f, 2.4f, 1, false);
			MoveBlockZ mover = Kit.Box("MoveBlockTrigger", track, "ObstMoveZ", 0, 1.5f, 85, 7, 3, 1, true).AddComponent<MoveBlockZ>();
			mover.moveObstZ = chopper;
			mover.moveBy = 2;
			mover.blockSize = 4;
			mover.blockMoveSpeed = 0.1f;
			var obstManager = Kit.Add<ObstacleManager>("ObstacleManager");
			obstManager.obstacles = new[] { gate };
			Kit.Add<GameObjectFind>("TrapSounds").parentObj = obstacles;

			Kit.Box("JumpDownZone", track, "JumpDown", 0, 1, 118, 2, 2, 6, true);
			GameObject jumpHigh = Kit.Box("JumpHighZone", track, "JumpHigh", 0, 1, 163, 2, 2, 6, true);
			Transform jumpTarget = Kit.Obj("JumpTarget", jumpHigh.transform).At(0, 0.24f, 172).transform;
			CheckPoint checkPoint = Kit.Box("CheckPoint", track, null, 0, 1.5f, 75, 7, 3, 1, true).AddComponent<CheckPoint>();

			// Prefabs the scripts instantiate.
			Transform prefabs = Kit.Obj("Prefabs", active: false).transform;
			GameObject Prefab(string name) { return Kit.Obj(name, prefabs); }

			// Scenery that moves every frame.
			GameObject water = Kit.Obj("Water").At(8, 0, 60);
			water.AddComponent<MeshRenderer>().material = Kit.Asset<Material>("WaterMaterial");
			water.AddComponent<WaterAnimation>().wateroffsetSpeedX = 0.01f;
			GameObject river = Kit.Obj("River").At(-8, 0, 100);
			river.AddComponent<MeshRenderer>().materials = new[] { Kit.Asset<Material>("RiverBed"), Kit.Asset<Material>("RiverWater") };
			river.AddComponent<waterMoveSampleScript>();
			GameObject sign = Kit.Obj("Signboard").At(4, 2.5f, 30);
			sign.AddComponent<TextMesh>().text = scene;
			var lookAt = sign.AddComponent<LookatCam>();
			// The editor's soldier markers that TempInst swaps for fresh soldier prefabs.
			Transform markers = Kit.Obj("SoldierMarkers").transform;
			var inst = Kit.Add<TempInst>("TempInst");
			inst.oldIdle = new[] { Kit.Obj("IdleMarker", markers).At(5, 0, 20) };
			inst.oldidleLaneChange = new[] { Kit.Obj("IdleLaneMarker", markers).At(5, 0, 40) };
			inst.oldRun = new[] { Kit.Obj("RunMarker", markers).At(5, 0, 60) };
			inst.oldRunLaneChange = new[] { Kit.Obj("RunLaneMarker", markers).At(5, 0, 80) };
			inst.idle = Prefab("SoldierIdle");
			inst.idleLaneChange = Prefab("SoldierIdleLaneChange");
			inst.run = Prefab("SoldierRun");
			inst.runLanceChange = Prefab("SoldierRunLaneChange");

			// Lights and weather: CheckLight and CamInitScript choose.
			GameObject prisonLight = Kit.Obj("PrisonLight");
			prisonLight.AddComponent<Light>();
			GameObject mountainLight = Kit.Obj("MountainLight");
			mountainLight.AddComponent<Light>();
			GameObject flameDust = Kit.Obj("FlameDust");
			flameDust.AddComponent<ParticleSystem>();
			GameObject snow = Kit.Obj("Snow");
			snow.AddComponent<ParticleSystem>();

			// The hero.
			GameObject heroObj = Kit.Obj("Hero", null, "Player").At(0, 0.24f, 0);
			var hero = heroObj.AddComponent<HeroScript>();
			hero.heroAnimator = heroObj.AddComponent<Animator>();
			// The controller's states whose clips end in the run (seconds of clip).
			hero.heroAnimator.AddExit("CheckPoint", 0.5f, "HeroRun");
			hero.heroAnimator.AddExit("ToRun", 1f, "HeroRun");
			hero.heroAnimator.AddExit("JumpHigh", 1.5f, "HeroRun");
			hero.heroAnimator.AddExit("JumpDown", 1f, "HeroRun");
			hero.heroCollider = heroObj.AddComponent<CapsuleCollider>();
			hero.heroCollider.center = new Vector3(0, 0.9f, 0);
			hero.heroCollider.height = 1.8f;
			hero.heroCollider.radius = 0.4f;
			hero.heroRigidbody = heroObj.AddComponent<Rigidbody>();
			hero.heroRigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			AudioSource heroSound = heroObj.AddComponent<AudioSource>();
			hero.heroMoveSpeed = 7;
			hero.DistTime = 0.25f;
			hero.isHeroChasing = level >= 26;
			hero.heroArmoryMaterial = Kit.Asset<Material>("HeroArmory");
			Kit.Obj("HeroBody", heroObj.transform).AddComponent<SkinnedMeshRenderer>().material = hero.heroArmoryMaterial;
			hero.swordTrail = Kit.Add<Xft.XWeaponTrail>("SwordTrail", heroObj.transform);
			hero.knifePos = Kit.Obj("KnifePos", heroObj.transform);
			hero.coineffectPos = Kit.Obj("CoinEffectPos", heroObj.transform);
			hero.magnetPowerupEffect = Kit.Obj("MagnetEffect", heroObj.transform);
			hero.shieldPowerupEffect = Kit.Obj("ShieldEffect", heroObj.transform);
			hero.throwKnife = Prefab("Knife");
			hero.coinCollectFxPrefab = Prefab("CoinFx");
			hero.attackFxPrefab = Prefab("AttackFx");
			hero.deathFxPrefab = Prefab("DeathFx");
			hero.magnetCollectInit = Prefab("MagnetFx");
			hero.shieldCollectInit = Prefab("ShieldFx");
			hero.bloodimg = Prefab("Blood");
			hero.empty = Prefab("HitTarget");
			hero.jumpTarget = jumpTarget;
			// Until a cinematic trigger hands the hero its own, these stand for the cinematic hero
			// and camera that the screenshot freezes.
			hero.cinematicHero = Kit.Obj("CinematicHero", prefabs);
			hero.cinematicHero.AddComponent<Animator>();
			hero.cinematicCamera = Kit.Obj("CinematicCamera", prefabs);
			Kit.Obj("CinematicCameraAnim", hero.cinematicCamera.transform).AddComponent<Animation>();
			hero.cinematicEndPos = Prefab("CinematicEndPos");
			hero.heroShadow = Kit.Obj("HeroShadow", null, "HeroShadow");

			// The camera: its start angle from CamInitScript (the prison villain levels look from
			// further back), then it follows the hero.
			GameObject cam = Kit.Obj("Main Camera", null, "MainCamera").At(0, 3.5f, -6);
			cam.AddComponent<Camera>();
			cam.AddComponent<Animator>();
			cam.AddComponent<MyCam>();
			cam.AddComponent<CameraShake>();
			var camInit = cam.AddComponent<CamInitScript>();
			camInit.Pos1 = new Vector3(0, 4, -4);
			camInit.Rot1 = new Vector3(20, 0, 0);
			camInit.Pos2 = new Vector3(0, 3.5f, -6);
			camInit.Rot2 = new Vector3(15, 0, 0);
			camInit.isNewAngle = camInit.isPrisonVillan = level >= 12 && level <= 25;
			camInit.Snow = snow;
			camInit.FlameDust = flameDust;
			lookAt.myCam = cam;
			// Before the checkpoint is reached, a continue starts from the start.
			checkPoint.heroCheckpointPos = Vector3.zero;
			checkPoint.camCheckpointPos = camInit.isNewAngle ? camInit.Pos1 + Quaternion.Euler(camInit.Rot1) * new Vector3(0, 0, -8) : camInit.Pos2;

			// Sounds; not named "BGM", which a level destroys as the menu music.
			var audio = Kit.Add<AudioManagerScript>("AudioManager");
			audio.BGM = Kit.Add<AudioSource>("LevelMusic", audio.transform);
			audio.heroAs = heroSound;
			audio.enemyAs = Kit.Add<AudioSource>("EnemySound", audio.transform);
			audio.Sfx = Kit.Add<AudioSource>("Sfx", audio.transform);

			// The HUD and the panels.
			Transform canvas = Kit.Obj("Canvas").transform;
			var ui = canvas.gameObject.AddComponent<LevelUIManager>();
			GameObject hud = Kit.Obj("HUD", canvas);
			ui.coinParent = Kit.Obj("CoinParent", hud.transform);
			ui.coin = Kit.Label("Coins", ui.coinParent.transform);
			ui.heroLife = Kit.Label("HeroLife", hud.transform);
			ui.levelEndSlider = Kit.Add<Slider>("LevelProgress", hud.transform);
			Transform powerup = Kit.Obj("Powerup", hud.transform).transform;
			ui.powerupUI = Kit.Add<Image>("PowerupTime", powerup);
			ui.pauseButton = Kit.Button("PauseButton", hud.transform).gameObject;
			Kit.Button("ScreenshotButton", hud.transform);

			ui.panelPause = Panel("PanelPause", canvas);
			Kit.Button("ResumeButton", ui.panelPause.transform);
			Kit.Button("SettingsButton", ui.panelPause.transform);
			Kit.Button("QuitButton", ui.panelPause.transform);
			ui.panelSettings = Panel("PanelSettings", canvas);
			Kit.Button("CloseButton", ui.panelSettings.transform);
			ui.panelPauseDecision = Panel("PanelPauseDecision", canvas);
			Kit.Label("Question", ui.panelPauseDecision.transform, "Quit the level?");
			Kit.Button("YesButton", ui.panelPauseDecision.transform);
			Kit.Button("NoButton", ui.panelPauseDecision.transform);

			ui.panelLevelFailed = Panel("PanelLevelFailed", canvas);
			Transform failed = Kit.Obj("FailedWindow", ui.panelLevelFailed.transform).transform;
			failed.gameObject.AddComponent<Animator>();
			ui.levelFailedText = Kit.Label("LevelFailedText", failed);
			ui.levelFailedMountainText = Kit.Label("LevelFailedMountainText", failed);
			ui.YoudiedText = Kit.Label("YouDied", failed, "YOU DIED").gameObject;
			ui.failedText = Kit.Label("Failed", failed, "FAILED").gameObject;
			ui.panelContinue = Panel("PanelContinue", failed);
			ui.continuePanelTimer = Kit.Label("ContinueTimer", ui.panelContinue.transform);
			ui.continuePanelTotalDistText = Kit.Label("Progress", ui.panelContinue.transform);
			Kit.Button("ContinueButton", ui.panelContinue.transform);
			ui.panelContinueYes = Panel("PanelContinueYes", failed);
			Kit.Button("ContinueWithGemsButton", ui.panelContinueYes.transform);
			ui.watchVideoButton = Kit.Button("WatchVideoButton", ui.panelContinueYes.transform).GetComponent<Button>();
			Kit.Button("BackButton", ui.panelContinueYes.transform);
			ui.adRestrictPanel = Panel("AdRestrict", failed);
			ui.adRestrictPanel.AddComponent<Animator>();
			ui.adRestrictPanel.AddComponent<PanelRestrict>();
			ui.panelBackToMenu = Panel("PanelBackToMenu", failed);
			Text lives2 = Kit.Label("Lives", ui.panelBackToMenu.transform);
			Text lifeTime2 = Kit.Label("NextLife", ui.panelBackToMenu.transform);
			Kit.Button("MenuButton", ui.panelBackToMenu.transform);
			Kit.Button("RetryButton", ui.panelBackToMenu.transform);
			Kit.Button("RetryWithGemsButton", ui.panelBackToMenu.transform);
			Kit.Button("RetryWithAdButton", ui.panelBackToMenu.transform);
			ui.panelNoLives = Panel("PanelNoLives", canvas);
			Kit.Label("NoLives", ui.panelNoLives.transform, "No lives left");
			Kit.Button("CloseButton", ui.panelNoLives.transform);

			ui.panelPurchaseGemWarnig = Panel("PanelGemWarning", canvas);
			Kit.Label("Warning", ui.panelPurchaseGemWarnig.transform, "Not enough gems");
			Kit.Button("ShopButton", ui.panelPurchaseGemWarnig.transform);
			Kit.Button("CloseButton", ui.panelPurchaseGemWarnig.transform);
			ui.panelInApp = Panel("PanelInApp", canvas);
			ui.inApptextGems = Kit.Label("TotalGems", ui.panelInApp.transform);
			Button[] gemButtons = Kit.Arr(4, i => Kit.Button("Gems" + i, ui.panelInApp.transform).GetComponent<Button>());
			Kit.Button("CloseButton", ui.panelInApp.transform);

			ui.panelLevelCompleted = Panel("PanelLevelCompleted", canvas);
			Kit.Label("Completed", ui.panelLevelCompleted.transform, "LEVEL COMPLETED");
			ui.LevelCompTotCoins = Kit.Label("TotalCoins", ui.panelLevelCompleted.transform);
			ui.LevelCompTotGems = Kit.Label("TotalGems", ui.panelLevelCompleted.transform);
			Text lives = Kit.Label("Lives", ui.panelLevelCompleted.transform);
			Text lifeTime = Kit.Label("NextLife", ui.panelLevelCompleted.transform);
			Kit.Button("MenuButton", ui.panelLevelCompleted.transform);

			GameObject slides = Panel("PanelSlides", canvas);
			string[] slideNames = { "SlideSwipes", "SlideVillain", "SlideJumps", "SlideMountain" };
			GameObject[] slideLevels = Kit.Arr(4, i => Panel(slideNames[i], slides.transform, false));
			Kit.Button("CloseSlideButton", slides.transform);

			GameObject shot = Panel("PanelScreenshot", canvas, false);
			RawImage picture = Kit.Add<RawImage>("Picture", shot.transform);
			Kit.Button("ShareButton", shot.transform);
			Kit.Button("CloseButton", shot.transform);
			GameObject flash = Panel("PanelFlash", canvas);

			// The managers.
			var input = Kit.Add<InputScript>("InputScript");
			input.hero = hero;
			input.DebugText = Kit.Add<Text>("DebugText", prefabs);
			input.ResultText = Kit.Add<Text>("ResultText", prefabs);
			var gmObj = Kit.Obj("GameManager", null, "GM");
			var gm = gmObj.AddComponent<GameManager>();
			gm.hero = hero;
			gm.myLevelUIManager = ui;
			gm.inputManager = input;
			gm.bgmAudioSource = audio.BGM.gameObject;
			gm.gameEndDist = end;
			gm.myCheckPoint = checkPoint;
			gm.coinPowerup = Kit.Obj("CoinMagnet", active: false);
			gm.coinPowerup.AddComponent<CoinPowerup>().hero = hero;
			gm.brokenBridge = Prefab("BrokenBridge");
			gm.powerupText = Kit.Label("PowerupText", powerup);
			gm.powerupImg = Kit.Add<Image>("PowerupIcon", powerup);
			gm.checkpointCounterText = Kit.Label("CheckpointCounter", hud.transform);
			gm.isSoldiersInScene = level <= 11;
			gm.soldierManager = Kit.Add<SoldierManagerScript>("SoldierManager");
			gm.soldierManager.soldiers = new EnemyTest[0];
			gm.isObstOnScene = true;
			gm.obstManager = obstManager;
			gm.heroArmory = Kit.Arr(4, i => (Texture)new Texture2D(1, 1) { name = "Outfit" + i });
			gm.gemValues = new[] { 125, 280, 600, 1200 };
			gm.gemIngameValues = Kit.Arr(4, i => Kit.Label("Gems", gemButtons[i].transform));
			gm.panelSlides = slides;
			gm.SlideLevels = slideLevels;
			gm.prisonLight = prisonLight;
			gm.mountainLight = mountainLight;

			var lifeManager = Kit.Add<LifeManagerScript>("LifeManager");
			lifeManager.isGame = true;
			lifeManager.livesText = lives;
			lifeManager.lifeTime = lifeTime;
			lifeManager.livesText2 = lives2;
			lifeManager.lifeTime2 = lifeTime2;
			gm.lifeManager = lifeManager;

			var share = Kit.Add<NativeShare>("NativeShare");
			share.scrnShot = picture;
			share.panelScreenshot = shot;
			share.panelLevelUI = hud;
			share.panelFlash = flash;
			share.myGamemnager = gm;

			Kit.Add<SceneAdManager>("SceneAdManager").zoneId = "rewardedVideo";
			var iap = Kit.Add<IAPManager>("IAPManager");
			iap.isGameScene = true;
			iap.myDebugText = Kit.Add<Text>("IAPDebugText", prefabs);
			iap.inAppButtons = gemButtons;
			iap.moneyText = Kit.Arr(4, i => Kit.Label("Price", gemButtons[i].transform));
			iap.gemsVals = iap.moneyVals = iap.gemReqVal = iap.goldReqVal = new int[0];

			AddLevelExtras(scene, level);
			// A continue before the checkpoint is reached gives the mountain villain back its start.
			EscapeVillain escape = Object.FindObjectOfType<EscapeVillain>();
			if (escape != null)
			{
				checkPoint.escapeVillainHP = escape.lifeCount;
				checkPoint.enemyPos = escape.transform.position.x;
			}
		}
	}
}
