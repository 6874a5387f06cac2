using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Fleeing enemy in the chase level. Runs forward each frame at speed minus reduceSpeedby, so a
/// negative reduceSpeedby makes it faster and a positive one slows it.
/// </summary>
public class EscapeVillain : MonoBehaviour
{

	public HeroScript hero;
	GameObject levelEndSCript;
	public EndScene levelEndVal;
	[HideInInspector]
	public Animator escapeVillainAnim;

	public float reduceSpeedby;
	public float moveSpeed;

	bool stopResut;
	public bool resetTimer;

	public int lifeCount;
	public float speed;

	public TextMesh text;
	public int currentLaneVal;
	public GameObject hit;
	public bool CanControlByTrigger;

	bool isHeroReachedHitArea;

	public bool isDead;
	public bool EscVillainreached;
	public GameObject shadow;

	// Use this for initialization
	void Start()
	{
		hit.SetActive(false);
		EscVillainreached = false;

		levelEndSCript = GameObject.FindGameObjectWithTag("LevelEnd");
		levelEndVal = levelEndSCript.GetComponent<EndScene>();

		hit.GetComponent<ParticleSystem>().Stop();
		currentLaneVal = 0;
		reduceSpeedby = 0;
		escapeVillainAnim = GetComponent<Animator>();

		// Runs once before the first frame so the hit effect and lane flags are set up from the
		// starting gap.
		MaxDistanceCheck();
		text.text = lifeCount.ToString();
	}

	// Update is called once per frame
	void Update()
	{
		if (isDead == false)
		{
			EscapeVillainMovement();
		}

		if (!hero.myGameManager.isLevelFailed)
		{
			if (CanControlByTrigger == false)
			{
				EnemySlowTimer();

			}
			//Check the hero and knight lane position and when hero reach the hit zone distance player will get a time to hit enemy

			if (hero.currentLane == currentLaneVal)
			{
				// The hit window opens once the hero is within 1.5 units behind the enemy in the
				// same lane. isHeroReachedHitArea keeps the coroutine from starting again every
				// frame.
				if (hero.transform.position.z > transform.position.z - 1.5f && isHeroReachedHitArea == false)
				{

					StartCoroutine(HeroHitTiming());
					hero.isPlayerHitEscapeVillain = true;
					isHeroReachedHitArea = true;

				}
			}
			else
			{
				// Leaving the enemy's lane makes it pull away at speed + moveSpeed. Attack stays
				// blocked until RestricHeroAttack runs one second later.
				reduceSpeedby = 0;
				hero.canAttack = false;
				reduceSpeedby = -moveSpeed;

				stopResut = false;
				// Invoke is queued on every frame the lanes differ, so canAttack comes back one
				// second after each of those frames.
				Invoke("RestricHeroAttack", 1f);
			}
		}

		
	}

	//Display secondary villain shadow when they are in the same lane as knight and next to hero in front
	void ShadowOn()
	{
		shadow.SetActive(true);
	}
	//Turn off the shadow
	void ShadowOff()
	{
		shadow.SetActive(false);
	}
	//Restict hero to hit the enemy while he shaek off the attact
	void RestricHeroAttack()
	{
		hero.canAttack = true;
	}

	//Create a knight force behind the hero if he doesn't hit in time
	void EnemySlowTimer()
	{

		// Slows the enemy by moveSpeed only once per catch cycle. MaxDistanceCheck clears
		// resetTimer when the gap opens again.
		if (resetTimer == false && currentLaneVal == hero.currentLane)
		{
			reduceSpeedby = moveSpeed;
			resetTimer = true;
		}
   
	}

	//Secondary villain is moving in a constant speed towards player and he will try to catch the kinght in same lane as him
	void EscapeVillainMovement()
	{
		MaxDistanceCheck();
		transform.Translate(Vector3.forward * (speed - reduceSpeedby) * Time.deltaTime, Space.Self);
	}

	//If Secondary villains distance which is in same lane as knight is faster, knight loss the battle
	public void MaxDistanceCheck()
	{

		// Once the enemy is more than 5 units ahead, the chase cycle restarts. stopResut keeps
		// this from running every frame until a miss or hit clears it.
		if (transform.position.z - hero.transform.position.z > 5 && stopResut == false)
		{
			hit.SetActive(true);
			hit.GetComponent<ParticleSystem>().Stop();

			reduceSpeedby = 0;
			stopResut = true;

			resetTimer = false;
			CanControlByTrigger = true;
			isHeroReachedHitArea = false;

		}
	}

	/// <summary>
	/// Strike window of 0.75 s with the enemy at normal speed. If the hero has not hit in time, the
	/// enemy speeds up again to open the gap.
	/// </summary>
	IEnumerator HeroHitTiming()
	{
		reduceSpeedby = 0f;
		hit.GetComponent<ParticleSystem>().Play();
		yield return new WaitForSeconds(0.75f);
		if (hero.isPlayerHitInTime == false)
		{
			hit.GetComponent<ParticleSystem>().Stop();


			hero.isPlayerHitInTime = false;
			reduceSpeedby = -moveSpeed;

			stopResut = false;
			hero.isPlayerHitEscapeVillain = false;
			isHeroReachedHitArea = true;
		}

	}

