/*
 * Runs a fight scene. At start it places enemies by a random permutation, and one second later it
 * picks a random living enemy and fires one of two attack triggers for its kind. EnemyCombat
 * shares maxEnemies, maxEnemyListVal, endPos, moveEnemyVal, endPanel, textResult and hero with
 * this class, and calls RandomEnemySelection to start each next attack. Update watches
 * gameEndCount and shows the win panel three seconds after it equals totalEnemies.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CombatManager : MonoBehaviour
{
	public EnemyCombat[] enemies;
	public HeroCombat hero;
	public CameraShake myCamera;
	public List<GameObject> maxEnemies;
	public int maxEnemyListVal;
	public GameObject endPanel;
	public Text textResult;
	List<int> uniqueNumbers;
	List<int> finishedList;
	List<int> values;
	public int rand;
	public int targetEnemyPos;
	public bool isEnemyAnimStarted;
	public int moveEnemyVal = 0;
	public GameObject[] endPos;
	private int totalEnemies;
	private bool gameEnd;
	public int gameEndCount;


	void Start()
	{
		gameEnd = false;
		endPanel.SetActive(false);
		textResult.text = string.Empty;
		RandomizePos();
		isEnemyAnimStarted = false;

		// maxEnemyListVal is the index of the last maxEnemies entry. EnemyCombat lowers it on each
		// arrival, and it reaches -1 when the list is empty.
		maxEnemyListVal = maxEnemies.Count - 1;
		values = new List<int>();
		Invoke("CheckAliveEnemies", 1.0f);
		// Taken before any arrivals shrink maxEnemies. For example, 3 queued enemies give 7.
		totalEnemies = maxEnemies.Count + 4;
		print("totalEnemies" + totalEnemies);
	}

	void Update()
	{
		if (gameEnd == false) {
			print ("gameEndCount ="+ gameEndCount); 
			// The test is exact equality and runs only once, because gameEnd then stops it.
			if (gameEndCount == totalEnemies) {
				Invoke ("EndPanelDisplay", 3.0f);
				gameEnd = true;
			}
		}


	}

	void EndPanelDisplay()
	{
		endPanel.SetActive(true);
		textResult.text = "You Won";
	}
	/// <summary>
	/// Draws each index from 0 to enemies.Length-1 once without repeats and puts enemy i at
	/// endPos[i]. Enemy val records i in enemyPosVal. For example, with 3 enemies and draws 2,0,1,
	/// enemies[2].enemyPosVal becomes 0. endPos needs at least enemies.Length entries.
	/// </summary>
	void RandomizePos()
	{
		uniqueNumbers = new List<int>();
		finishedList = new List<int>();
		for (int i = 0; i < enemies.Length; i++)
		{
			uniqueNumbers.Add(i);
		}

		for (int i = 0; i < enemies.Length; i++)
		{
			int val = uniqueNumbers[Random.Range(0, uniqueNumbers.Count)];
			finishedList.Add(val);
			uniqueNumbers.Remove(val);
			enemies[i].transform.position = enemies[val].transform.position;

			enemies[i].transform.position = endPos[i].transform.position;
			enemies[val].enemyPosVal = i;
		}
	}
	/// <summary>
	/// Rebuilds values from the enemies whose isEnemyAlive is 1. No attack starts if that list is
	/// empty or the hero is in Hero_Death.
	/// </summary>
	void CheckAliveEnemies()
	{
		print ("CheckAliveEnemies");
		EnemyIdleAnimOffset ();
		isEnemyAnimStarted = true;
		values.Clear();
		for (int i = 0; i < enemies.Length; i++)
		{
			if (enemies[i].GetComponent<EnemyCombat>().isEnemyAlive == 1)
			{
				values.Add(i);
			}
		}
		foreach (int value in values)
		{
			print(value);
		}
		if (values.Count != 0) {
			if (!hero.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Hero_Death"))
			{
				RandomComparmentNumbers ();
			}
		}



	}
	/// <summary>
	/// Each call gives every enemy's animator a fresh random Offset between 0.1 and 0.9.
	/// </summary>
	void EnemyIdleAnimOffset()
	{
	for (int i = 0; i < enemies.Length; i++)
	{
			enemies [i].animController.SetFloat ("Offset",Random.Range (0.1f, 0.9f));

	}

	}
	void RandomComparmentNumbers()
	{
		uniqueNumbers = new List<int>();
		finishedList = new List<int>();
		for (int i = 0; i < values.Count; i++)
		{
			uniqueNumbers.Add(values[i]);
		}

		for (int i = 0; i < values.Count; i++)
		{
			int val = uniqueNumbers[Random.Range(0, uniqueNumbers.Count)];
			finishedList.Add(val);
			uniqueNumbers.Remove(val);
		}


		if (!hero.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Hero_Death"))
		{
			// The attacker is a uniform pick from values. For example, values {0,2} and ran 1 give
			// rand 2.
			int ran = Random.Range(0, values.Count);
			rand = values[ran];
			// The flags are checked in the order soldier, MC, JC. An enemy with none set fires no
			// trigger but still becomes targetEnemyPos.
			if (enemies[rand].isSoldier)
			{

				int ranNum = Random.Range(0, 2);
				if (ranNum == 0)
				{
					enemies[rand].GetComponent<Animator>().SetTrigger("Soldier_Combat_Attack1");
				}
				else
				{
					enemies[rand].GetComponent<Animator>().SetTrigger("Soldier_Combat_Attack2");
				}

			}
			else if (enemies[rand].isMC)
			{

				int ranNum = Random.Range(0, 2);
				if (ranNum == 0)
				{
					enemies[rand].GetComponent<Animator>().SetTrigger("MC_AttackReady2");
				}
				else
				{
					enemies[rand].GetComponent<Animator>().SetTrigger("MC_AttackReady1");
				}

			}
			else if (enemies[rand].isJC)
			{

				int ranNum = Random.Range(0, 2);
				if (ranNum == 0)
				{
					enemies[rand].GetComponent<Animator>().SetTrigger("JC_AttackReady2");
				}
				else
				{
					enemies[rand].GetComponent<Animator>().SetTrigger("JC_AttackReady1");
				}

			}
			targetEnemyPos = rand;
			isEnemyAnimStarted = false;
		}

	}

	/// <summary>
	/// EnemyCombat calls this, which reruns the whole selection, including the new idle offsets.
	/// </summary>
	public void RandomEnemySelection()
	{
		print (isEnemyAnimStarted);
		CheckAliveEnemies ();

	}

	public void RestartFight()
	{
		// Reloading the scene by name resets all fight state.
		SceneManager.LoadScene("CombatSystem");
	}


}
