// The levels' soldiers, villains, cinematic and camera triggers, added to the track that
// BuildLevel (Scenes.Levels.cs) lays; z along the track, lanes x -2.2, 0 and 2.2, the hero starts
// at z 0 and runs 7 units a second.
//   Camera triggers (all lanes): z 30 CamDown, z 90 CamDownUp, z 190 CameraFT.
//   Cinematic (left lane): z 44 CinematicTrigger, z 46 RunTrigger, z 48 the swing (CAnimTrigger):
//     the hero hides until the event RightCinematic1 on "SwingHero", then goes on from z 56.
//   J1..J11, soldiers for the left lane: Soldier1 at z 80 runs at the hero from z 66, its hit
//     zone (HHit) 7 to 1 units in front of it; Soldier2 stands beside the track (x -4.4) at z 110,
//     steps into the hero's lane and runs from z 96, hit zone HJumpHit.
//   J12..J25, the prison villain starts 6 behind the hero; it closes in at once, and again after
//     each miss from the chase triggers at z 40, 90 (two lanes) and 140; it jumps at z 50.
//   M26..M50, the mountain villain starts 5.1 ahead in the middle lane, turns into the right lane
//     at z 12 and slows down for the hero at the distance triggers at z 25, 65, 105, 145 and 185
//     (right lane); 3 HP.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		static partial void AddLevelExtras(string scene, int level)
		{
			Transform track = GameObject.Find("Track").transform;
			GameObject Zone(string name, Transform parent, string tag, float x, float z, float w, float d) { return Kit.Box(name, parent, tag, x, 1.5f, z, w, 3, d, true); }
			// A body that trips the track's triggers: a trigger box and a kinematic Rigidbody.
			GameObject Body(string name, string tag, float y, float z)
			{
				GameObject g = Kit.Obj(name, null, tag).At(0, y, z);
				BoxCollider c = g.AddComponent<BoxCollider>();
				c.center = new Vector3(0, 1, 0);
				c.size = new Vector3(1, 2, 1);
				c.isTrigger = true;
				Rigidbody r = g.AddComponent<Rigidbody>();
				r.isKinematic = true;
				r.useGravity = false;
				g.AddComponent<Animator>();
				Kit.Obj("VillainShadow", g.transform);
				return g;
			}

			Zone("CamDown", track, "CamDown", 0, 30, 7, 1);
			Zone("CamDownUp", track, "CamDownUp", 0, 90, 7, 1);
			Zone("CameraFT", track, "CameraFT", 0, 190, 7, 1);

			Zone("CinematicTrigger", track, "CinematicTrigger", -2.2f, 44, 2, 1);
			Zone("RunTrigger", track, "RunTrigger", -2.2f, 46, 2, 1);
			GameObject swing = Zone("CinematicSwing", track, "CAnimTrigger", -2.2f, 48, 2, 1);
			GameObject cinematicCam = Kit.Obj("CinematicCam", swing.transform, active: false).At(-5, 3, 44);
			cinematicCam.AddComponent<Camera>();
			Kit.Obj("CinematicCamAnim", cinematicCam.transform).AddComponent<Animation>();
			GameObject swingHero = Kit.Obj("SwingHero", swing.transform).At(-2.2f, 0.24f, 48);
			swingHero.AddComponent<Animator>();
			swingHero.AddComponent<AudioSource>();
			swingHero.AddComponent<HeroCinematic>().audioManagerScript = GameObject.Find("AudioManager");
			Kit.Obj("CinematicEnd", swing.transform, active: false).At(-2.2f, 0.24f, 56);

			// The HUD's coin icon turns.
			Image coinIcon = Kit.Add<Image>("CoinIcon", GameObject.Find("CoinParent").transform);
			coinAnim spin = coinIcon.gameObject.AddComponent<coinAnim>();
			spin.coin = coinIcon;
			spin.coins = Kit.Arr(6, i => Kit.Asset<Sprite>("Coin" + i));
			spin.timeSpeed = 0.05f;

			if (level <= 11)
			{
				SoldierManagerScript manager = GameObject.Find("SoldierManager").GetComponent<SoldierManagerScript>();
				EnemyTest Soldier(string name, float x, float z, string hitTag, bool laneChange)
				{
					GameObject s = Kit.Obj(name, manager.transform, "Obst").At(x, 0.24f, z);
					BoxCollider c = s.AddComponent<BoxCollider>();
					c.center = new Vector3(0, 1, 0);
					c.size = new Vector3(1, 2, 1);
					s.AddComponent<Animator>();
					Zone("HitZone", s.transform, hitTag, x, z - 4, 1.6f, 6);
					EnemyLaneScript lane = Zone("LaneTrigger", s.transform, null, -2.2f, z - 14, 2, 2).AddComponent<EnemyLaneScript>();
					lane.canStartRun = true;
					lane.laneChange = laneChange;
					return s.AddComponent<EnemyTest>();
				}
				manager.soldiers = new[] { Soldier("Soldier1", -2.2f, 80, "HHit", false), Soldier("Soldier2", -4.4f, 110, "HJumpHit", true) };
			}
			else if (level <= 25)
			{
				GameObject v = Body("ChaseVillain", "ChaseVillain", 0.6f, -6);
				ChaseVillain chase = v.AddComponent<ChaseVillain>();
				chase.speedVal = 3;
				chase.shadow = GameObject.Find("VillainShadow");
				chase.trailRender = Kit.Add<Xft.XWeaponTrail>("VillainTrail", v.transform);
				chase.particleEffect = Kit.Obj("JumpAttackEffect", v.transform);
				chase.particleEffect.AddComponent<ParticleSystem>();
				// The marker runs level with the villain; the struck lanes light up in front of it.
				chase.followMarker = Kit.Obj("FollowMarker").At(-0.25f, 0, -4);
				float[] laneX = { 0, -2.2f, 2.2f };
				string[] laneName = { "HitAreaMiddle", "HitAreaLeft", "HitAreaRight" };
				chase.hitAreas = Kit.Arr(3, i => Kit.Obj(laneName[i], chase.followMarker.transform).At(laneX[i], 0, -2));
				float[] chaseAt = { 40, 90, 140 };
				for (int i = 0; i < 3; i++)
					Zone("ChaseTrigger" + (i + 1), track, null, 0, chaseAt[i], 7, 1).AddComponent<ChaseVillainMovementTrigger>().canShowTwo = i == 1;
				Zone("VillainJump", track, "ChaseVillainMotion", 0, 50, 7, 1).AddComponent<ChaseVillainMoveControlTrigger>().Jump = true;
			}
			else
			{
				GameObject v = Body("EscapeVillain", "EscapeVillain", 0.24f, 5.1f);
				EscapeVillain escape = v.AddComponent<EscapeVillain>();
				escape.escapeVillainAnim = v.GetComponent<Animator>();
				escape.speed = 7;
				escape.moveSpeed = 3;
				escape.lifeCount = 3;
				escape.shadow = GameObject.Find("VillainShadow");
				escape.text = Kit.Add<TextMesh>("VillainHP", v.transform);
				escape.hit = Kit.Obj("HitEffect", v.transform);
				escape.hit.AddComponent<ParticleSystem>();
				Zone("VillainTurnRight", track, null, 0, 12, 2, 1).AddComponent<EscapeVillainMovementControl>().turnRight = true;
				Zone("VillainJump", track, null, 2.2f, 50, 2, 1).AddComponent<EscapeVillainMovementControl>().jump = true;
				for (int i = 0; i < 5; i++)
					Zone("DistanceTrigger" + (i + 1), track, null, 2.2f, 25 + 40 * i, 2, 1).AddComponent<EscapeVillainDistanceTrigger>();
			}
		}
	}
}
