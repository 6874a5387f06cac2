/*
 * Plays the jungle, prison and mountain levels with scripted waits, swipes, taps and animation
 * events, then reads enemy state, hero flags, shown objects and prefs. Kill is the tap plus the
 * two hero animation events that finish an attack. At 7 units a second each wait stands for a
 * stretch of track, so the timings in each test place the hero.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The soldiers, the two villains, the cinematic and the camera, as example/Scenes.LevelExtras.cs
/// places them: the hero runs 7 units a second from z 0; the left lane holds the cinematic (z 48)
/// and, in J1..J11, Soldier1 (z 80) and Soldier2 (z 110).
/// </summary>
public class VillainTests : GameTest
{
	static readonly string[] Kill = { "tap", "event Hero AttackEndDeath", "event Hero EndAttack" };

	/// <summary>Into the left lane once the wall is passed, through the cinematic, on from z 56.</summary>
	void LeftLanePastTheCinematic()
	{
		// 3.3 s and then 3.6 s more, 6.9 s in all, reach the cinematic, which hides the hero until
		// its end event fires.
		Run("wait 3.3", "swipe left", "wait 3.6");
		Assert.False(Shown("Hero"));
		Run("event SwingHero RightCinematic1");
	}

	[Fact]
	public void AnAttackInTheHitZoneKillsTheSoldier()
	{
		Play("J2", () => Pref("EnemyTotalDeath", 4));
		LeftLanePastTheCinematic();
		Run("wait 2.3");
		// At 2.3 s past the cinematic the soldier is no longer running; 4 prior deaths plus this
		// kill report the five-enemy achievement.
		Assert.False(Get<EnemyTest>().canVillainRun);
		Run(Kill);
		Assert.Equal(5, Int("EnemyTotalDeath"));
		Assert.Contains("ACHIEVEMENT_ID_ENEMIES_5", Log);
		Run("wait 2.1");
		Assert.False(Shown("Soldier1"));
		// The second one steps in from beside the track and dies the same way.
		Run("wait 2");
		// -2.2 is the left lane x, the same one the steering test checks.
		Assert.Equal(-2.2f, GameObject.Find("Soldier2").transform.position.x);
		Run(Kill);
		Assert.Equal(6, Int("EnemyTotalDeath"));
		Assert.False(Hero.isHeroDead);
	}

	[Fact]
	public void RunningIntoASoldierKillsTheHeroAndAContinuePutsItBack()
	{
		Play("J2");
		LeftLanePastTheCinematic();
		Run("wait 1.6");
		// At 1.6 s the soldier still runs at the hero, and 1.9 s later the hero is dead short of
		// the soldier's z 80.
		Assert.True(Get<EnemyTest>().canVillainRun);
		Run("wait 1.9");
		Assert.True(Hero.isHeroDead);
		Assert.True(GameObject.Find("Soldier1").transform.position.z < 80);
		Run("event Hero HeroDeathShow", "wait 1.1", "click GameManager.OnClickContinueCheckPoint 0", "wait 1.1");
		// Continuing from checkpoint 0 puts Soldier1 back at z 80, expects Z at 73 and counts no
		// enemy death.
		Assert.Equal(80, GameObject.Find("Soldier1").transform.position.z);
		Assert.Equal(73, Z);
		Assert.Equal(0, Int("EnemyTotalDeath"));
	}

	[Fact]
	public void ThePrisonVillainFallsBackWhenTheHeroLeavesTheStruckLane()
	{
		Play("J13");
		Run("wait 2");
		Assert.True(Shown("HitAreaMiddle") && !Shown("HitAreaRight"));
		Assert.Equal("ChaseEnemyHit", Get<ChaseVillain>().GetComponent<Animator>().currentState);
		// Swiping out before the attack event leaves the hero alive and the villain more than 4.5
		// units behind.
		Run("swipe right", "wait 0.4", "event ChaseVillain ChaseVillainAttack", "wait 1.5");
		Assert.False(Hero.isHeroDead || Shown("HitAreaMiddle"));
		Assert.True(Z - Get<ChaseVillain>().transform.position.z > 4.5f);
		// It holds back until the next chase trigger (z 40), then closes in on the new lane.
		Run("wait 4");
		Assert.True(Shown("HitAreaRight"));
	}

	[Fact]
	public void StayingInTheStruckLaneKillsTheHero()
	{
		Play("J13");
		Run("wait 2", "event ChaseVillain ChaseVillainAttack");
		Assert.True(Hero.isHeroDead && Hero.heroMoveSpeed == 0);
		Assert.Equal("HeroDeath", Hero.heroAnimator.currentState);
		float villainZ = Get<ChaseVillain>().transform.position.z;
		Run("event Hero HeroDeathShow", "wait 1.1");
		Assert.True(Shown("PanelLevelFailed"));
		// After the death the villain must not move on while the failed panel shows.
		Assert.Equal(villainZ, Get<ChaseVillain>().transform.position.z);
	}

	[Fact]
	public void ThePrisonVillainStopsAtTheLevelEnd()
	{
		Play("J13");
		// By 31 s the level end is reached: the villain is disabled and idles, and the end
		// achievement is logged.
		Run("swipe right", "wait 31");
		Assert.False(Get<ChaseVillain>().enabled);
		Assert.Equal("ChaseIdle", Get<ChaseVillain>().GetComponent<Animator>().currentState);
		Assert.Contains("ACHIEVEMENT_ID_PLACEHOLDER", Log);
	}

	[Fact]
	public void ThreeHitsInTheWindowBeatTheMountainVillain()
	{
		Play("M27", () => Pref("Subchapters", 26));
		Run("wait 0.5", "swipe right", "wait 3.7");
		// The first hit lands 4.2 s in, inside the villain's lane; the counter then shows 2.
		Run(Kill);
		Assert.Equal("2", Get<EscapeVillain>().text.text);
		Run("wait 5.9");
		Run(Kill);
		// Hits at 10.1 s and 15.65 s land in the later windows, and the win raises Subchapters
		// from 26 to 27.
		Run("wait 5.55");
		Run(Kill);
		Assert.True(Get<EscapeVillain>().isDead && Hero.heroMoveSpeed == 0);
		Assert.Equal("YOU WON!", Get<LevelUIManager>().levelFailedText.text);
		Assert.Equal(27, Int("Subchapters"));
		Run("wait 2.1");
		Assert.True(Shown("PanelLevelCompleted"));
	}

	[Fact]
	public void OutOfItsLaneATapTakesNoHp()
	{
		Play("M27");
		// Without the swipe the same 4.2 s tap leaves lifeCount 3 and speed 7.
		Run("wait 4.2");
		Run(Kill);
		Assert.Equal(3, Get<EscapeVillain>().lifeCount);
		Assert.Equal(7, Get<EscapeVillain>().speed);
	}

	[Fact]
	public void TheMountainVillainReachingTheLevelEndLosesTheLevel()
	{
		Play("M27");
		// Left alone, the villain escapes by 30.5 s, before Z reaches 200.
		Run("wait 0.5", "swipe right", "wait 30");
		Assert.Equal(3, Get<EscapeVillain>().lifeCount);
		Assert.True(Z < 200);
		Assert.Equal("YOU FAILED !", Get<LevelUIManager>().levelFailedMountainText.text);
		Assert.True(Shown("PanelLevelFailed"));
	}

	[Fact]
	public void TheCinematicHidesTheHeroUntilItsEndEvent()
	{
		Play("J13");
		Run("wait 3.3", "swipe left", "wait 3.6");
		Assert.False(Shown("Hero") || Shown("Main Camera"));
		Assert.True(Shown("CinematicCam") && Shown("SwingHero"));
		Run("event SwingHero RightCinematic1");
		Assert.True(Shown("Hero") && Shown("Main Camera") && !Shown("CinematicCam"));
		Assert.Equal(56, Z, 1);
		Assert.Equal(7, Hero.heroMoveSpeed);
		Assert.False(Hero.isCinemeaticSceneOn);
		Run("wait 1");
		Assert.Equal("HeroRun", Hero.heroAnimator.currentState);
	}

	[Fact]
	public void ALaneChangeThatTheCinematicCutsOffLeavesSteeringOn()
	{
		Play("J2");
		Run("wait 6.5", "swipe left", "wait 0.3");
		Assert.False(Shown("Hero"));
		Run("event SwingHero RightCinematic1", "swipe right", "wait 0.5");
		// Steering must still work after the cut: the swipe moves the hero off the left lane x.
		Assert.NotEqual(-2.2f, Hero.transform.position.x);
	}

	[Fact]
	public void TheCameraTakesItsAngleFollowsShakesAndPlaysItsTriggers()
	{
		Play("J13");
		Transform cam = Camera.main.transform;
		Assert.Equal(6.74f, cam.position.y, 2);
		Assert.Equal(20, cam.eulerAngles.x, 1);
		float offset = cam.position.z - Z;
		Run("wait 2", "swipe right", "wait 0.4", "event ChaseVillain ChaseVillainAttack");
		// The attack shakes the camera; 2.5 s later it is back at x 0 with its original follow
		// offset.
		Assert.True(cam.position.x != 0 || cam.position.y != 6.74f);
		Run("wait 2.5");
		Assert.Equal(0, cam.position.x);
		Assert.Equal(offset, cam.position.z - Z, 2);
		Assert.Equal("CamDownNormal", cam.GetComponent<Animator>().currentState);
	}

	[Fact]
	public void TheFirstMountainLevelHasSnowNotThePrisonsFlameDust()
	{
		Play("M26");
		Assert.True(Shown("Snow") && !Shown("FlameDust"));
	}
}
