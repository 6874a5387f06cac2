/*
 * Walks an enemy, once canStart is set, at 4 units per second to endPos[moveEnemyVal] of the
 * combat manager. On arrival it marks the enemy alive, pops the last maxEnemies entry, and asks
 * for an attacker while entries remain. The kill methods fire one of two hero death triggers and
 * show the failure panel two seconds later. EnemyDeath asks for the next attacker only once every
 * queued enemy has arrived.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyCombat : MonoBehaviour {

	public CombatManager combatManagerScript;
	public bool isSoldier;
	public bool isMC;
	public bool isJC;
	[HideInInspector]
	public Animator animController;
	public int isEnemyAlive;
	public int enemyPosVal;
	public Text jclife;
	public int jcLifeCount;
	public int mcDoubleHit;
	public bool canStart;

	private bool isReachedFightArea;
	// Use this for initialization

	void Start () {
		isReachedFightArea = false;
		if (isJC) {
			jclife.text = jcLifeCount.ToString ();
		}
		if (isMC) {
			mcDoubleHit = 1;
		}
		animController = GetComponent<Animator> ();

	}

	// Update is called once per frame
	void Update () {

		if (canStart) {
			if (isReachedFightArea == false) {
				// Unity's Vector3 inequality compares approximately, and MoveTowards lands exactly
				// on the target, so the arrival branch is reached.
				if (transform.position != combatManagerScript.endPos[combatManagerScript.moveEnemyVal].transform.position)
				{
					var step = 4f * Time.deltaTime; // move speed
					transform.position = Vector3.MoveTowards(this.transform.position, combatManagerScript.endPos[combatManagerScript.moveEnemyVal].transform.position, step);

				}
				else
				{
					isEnemyAlive =1;
					// This removes the last entry in the list, which need not be this enemy's own
					// object.
					combatManagerScript.maxEnemies.Remove(combatManagerScript.maxEnemies[combatManagerScript.maxEnemyListVal].transform.gameObject);
					combatManagerScript.maxEnemyListVal --;
					if (isMC) {
						mcDoubleHit = 1;
					}
					GetComponent<Animator> ().SetTrigger ("RunToIdle");
					RandEnemyCall ();
					canStart = false;
					// canStart and isReachedFightArea both keep the arrival branch from running a
					// second time.
					isReachedFightArea = true;
				}
			}
		}


	}



	void SoldierKillsHero()
	{
		if (combatManagerScript.hero.isHeroAlive) {
			int ranNum = Random.Range (0, 2);
			if (ranNum == 0) {
				combatManagerScript.hero.GetComponent<Animator> ().SetTrigger ("Death1");
			} else {
				combatManagerScript.hero.GetComponent<Animator> ().SetTrigger ("Death2");
			}
			Invoke ("CombatEndPanel", 2.0f);
		}
	}

	void MCKillsHero()
	{
		if (combatManagerScript.hero.isHeroAlive) {
			int ranNum = Random.Range (0, 2);
			if (ranNum == 0) {
				combatManagerScript.hero.GetComponent<Animator> ().SetTrigger ("Death1");
			} else {
				combatManagerScript.hero.GetComponent<Animator> ().SetTrigger ("Death2");
			}
			Invoke ("CombatEndPanel", 2.0f);
		}
	}

	void JCKillsHero()
	{
		if (combatManagerScript.hero.isHeroAlive) {
			int ranNum = Random.Range (0, 2);
			if (ranNum == 0) {
				combatManagerScript.hero.GetComponent<Animator> ().SetTrigger ("Death1");
			} else {
				combatManagerScript.hero.GetComponent<Animator> ().SetTrigger ("Death2");
			}
		}
		// Unlike the soldier and MC versions, this schedules the panel even when the hero is no
		// longer alive.
		Invoke ("CombatEndPanel", 2.0f);
	}

	void CombatEndPanel()
	{
		combatManagerScript.endPanel.SetActive(true);
		combatManagerScript.textResult.text = "You Failed";
	}

	void RandEnemyCall()
	{
		// Reads the index after this arrival's decrement. With 2 queued enemies, the first arrival
		// leaves 0 and calls, while the second leaves -1 and does not.
		if (combatManagerScript.maxEnemyListVal >=0)
			{
			combatManagerScript.RandomEnemySelection();
		}
	}

	void DealyRandEnemyCall()
	{
		// This is the opposite case to RandEnemyCall: a death starts the next attack only when no
		// queued arrival is left to start it.
		if (combatManagerScript.maxEnemyListVal<0)
		{
			combatManagerScript.RandomEnemySelection();
		}
	}
	public void EnemyDeath ()
	{
		DealyRandEnemyCall();
	}

}
