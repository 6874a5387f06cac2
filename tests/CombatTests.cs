/*
 * Plays the CombatSystem scene: the hero in the middle strikes the enemy in the swiped lane while
 * one enemy at a time attacks. Animation events are sent by the test with "event", so each strike
 * is a swipe, then HeroHit, then EndAttack or ComboEnd, and a death needs the enemy's EnemyDeath.
 * gameEndCount counts kills. Six kills show You Won and a killed hero shows You Failed.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CombatTests : GameTest
{
	// Lanes: up SoldierUp, down SoldierDown, left MCLeft, right JCRight (3 lives); SoldierNext then MCNext run in.
	void Strike(string dir, string end = "EndAttack") { Run("swipe " + dir, "event Hero HeroHit", "event Hero " + end); }
	void Finish(string dir, string enemy) { Run("swipe " + dir, "event Hero ComboEnd", "event " + enemy + " EnemyDeath"); }
	/// <summary>
	/// Reads the name of the state the object's Animator is in.
	/// </summary>
	static string State(string name) { return GameObject.Find(name).GetComponent<Animator>().currentState; }
	static string Result { get { return Get<CombatManager>().textResult.text; } }

	[Fact]
	public void BeatingEveryEnemyShowsYouWonAndRestartReloads()
	{
		Start("CombatSystem");
		CombatManager m = Get<CombatManager>();
		// All four enemies start at their lane's end position.
		for (int i = 0; i < 4; i++) Assert.Equal(m.endPos[i].transform.position, m.enemies[i].transform.position);
		// After 1.2 s the target enemy is in its attack state, which differs by enemy kind.
		Run("wait 1.2");
		Assert.StartsWith(m.enemies[m.targetEnemyPos].isSoldier ? "Soldier_Combat_Attack" : m.enemies[m.targetEnemyPos].isMC ? "MC_AttackReady" : "JC_AttackReady",
			m.enemies[m.targetEnemyPos].animController.currentState);

		// The down swipe during the up strike is ignored, so SoldierDown survives.
		Run("swipe up", "swipe down", "event Hero HeroHit", "event Hero EndAttack");
		Assert.Equal(1, m.enemies[1].isEnemyAlive);
		// Once a lane's enemy dies the next one runs in, and a second lets it arrive.
		Run("event SoldierUp EnemyDeath", "wait 1");
		Strike("up"); Run("wait 1");
		Strike("down"); Run("event SoldierDown EnemyDeath");
		Strike("left"); Finish("left", "MCLeft");
		Strike("right"); Strike("right"); Finish("right", "JCRight");
		Strike("up"); Finish("up", "MCNext");
		// Six kills: SoldierUp, SoldierNext, SoldierDown, MCLeft, JCRight and MCNext.
		Assert.Equal(6, m.gameEndCount);
		// The result panel opens about 3 seconds after the last kill. Restart then reloads the
		// scene with the result text and the count reset.
		Run("wait 2.9");
		Assert.False(m.endPanel.activeSelf);
		Run("wait 0.2");
		Assert.Equal("You Won", Result);

		Run("click CombatManager.RestartFight", "wait 0.1");
		Assert.Equal("CombatSystem", Scene);
		Assert.Equal("", Result);
		Assert.Equal(0, Get<CombatManager>().gameEndCount);
	}

	[Fact]
	public void AnEnemysKillShowsYouFailedAndStopsTheHero()
	{
		Start("CombatSystem");
		// The killed hero enters a Death state and the other enemies go idle, except whichever one
		// is attacking. Later swipes do nothing, and You Failed shows after about 2 s.
		Run("wait 1.2", "event MCLeft MCKillsHero", "event Hero HeroCombatDeath");
		Assert.StartsWith("Death", State("Hero"));
		int target = Get<CombatManager>().targetEnemyPos;
		if (target != 0) Assert.Equal("Sol_Idle", State("SoldierUp"));
		if (target != 2) Assert.Equal("MC_Idle", State("MCLeft"));
		Run("swipe up");
		Assert.StartsWith("Death", State("Hero"));
		Assert.Equal(1, Get<CombatManager>().enemies[0].isEnemyAlive);
		Run("wait 2.1");
		Assert.Equal("You Failed", Result);
	}

	[Fact]
	public void AnMCTakesTwoStrikesAndAJCItsLives()
	{
		Start("CombatSystem");
		CombatManager m = Get<CombatManager>();
		Run("wait 1.2");
		// An MC takes the first strike as a hit and dies to the second, the hero's HCombo2.
		Strike("left");
		Assert.Equal(1, m.enemies[2].isEnemyAlive);
		Assert.Equal("MC_FHit", State("MCLeft"));
		Run("swipe left");
		Assert.Equal("HCombo2", State("Hero"));
		Assert.Equal("MC_Death2", State("MCLeft"));
		Assert.Equal(0, m.enemies[2].isEnemyAlive);
		Run("event Hero ComboEnd");

		// A JC shows its lives on a label: 2 after one strike, still alive after two, dead on the
		// third.
		Strike("right");
		Assert.Equal("2", GameObject.Find("JCRight").GetComponentInChildren<Text>().text);
		Strike("right");
		Assert.Equal(1, m.enemies[3].isEnemyAlive);
		Run("swipe right");
		Assert.StartsWith("JC_Death", State("JCRight"));
		Assert.Equal(2, m.gameEndCount);
	}

	[Fact]
	public void AFreedLaneWaitsForItsReplacement()
	{
		Start("CombatSystem");
		CombatManager m = Get<CombatManager>();
		Run("wait 1.2");
		Strike("up");
		// Killing SoldierUp puts SoldierNext in slot 0 at once, before it has arrived.
		EnemyCombat next = GameObject.Find("SoldierNext").GetComponent<EnemyCombat>();
		Assert.Same(next, m.enemies[0]);
		Assert.InRange(next.transform.position.z - m.endPos[0].transform.position.z, 2.5f, 3f); // runs in from 3 beyond
		// Not in place yet: a strike up is refused (the soldier's hit trigger is never set).
		Run("swipe up");
		Assert.Equal("IdleToRun", State("SoldierNext"));
		Assert.Equal(1, m.gameEndCount);

		// Once in place it can be struck: maxEnemyListVal falls to 0, and after the kill MCNext
		// takes slot 0.
		Run("wait 1");
		Assert.Equal(m.endPos[0].transform.position, next.transform.position);
		Assert.Equal(1, next.isEnemyAlive);
		Assert.Equal(0, m.maxEnemyListVal);
		Strike("up");
		Assert.Equal(2, m.gameEndCount);
		Assert.Equal("MCNext", m.enemies[0].name);
	}

	[Fact]
	public void ATapBlocksTowardTheAttackerUntilTheNextStrike()
	{
		Start("CombatSystem");
		Run("wait 1.2", "tap");
		HeroCombat hero = Get<HeroCombat>();
		Assert.True(hero.isShiedOn);
		Assert.Equal("Block", State("Hero"));
		// Facing by lane: 0 (up) is forward, 1 (down) back, 2 left and 3 right.
		Vector3[] facing = { Vector3.forward, Vector3.back, Vector3.left, Vector3.right };
		Assert.Equal(facing[Get<CombatManager>().targetEnemyPos], hero.transform.forward);
		Run("swipe down");
		Assert.False(hero.isShiedOn);
		Assert.Equal(Vector3.back, hero.transform.forward);
	}
}