	//Knight hit the enemy while they are running
	public void HeroChaseHit()
	{
		// After a hit, base speed becomes 7 and the enemy surges ahead at 7 + moveSpeed, which
		// starts a new cycle.
		speed = 7;
		hero.isPlayerHitInTime = false;
		reduceSpeedby = -moveSpeed;

		stopResut = false;
		hero.isPlayerHitEscapeVillain = false;
		isHeroReachedHitArea = true;
		hit.GetComponent<ParticleSystem>().Stop();
	}

	//function to hit ENEMY while he is are running
	public void EscapeVillainHit()
	{
		//if escape villain have more than one life will duce the life
		if (lifeCount > 1)
		{
			GetComponent<Animator>().SetTrigger("MCHitReaction");
			hero.audioManager.PlayMountianEnemyDamage();
			lifeCount -= 1;
			text.text = lifeCount.ToString();
			GameObject attackFx = Instantiate(hero.attackFxPrefab, hero.knifePos.transform.position, hero.knifePos.transform.rotation);
			Destroy(attackFx, 2);
		}
		//if escape villain have only one life player will win the battle
		else
		{
			
			// The last life ends the level as a win. The second report and the end video are only
			// for sub chapter 49.
			Social.ReportProgress("YOUR_ACHIEVEMENT_ID_1", 100.0, (bool success) =>
		   {

		   });
			if(hero.myGameManager.currentSubChapterVal == 49)
			{
				Social.ReportProgress("YOUR_ACHIEVEMENT_ID_2", 100.0, (bool success) =>
				{

				});
			}

			hero.heroRigidbody.isKinematic = true;
			hero.heroCollider.enabled = false;


			hero.heroAnimator.SetBool("Won", false);

			hero.isHeroStoped = true;
			// isLevelFailed is set on a win too, which stops the lane and hit checks in Update.
			hero.myGameManager.isLevelFailed = true;
			// Progress is saved before LevelEndFinal runs.
			EndScene();
			GetComponent<Animator>().SetTrigger("ChaseEnemyDeath");
			isDead = true;
			hero.heroMoveSpeed = 0;
			hero.audioManager.PlayMountainEnemyDeath();
			text.gameObject.SetActive(false);

			hero.myGameManager.LevelEndFinal();
			hero.myLevelUIManager.levelFailedText.text = "YOU WON!";

			hero.heroAnimator.SetTrigger("Idle");
			hero.audioManager.BGM.Stop();
			hero.audioManager.PlayVictorySound();

			if(hero.myGameManager.currentSubChapterVal == 49)
			{
				hero.myLevelUIManager.showEndVideo = true;
			}
		}
	}





	//Save the chapter progress
	void EndScene()
	{
		int mainChapV = levelEndVal.mainChapter;
		int subChapV = levelEndVal.subChapter;



		int mainChap = PlayerPrefs.GetInt("MainChapters");
		int subChap = PlayerPrefs.GetInt("Subchapters");
		Debug.Log("levelEndmainChapter = " + subChapV);


		// Progress only moves forward. Replaying an earlier sub chapter leaves the saved value
		// alone. For example, saved 3 and level 3 stores 4, while saved 5 and level 3 stores
		// nothing.
		if (subChap <= subChapV)
		{
			subChapV += 1;
			PlayerPrefs.SetInt("Subchapters", subChapV);
			PlayerPrefs.SetInt("DefaultUI", 1);

			// Entering a new main chapter also sets DefaultUI back to 0.
			if(mainChapV > mainChap)
			{
				PlayerPrefs.SetInt("MainChapters", mainChapV);
				PlayerPrefs.SetInt("DefaultUI", 0);
			}

			Debug.Log("levelEndmainChapter = " + mainChapV);

		}

	}




	//Triggers when escape villain reach the level end trigger final destination.
	void OnTriggerEnter(Collider other)
	{
		// The enemy reaching the finish trigger loses the level. It keeps running for 2 more
		// seconds before stopping.
		if (other.CompareTag("LevelEnd"))
		{
			hero.heroMoveSpeed = 0;
			hero.audioManager.heroAs.Stop();
			Invoke("DelayStopEscapeVillain", 2);

			hero.heroAnimator.SetBool("Won", false);
			hero.heroAnimator.SetTrigger("Idle");
			hero.audioManager.enemyAs.enabled = false;
			hero.myLevelUIManager.levelFailedMountainText.text = "YOU FAILED !";
			hero.myGameManager.EndShow();
			EscVillainreached = true;
		}
	}

	void DelayStopEscapeVillain()
	{
		speed = 0;
		hero.audioManager.enemyAs.GetComponent<AudioSource>().Stop();
	}

	public void JumpOverInit()
	{
	}

	public void JumpOverEnd()
	{
	}
}
