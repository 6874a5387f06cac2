/*
 * Runs a lane-based runner hero. Each physics step moves it forward along world z, counts meters
 * for stats and achievements, updates the level-progress slider, ticks the shield timer, probes
 * sideways for obstacles and keeps the detached shadow under it. Input methods (MoveHeroleft,
 * MoveHeroRight, HeroJump, SlideDownHero, Attack) fire animator triggers and lane-slide
 * coroutines; canLR lets only one lane change run at a time. Trigger and collision handlers react
 * to tagged objects: obstacles kill, hit zones arm an attack that Attack and then AttackEndDeath
 * resolve, pickups start powerups, and LevelEnd saves progress. Counters and progress persist in
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SocialPlatforms;
using System;
using UnityStandardAssets.Effects;
using Xft;

public class HeroScript : MonoBehaviour {

	public AudioManagerScript audioManager;
	public GameManager myGameManager;
	public LevelUIManager myLevelUIManager;
	public GameObject throwKnife,knifePos;
	public GameObject cinematicHero,cinematicCamera;

	/// <summary>
	/// Pool of ten knife instances built once in Start and reused by ThrowKnife.
	/// </summary>
	GameObject[] knifes;
	/// <summary>
	/// Lane index of -1, 0 or 1, stepped by one per finished lane change and kept equal to
	/// currentLane.
	/// </summary>
	int posVal;
	public int currentLane;
	int currentTrackSize;
	public bool isHeroStoped;
	bool canMoveSmooth;
	bool canHeroMoveLeft,canHeroMoveRight;

	public float heroMoveSpeed;

	[HideInInspector]
	public Animator heroAnimator;

	[HideInInspector]
	public CapsuleCollider heroCollider;

	[HideInInspector]
	public Rigidbody heroRigidbody;

	/// <summary>
	/// Index of the next pool slot ThrowKnife will use.
	/// </summary>
	int knifeCount;
    GameObject currentVillain;

	bool isHeroAttackedInTime;

	/// <summary>
	/// Exact x each lane change snaps to when its slide loop ends: 0 or ±2.2, picked from the lane
	/// being left.
	/// </summary>
	float xLVal,xRVal;

	public bool isHeroChasing;

	public EscapeVillain escVillain;
	public bool isPlayerHitEscapeVillain;

	/// <summary>
	/// Start x of the next lane slide, refreshed after every snap and on checkpoint reset.
	/// </summary>
	Vector3 currentPos;
	public XWeaponTrail swordTrail;

    public bool isHeroInPos;

	/// <summary>
	/// Attack kind armed by the last enemy trigger: 1 from HJumpHit (or when nothing is in reach),
	/// 2 from HHit, 3 from V. Attack branches on it.
	/// </summary>
	public int heroAttackVal;

	[HideInInspector]
	public GameObject empty;

    /// <summary>
    /// Set by Attack and needed by AttackEndDeath before it kills; cleared after a kill.
    /// </summary>
    bool isHitBfr;

    [HideInInspector]
    //Still active while playe d5 and attacking and animatros transition is running.so this helos to vouch on this
    public bool isHeroInActionMode;

    /// <summary>
    /// Starting z distance to the level end, taken once in Start and used as the denominator for
    /// progress.
    /// </summary>
    float maxDist;
    float currentDistUpdate;
    float percentageLevlend;
    float overallPercentage;
    public float percentageRemainVal;

    /// <summary>
    /// Remaining shield time as a 0 to 1 fraction shown in the powerup fill.
    /// </summary>
    float shieldTimer;

    public bool canAttack=true;
	public bool canMoveLeft,canMoveRight;

    public bool isGamePaused;

    public Material heroArmoryMaterial;

    public bool isHeroDead;
   
    public GameObject bloodimg;
    public GameObject coinCollectFxPrefab,coineffectPos,attackFxPrefab,deathFxPrefab;

    public bool canJump = true;
    /// <summary>
    /// Gate held false while a lane-slide coroutine runs, so overlapping left/right presses are
    /// ignored.
    /// </summary>
    public bool canLR = true;
    /// <summary>
    /// Set when the hero enters a JumpDown zone; a jump there becomes HeroJumpDown.
    /// </summary>
    bool fallDown;
    /// <summary>
    /// Set when the hero enters a JumpHigh zone; a jump there becomes HeroJumpHigh.
    /// </summary>
    bool canJumpHigh;
    /// <summary>
    /// True during a jump-down, so CheckForGround does not start a fall death while no ground is
    /// below.
    /// </summary>
    bool canFallDown;
    bool jumpDownCheck;

    public Transform jumpTarget;
    public GameObject cinematicEndPos;

    public bool isCinematicInScene;
    public bool isCinemeaticSceneOn;

    public GameObject heroShadow;

    /// <summary>
    /// Accumulator that turns physics steps into whole meters in HeroMovement.
    /// </summary>
    float totDist;
	/// <summary>
	/// Threshold totDist must pass before one meter is counted.
	/// </summary>
	public float DistTime;
    [HideInInspector]
    public float totaDistInMeter;
    
    /// <summary>
    /// Meters since the last death, carried across finished levels through
    /// StatsContTotalRunDistanceDeath.
    /// </summary>
    public int totalDistTillDeath;
    public GameObject magnetCollectInit,shieldCollectInit;

    public GameObject shieldPowerupEffect,magnetPowerupEffect;

    public int distDeath;

    public bool isPlayerHitInTime;

	private void Awake()
	{
        // The saved HeroArmory index picks the armor texture, so it must be a valid index into
        // heroArmory.
        heroArmoryMaterial.mainTexture = myGameManager.heroArmory[PlayerPrefs.GetInt("HeroArmory")];
        // A scene object tagged HeroShadow must exist, or this line throws before Start runs.
        heroShadow = GameObject.FindGameObjectWithTag("HeroShadow").gameObject;
	}

	// Use this for initialization
	void Start () {
        totaDistInMeter = PlayerPrefs.GetInt("StatsTotalRunDistance");
        // DeathEnd is set to 1 by TimeScaleChange on death and to 0 on LevelEnd. After a death the
        // since-death count restarts; after a finished level it carries on from the saved value.
        distDeath= PlayerPrefs.GetInt("DeathEnd", 0);
        if (distDeath == 1)
        {
			//reset after death
            totalDistTillDeath = 0;
            PlayerPrefs.SetInt("DeathEnd", 0);
        }
        else
        {
            totalDistTillDeath = PlayerPrefs.GetInt("StatsContTotalRunDistanceDeath");
        }

        isCinemeaticSceneOn = false;
        magnetPowerupEffect.SetActive(false);
        shieldPowerupEffect.SetActive(false);
        jumpDownCheck = false;
        canFallDown=false;
        canJumpHigh = false;
        fallDown = false;
        isHeroDead = false;
        isGamePaused = false;
		canMoveLeft = true;
		canMoveRight = true;
        isHeroInActionMode = false;
        isHitBfr = false;
		swordTrail.Deactivate();
		isHeroAttackedInTime = false;
        currentPos=transform.position;
		// Components are cached before the calls below, because ResetSlideColliderValue and
		// CheckForGround use the animator, collider and shadow.
		heroAnimator = GetComponent<Animator> ();
		heroCollider = GetComponent<CapsuleCollider> ();
		heroRigidbody = GetComponent<Rigidbody> ();
		// The array must exist before ThrowWeaponCreate fills it.
		knifes = new GameObject [10];
		knifeCount = 0;
		ThrowWeaponCreate ();
		// Sets the standing collider and runs a ground check, so the hero starts running or
		// falling according to what is underneath it.
		ResetSlideColliderValue ();
        // Must run before any movement, since progress is measured against this starting distance.
        LevelDistCalculation();
        // Unparented so the shadow stays flat in world space; ShadowFollow places it every step
        // instead.
        heroShadow.transform.parent = null;
		if (isHeroChasing) {
			if (!myGameManager.isTutSlideOn) {
				audioManager.PlayMountainEnemyRun();
			}
		}
	}

    public void HideHeroPowerupEffects()
    {
        magnetPowerupEffect.SetActive(false);
        shieldPowerupEffect.SetActive(false);
    }
   
    void ShadowFollow()
    {
        // Sits 0.2 above and 0.15 behind the hero's root.
        heroShadow.transform.position = new Vector3(transform.position.x, transform.position.y + 0.2f, transform.position.z - 0.15f);
    }

    public void HeroCheckPointResetVal()
    {
        // Returns to the middle lane with the default snap targets; canLR is not touched here.
        currentLane=0;
        posVal = 0;
        xLVal = -2.2f;
        xRVal = 2.2f;
        currentPos = transform.position;
        fallDown = false;
        canJumpHigh = false;

    }

    void FixedUpdate()
    {
		// While the tutorial slide is on, nothing moves, including jump target matching.
		if (!myGameManager.isTutSlideOn) {
			if (!myGameManager.isLevelFailed) {
                if (heroMoveSpeed > 0 && !isHeroStoped)
                {
                    HeroMovement();
                }
                
				// Progress, shield timer, side probes and shadow are skipped once the level has
				// failed, but the high-jump matching below still runs.
				CheckDistanceUI ();
				if (myGameManager.shieldPowerup) {
					StartShieldPowerupTimer ();
				}

				CheckForObstSide ();
                ShadowFollow();
			}

            JumpUpdate();
		}
	}
        

    void JumpUpdate()
    {
        // Only while the JumpHigh state plays is root motion pulled toward the target set by the
        // last JumpHigh trigger.
        if (heroAnimator.GetCurrentAnimatorStateInfo(0).IsName("JumpHigh"))
        {
            // The mask weights only z position and no rotation, matching between 2.5% and 28% of
            // the clip's normalized time, so the hero lands on the target's depth while height and
            // lane come from the animation.
            heroAnimator.MatchTarget(jumpTarget.position, jumpTarget.rotation, AvatarTarget.Root, new MatchTargetWeightMask(new Vector3(0, 0, 1), 0), 0.025f, 0.28f);
        }
    }

    void CheckDistanceUI()
    {
		//for mountain chase beginning
        if (overallPercentage <= 1)
        {
            currentDistUpdate = myGameManager.gameEndDist.transform.position.z - transform.position.z;
            percentageLevlend = currentDistUpdate / maxDist;
            overallPercentage = 1 - percentageLevlend;
            myLevelUIManager.levelEndSlider.value = overallPercentage;
            percentageRemainVal = overallPercentage;
            percentageRemainVal = percentageRemainVal * 100;
        }
    }

   
   
    void CheckForObstSide()
    {
        RaycastHit hit,hit1;
        // Both rays start 1 unit above the hero's local position and reach 2 units, about one lane
        // away, to the left and to the right.
        Ray myRay = new Ray(new Vector3(transform.localPosition.x, transform.localPosition.y+1f, transform.localPosition.z), new Vector3(-1f, 0, 0));
        Ray myRay2 = new Ray(new Vector3(transform.localPosition.x, transform.localPosition.y+1f, transform.localPosition.z), new Vector3(1f, 0, 0));
        
		// Only an Obst-tagged hit blocks a side; any other collider or no hit frees it, so the
		// flags are recomputed fresh every step.
		if (Physics.Raycast(myRay, out hit, 2)) {
			if (hit.collider.CompareTag ("Obst")) {
				canMoveLeft = false;
			}
            else
            {
                canMoveLeft=true;
			}
		} else {
			canMoveLeft = true;
		}
		if (Physics.Raycast(myRay2, out hit1, 2)) {
			if (hit1.collider.CompareTag ("Obst")) {
				canMoveRight = false;
			}
            else
            {
                canMoveRight = true;
			}
		} else {
			canMoveRight = true;
		}

    }

    void LevelDistCalculation()
    {
        maxDist = myGameManager.gameEndDist.transform.position.z - transform.position.z;
    }

	void HeroMovement()
	{
		// Translated in world space, so forward is always +z whatever the hero's rotation.
		transform.Translate (Vector3.forward * heroMoveSpeed * Time.deltaTime, Space.World);
        // Each physics step adds twice the fixed step. Example: with a 0.02 step and DistTime 1,
        // about 26 steps (half a second) make one meter.
        totDist += Time.fixedDeltaTime*2;
        if (totDist > DistTime)
        {
            totaDistInMeter += 1;
            totalDistTillDeath += 1;
            totDist = 0;

            // Counted in whole steps from a whole saved value, so each milestone matches exactly
            // once, on the step that reaches it.
            if (totaDistInMeter == 100)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_RUN_100M", 100, (bool success) => { });
            }
            else if (totaDistInMeter == 250)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_RUN_250M", 100, (bool success) => { });
            }
            else if (totaDistInMeter == 500)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_RUN_500M", 100, (bool success) => { });
            }
        }
        
    }

    public void CheckForGround()
    {
        // Attacks are allowed again by default; only the no-ground branch takes that away.
        canAttack = true;
        RaycastHit hit;
        // The ray starts 1 unit up and reaches 2, so it finds ground up to 1 unit below the feet.
        if (Physics.Raycast(new Vector3(transform.position.x, transform.position.y+1f, transform.position.z), Vector3.down, out hit, 2)) {
            // A hit on anything not tagged Ground changes nothing.
            if(hit.collider.gameObject.CompareTag("Ground")){
                heroShadow.SetActive(true);
                canAttack=true;
                if(!isHeroStoped){
                    heroAnimator.SetTrigger("HeroRun");
                    canJump=true;
                }
            }
		} else {
            // No ground and not in a jump-down means a fall death.
            if (!canFallDown)
            {
                canAttack = false;
                DelayFall();
            }
		}
	}



	 /// <summary>
	 /// Clears what Attack set up: trail, stop, action-mode lock and the root motion it turned on.
	 /// </summary>
	 public void EndAttack(){
        swordTrail.Deactivate();
        isHeroStoped = false;
        isHeroInActionMode = false;
        if (!isHeroStoped)
        {

            heroAnimator.SetTrigger("HeroRun");

        }
		GetComponent<Animator> ().applyRootMotion = false;

	}

    public void AttackEndDeath()
    {     
		// A kill needs all of these: the hero is in a hit zone, Attack was pressed, and the
		// enemy's lane equals the hero's.
		if (isHeroInPos && isHitBfr && empty.transform.parent.GetComponent<EnemyTest>().laneEnemyPos == currentLane) {//normal hit
			// The hero must be no more than 1 unit past the enemy's z, so a blow that lands after
			// running by does nothing.
			if (transform.position.z < empty.transform.parent.transform.position.z + 1) {
                var otherObj = Instantiate(attackFxPrefab, knifePos.transform.position, knifePos.transform.rotation);
                Destroy(otherObj, 2.0f);
				// A launch attack plays the second death animation; every other attack plays the
				// normal one.
				if (heroAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Hero_LaunchAttack")) {
					empty.transform.parent.gameObject.GetComponent<Animator> ().SetTrigger ("VDeath2");
				} else {
					empty.transform.parent.gameObject.GetComponent<Animator> ().SetTrigger ("VDeath");
				}
                empty.transform.parent.GetComponent<EnemyTest>().isAlive = false;
                // The enemy is switched off two seconds later so its death animation can finish.
                StartCoroutine(DelayEnemyDeath(empty.transform.parent.gameObject));
 
				audioManager.PlaySoldierDeath ();
				// The lifetime kill count is stored in PlayerPrefs; each achievement fires only on
				// the exact count.
				int totalEnemyDeath = PlayerPrefs.GetInt ("EnemyTotalDeath", 0);
				totalEnemyDeath += 1;
				PlayerPrefs.SetInt ("EnemyTotalDeath", totalEnemyDeath);
				
				if (PlayerPrefs.GetInt ("EnemyTotalDeath") == 5) {
					Social.ReportProgress ("ACHIEVEMENT_ID_ENEMIES_5", 100, (bool success) => {

					});
				} else if (PlayerPrefs.GetInt ("EnemyTotalDeath") == 20) {
					Social.ReportProgress ("ACHIEVEMENT_ID_ENEMIES_20", 100, (bool success) => {
					});
				} else if (PlayerPrefs.GetInt ("EnemyTotalDeath") == 50) {
					Social.ReportProgress ("ACHIEVEMENT_ID_ENEMIES_50", 100, (bool success) => {
					});
				}
				// Disabling the enemy's box collider and clearing both flags keeps the same enemy
				// from being killed twice.
				empty.transform.parent.gameObject.GetComponent<BoxCollider> ().enabled = false;
                isHeroInPos = false;
                isHitBfr = false;
				myGameManager.myCamShake.DoShake();
                // Returning here keeps a normal kill from also counting as a chase hit.
                return;
			}
		}
		// Chase path: the blow counts only if it was pressed in the window and the fleeing villain
		// is in the hero's lane.
		if (isPlayerHitInTime && escVillain.currentLaneVal == currentLane) {
			HeroChaseCorrectTimingHit ();
			escVillain.EscapeVillainHit ();
		}

    }
   
    public void HeroDeathInit()
    {
        // Setting action mode makes Attack ignore input from here on.
        isHeroInActionMode = true;
    }
	void Delay(){
		heroRigidbody.useGravity = true;
	}

    void DelayFall()
    {
        // The hero is pushed down and handed to physics so it drops out of the scene.
        heroRigidbody.AddForce(Vector3.down * 100000 * Time.deltaTime);
		heroRigidbody.useGravity = true;
		heroRigidbody.isKinematic = false;
		isHeroStoped = true;
		heroAnimator.SetTrigger ("HeroFall");
		// Player input is cut off, and the death animation follows 0.7 s after the fall animation.
		myGameManager.inputManager.enabled=false;
        HideHeroPowerupEffects();
		audioManager.PlayAnyaFallin ();
		heroMoveSpeed = 0;
		Invoke ("DeathFallDelay", 0.7f);
        myGameManager.EndShow();
    }
	void DeathFallDelay()
	{
		heroAnimator.SetTrigger ("HeroDeath");
	}


    public void MoveHeroleft()
    {
        if (!isHeroDead)
        {
			if (canMoveLeft) {
	            // When the level's EndScene has subChapter 0, a move resumes time scale 1 and
	            // turns the hero audio back on.
	            if (myGameManager.gameEndDist.GetComponent<EndScene>()!=null && myGameManager.gameEndDist.GetComponent<EndScene>().subChapter == 0)
	            {
	                UnityEngine.Time.timeScale = 1;
	                GetComponent<AudioSource>().enabled = true;
	            }
	            GetComponent<AudioSource>().enabled = true;
	            // The side-step animation only fires from the run state; the lane change below
	            // happens anyway.
	            if (heroAnimator.GetCurrentAnimatorStateInfo(0).IsName("HeroRun"))
	            {
	                heroAnimator.SetTrigger("Left");
	            }
	            audioManager.PlayMoveSound();
	            if (!isHeroStoped)
	            {
					// Only lanes 0 and 1 can move left; from lane -1 the press plays the move
					// sound and nothing else.
					if (posVal == 0) {
		                StartCoroutine(HeroLeftTurn());
					} else if (posVal == 1) {
		               StartCoroutine(HeroLeftTurn());
					}
	            }
			}
        }
    }
    public void MoveHeroRight()
    {
        if (!isHeroDead)
        {
			if (canMoveRight) {
	            if (myGameManager.gameEndDist.GetComponent<EndScene>()!=null && myGameManager.gameEndDist.GetComponent<EndScene>().subChapter == 0)
	            {
	                UnityEngine.Time.timeScale = 1;
	                GetComponent<AudioSource>().enabled = true;
	            }
	            audioManager.PlayMoveSound();
	            if (heroAnimator.GetCurrentAnimatorStateInfo(0).IsName("HeroRun"))
	            {
	                heroAnimator.SetTrigger("Right");
	            }
	            if (!isHeroStoped)
	            {
					// Only lanes -1 and 0 can move right. currentLane is set to the old lane here,
					// and UpdateRightPosValue sets the new one when the slide ends.
					if (posVal == -1) {
	               		StartCoroutine(HeroRightTurn());
						currentLane=posVal;
					} else if (posVal == 0) {
						StartCoroutine(HeroRightTurn());
						currentLane=posVal;
					}
	            }
			}
        }
    }


    void UpdateRightPosValue()
    {
		// Steps one lane right; lane 1 stays put. Re-opening canLR lets the next lane change
		// start.
		if (posVal == -1) {
			posVal = 0;
			currentLane = 0;
		} else if (posVal == 0) {
			posVal = 1;
			currentLane = 1;
		}
		canLR = true;
    }

    void UpdateLeftPosValue()
    {
		// Steps one lane left; lane -1 stays put.
		if (posVal == 0) {
			posVal = -1;
			currentLane = -1;
		} else if (posVal == 1) {
			posVal = 0;
			currentLane = 0;
		}
		canLR = true;
    }

    IEnumerator HeroLeftTurn(){
        // A second call while one slide is running returns at once without moving.
        if (canLR)
        {
            canLR = false;
            // The slide covers 2 units, and the snap below closes the rest of the 2.2 lane
            // spacing.
            Vector3 targetPos = new Vector3(currentPos.x - 2f, transform.position.y, transform.position.z);
            // The snap target depends on the lane being left: from the middle it is -2.2, from the
            // right lane it is 0.
            if (currentLane == 0)
            {
                xLVal = -2.2f;
            }
            else if (currentLane == 1)
            {
                xLVal = 0;
            }
            // Moves x by deltaTime × 9 every 0.01 s wait. If the hero is dead the loop runs
            // through without waiting or moving, and canLR stays false.
            for (float i = currentPos.x; i >= targetPos.x; i = i - Time.deltaTime * 9f)
            {
                if (!isHeroDead)
                {
                    transform.position = new Vector3(i, transform.position.y, transform.position.z);
                    yield return new WaitForSeconds(0.01f);
                }
            }
			// Example: leaving lane 0 from x 0, the slide stops near -2 and the hero is snapped to
			// -2.2. currentPos then holds -2.2 for the next move.
			if (!isHeroDead) {
				if (currentLane != -1) {
					transform.position = new Vector3 (xLVal, transform.position.y, transform.position.z);
				} else {
					transform.position = new Vector3 (0, transform.position.y, transform.position.z);
				}
				currentPos = transform.position;
				UpdateLeftPosValue ();
			}
			if (!isHeroDead) {
				PlayRunSoundBack();
			}
		}
    }

    IEnumerator HeroRightTurn()
    {
        if (canLR)
        {
            canLR = false;
            // Mirror of HeroLeftTurn: slide 2 units right, then snap to 2.2 from the middle or to
            // 0 from the left lane.
            Vector3 targetPos = new Vector3(currentPos.x + 2f, transform.position.y, transform.position.z);
            if (currentLane == 0)
            {
                xRVal = 2.2f;
            }
            else if (currentLane == -1)
            {
                xRVal= 0;
            }
            for (float i = currentPos.x; i <= targetPos.x; i = i + Time.deltaTime * 9f)
            {
                if (!isHeroDead)
                {
                    transform.position = new Vector3(i, transform.position.y, transform.position.z);
                    yield return new WaitForSeconds(0.01f);
                }
            }
			if (!isHeroDead) {
				if (currentLane != 1) {
					transform.position = new Vector3 (xRVal, transform.position.y, transform.position.z);
				} else {
					transform.position = new Vector3 (0, transform.position.y, transform.position.z);
				}
				currentPos = transform.position;
				UpdateRightPosValue ();
			}
			if (!isHeroDead) {
				PlayRunSoundBack();
			}
		}
	}
   
   
	public void HeroJump()
	{
        // When the level's EndScene has subChapter 0, a jump press also resumes time scale 1 and
        // turns the audio back on.
        if (myGameManager.gameEndDist.GetComponent<EndScene>()!=null && myGameManager.gameEndDist.GetComponent<EndScene>().subChapter == 0)
        {
            UnityEngine.Time.timeScale = 1;
            GetComponent<AudioSource>().enabled = true;
        }
        // Attacks are blocked right away, even if no jump follows; a later ground check turns them
        // back on.
        canAttack = false;
		if (!isHeroDead) {
			if (!isCinemeaticSceneOn) {
               {
                    if (canJump)
                    {
					// Jumps start only from run, slide or side-step states, so a press in mid-air
					// or mid-attack is ignored.
					if (heroAnimator.GetCurrentAnimatorStateInfo (0).IsName ("HeroRun") || heroAnimator.GetCurrentAnimatorStateInfo (0).IsName ("HeroSlide") || heroAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Right") || heroAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Left")) {
							// Inside a JumpDown zone the jump drops down, and that takes priority
							// over a JumpHigh zone; otherwise a normal jump plays.
							if (canJumpHigh || fallDown)	{
								if (fallDown) {
									HeroJumpDown ();
								} else if (canJumpHigh) {
									HeroJumpHigh ();
								}
							}
							else {
								heroAnimator.applyRootMotion=true;
                                canJump = false;
                                heroAnimator.SetTrigger ("HeroJump");
                                heroShadow.SetActive(false);
								audioManager.PlayJumpStartSound ();
								// Random.Range with int bounds excludes the upper bound, so
								// JumpType is 0 or 1, each about half the time.
								int randVal = UnityEngine.Random.Range (0, 2);
								if (randVal == 0) {
									heroAnimator.SetFloat ("JumpType", 0);
								} else {
									heroAnimator.SetFloat ("JumpType", 1);
								}
								// The collider shrinks 0.2 s into the jump.
								Invoke ("DelayJump", 0.2f);
							}
						}
					}
				}
			}
		}
	}
	void HeroJumpHigh()
	{
		audioManager.PlayJumpHighSound ();
		heroAnimator.applyRootMotion=true;
		// Gravity, the collider and forward speed are all switched off, so the animation and
		// target matching alone carry the hero until EndHeroJumpHigh restores them.
		heroRigidbody.useGravity = false;
		heroCollider.enabled = false;
		heroAnimator.SetTrigger ("JumpHigh");
        heroShadow.SetActive(false);
		heroMoveSpeed = 0;
	}

	void HeroJumpDown(){
		audioManager.PlayJumpDownSound ();
		heroAnimator.SetTrigger ("JumpDown");
        heroShadow.SetActive(false);
		heroAnimator.applyRootMotion = true;
		heroCollider.enabled = false;
		// Keeps CheckForGround from calling a fall death while the hero is over the gap;
		// EndHeroJumpDown clears it.
		canFallDown = true;
	}

	void DelayJump()
	{
		// Raised, short capsule (center y 1, height 0.8) compared with the standing 0.9 and 1.8,
		// so low obstacles pass underneath.
		heroCollider.center =new Vector3(0,1,0);
		heroCollider.height=0.8f;
	}
	public void ResetJumpColliderValue()
	{
		GetComponent<Animator> ().applyRootMotion=false;
		gameObject.GetComponent<AudioSource> ().enabled = true;
		// Restores the standing capsule and gravity, then lets the ground check decide between
		// running on and falling.
		heroCollider.center=new Vector3(0,0.9f,0);
		heroCollider.height=1.8f;
		heroRigidbody.useGravity = true;
		CheckForGround ();
		if (!isHeroStoped) {
			PlayRunSoundBack();
		}
	}

	public void PlayRunSoundBack()
	{
		if (!myGameManager.isTutSlideOn) {
			audioManager.PlayRunSound (0);
		}
	}

	public void SlideDownHero()
	{
        if (myGameManager.gameEndDist.GetComponent<EndScene>()!=null && myGameManager.gameEndDist.GetComponent<EndScene>().subChapter == 0)
        {
            UnityEngine.Time.timeScale = 1;
            GetComponent<AudioSource>().enabled = true;
        }
        canAttack = false;
        // The slide sound plays even when the current state does not allow a slide.
        audioManager.PlaySlideSound();
        if (!isCinemeaticSceneOn)  {
			if (heroAnimator.GetCurrentAnimatorStateInfo (0).IsName ("HeroRun") || heroAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Right") || heroAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Left")) {
                heroAnimator.SetTrigger("HeroSlide");
                DelaySlide();
            }
		}
	}
	void DelaySlide()
	{
		// Low capsule pushed forward (center 0.2 high and 0.65 ahead, height 0.6), so overhead
		// obstacles miss it.
		heroCollider.center=new Vector3(0,0.2f,0.65f);
		heroCollider.height=0.6f;
	}
	public void ResetSlideColliderValue()
	{
        // Restores attacks and the standing capsule, then the ground check decides between running
        // and falling.
        canAttack = true;
		heroCollider.center=new Vector3(0,0.9f,0);
		heroCollider.height=1.8f;
		gameObject.GetComponent<AudioSource>().enabled=true;
		PlayRunSoundBack();
		CheckForGround ();
		if (!isHeroStoped) {
            PlayRunSoundBack();
		}

	}

	public void HeroDeathShow()
	{
		// The body goes kinematic with its collider off, so nothing moves it during the end
		// screen.
		heroRigidbody.useGravity = false;
		heroRigidbody.isKinematic = true;
		heroCollider.enabled = false;
		myGameManager.EndShow ();
	}

    public void TimeScaleChange()
    {
        heroCollider.center = new Vector3(0, 0.9f, 0);
        heroCollider.height = 1.8f;
        HideHeroPowerupEffects();
        swordTrail.Deactivate();

        //disable sounds as well
        if (isHeroChasing) {
			// In a chase the enemy's audio source is muted.
			audioManager.enemyAs.volume = 0;
		}

		// Records the death: the lifetime death count goes up and the lifetime distance is saved.
		int deadCount = PlayerPrefs.GetInt ("HeroTotalDeath", 0);
		deadCount += 1;
		PlayerPrefs.SetInt ("HeroTotalDeath", deadCount);

        isHeroDead = true;

        int heroDist = (int)totaDistInMeter;
        PlayerPrefs.SetInt("StatsTotalRunDistance", heroDist);

        // The best meters since a death is kept as a maximum. Example: 340 this run against a
        // saved 300 stores 340, while 250 leaves 300.
        if (totalDistTillDeath >PlayerPrefs.GetInt("StatsTotalRunDistanceDeath", 0))
        {
            PlayerPrefs.SetInt("StatsTotalRunDistanceDeath", totalDistTillDeath);
        }
        // Tells the next Start to restart the since-death count from zero.
        PlayerPrefs.SetInt("DeathEnd", 1);
        totalDistTillDeath = 0;

    }
	void OnCollisionEnter (Collision other){
        if (other.gameObject.CompareTag("Obst") || other.gameObject.CompareTag("BreakObst"))
        {
            if (!isHeroDead)
            {
                PlayerPrefs.SetInt("BackButton", -1);
                // From a running state the hero is pushed 1 unit back in z, out of the obstacle,
                // before it freezes; the else branch leaves the position as it is.
                if (heroAnimator.GetCurrentAnimatorStateInfo(0).IsName("HeroRun") || heroAnimator.GetCurrentAnimatorStateInfo(0).IsName("Left") || heroAnimator.GetCurrentAnimatorStateInfo(0).IsName("Right"))
                {
                    transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 1);
                }
                else
                {
                    transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
                }
                // X and y position and all rotation are frozen, leaving only z free while the
                // death plays.
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
                heroAnimator.SetTrigger("HeroDeath");
                transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
                heroShadow.SetActive(false);

                canAttack = false;
                isHeroStoped = true;

                // HeroEnd runs 0.2 s later; isHeroDead keeps a second obstacle contact from
                // running this block again.
                Invoke("HeroEnd", 0.2f);
                myGameManager.myCamShake.DoShake();
                heroMoveSpeed = 0;
                isHeroDead = true;
            }

        }

		if (other.gameObject.CompareTag ("Ground")) {
			if (jumpDownCheck) {
				heroMoveSpeed = 7f;
				heroAnimator.SetTrigger ("CanRoll");
				jumpDownCheck = false;
			}
		}

        // Once the fall animation plays, the collider is turned off so the hero drops through
        // whatever it touches.
        if(heroAnimator.GetCurrentAnimatorStateInfo(0).IsName("HeroFall"))
        {
            heroCollider.enabled = false;
        }
      
	}

    void SceneLevelFailed()
    {
        heroRigidbody.isKinematic = true;
    }

	public void HeroEnd()
	{
        // Ends any shield, stops the background music, and freezes the body 1.5 s later.
        myGameManager.shieldPowerup = false;
        audioManager.PlayDeathSound();
		myGameManager.bgmAudioSource.GetComponent<AudioSource> ().enabled = false;
        Invoke("SceneLevelFailed", 1.5f);
    }

	void OnTriggerEnter(Collider other){
		// Tags are checked in order and only the first match acts.
		if (other.CompareTag("CamDown"))
		{
			// If the camera is already in this animation it is restarted from time 0. Otherwise
			// turning the Animator off and on resets it before the trigger fires.
			if (myGameManager.myMainCam.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CamAnim"))
			{
				myGameManager.myMainCam.GetComponent<Animator>().Play("CamAnim", -1, 0f);
			}
			else
			{
				myGameManager.myMainCam.GetComponent<Animator>().enabled = false;
				myGameManager.myMainCam.GetComponent<Animator>().enabled = true;
				myGameManager.myMainCam.GetComponent<Animator>().SetTrigger("CamDownNormal");
			}

		}

		else  if (other.CompareTag ("RunTrigger")) {
            heroAnimator.SetTrigger("ToRun");
                    // Once set, jumps, slides and attacks are refused.
                    isCinemeaticSceneOn=true;
		}


		else if (other.CompareTag ("CamDownUp"))
		{
			if (myGameManager.myMainCam.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("CamAnimUp"))
			{
				myGameManager.myMainCam.GetComponent<Animator>().Play("CamAnimUp", -1, 0f);
			}
			else
			{
				myGameManager.myMainCam.GetComponent<Animator>().enabled = false;
				myGameManager.myMainCam.GetComponent<Animator>().enabled = true;
				myGameManager.myMainCam.GetComponent<Animator>().SetTrigger("CamDownUp");
			}

		}
        else if (other.CompareTag("CinematicTrigger"))
        {
            canAttack = false;
        }
        else if(other.CompareTag("JumpHigh")){
            // The zone's first child is the landing point HeroJumpHigh matches to.
            jumpTarget = other.transform.GetChild(0).transform; ;
            canJumpHigh=true;
            // With a shield the high jump starts on entry, without a jump press.
            if (myGameManager.shieldPowerup)
            {
                HeroJumpHigh();
            }
        }
        else if (other.CompareTag("JumpDown"))
        {

            fallDown = true;
            if (myGameManager.shieldPowerup)
            {
                HeroJumpDown();
            }
        }
		else if (other.CompareTag ("CAnimTrigger")) {
			// A cinematic zone needs three children in order: camera, animated hero, and the end
			// position EndCinematics moves the real hero to.
			cinematicCamera = other.transform.GetChild (0).gameObject;
			cinematicHero = other.transform.GetChild (1).gameObject;
            cinematicEndPos = other.transform.GetChild(2).gameObject;
			other.transform.GetChild (0).gameObject.SetActive (true);
			other.transform.GetChild(1).gameObject.SetActive(true);
            other.transform.GetChild(2).gameObject.SetActive(true);
            other.transform.GetChild (1).GetComponent<Animator> ().SetTrigger ("SwingRight");
			// The main camera is switched off and the hero hidden, until EndCinematics shows it
			// again.
			myGameManager.myMainCam.gameObject.SetActive (false);

			Invoke ("DelayHeroHide", 0);
		}
		else if (other.CompareTag ("CHopTrigger")) {
			cinematicCamera = other.transform.GetChild (0).gameObject;
			cinematicHero = other.transform.GetChild (1).gameObject;
            cinematicEndPos = other.transform.GetChild(2).gameObject;
			other.transform.GetChild (0).gameObject.SetActive (true);
			other.transform.GetChild(1).gameObject.SetActive(true);
            other.transform.GetChild(2).gameObject.SetActive(true);
            other.transform.GetChild (1).GetComponent<Animator> ().SetTrigger ("Hopping");
			myGameManager.myMainCam.gameObject.SetActive (false);

			Invoke ("DelayHeroHide", 0);
		}
		else if (other.CompareTag ("CLSlide")) {
			cinematicCamera = other.transform.GetChild (0).gameObject;
			cinematicHero = other.transform.GetChild (1).gameObject;
            cinematicEndPos = other.transform.GetChild(2).gameObject;
			other.transform.GetChild (0).gameObject.SetActive (true);
			other.transform.GetChild(1).gameObject.SetActive(true);
            other.transform.GetChild(2).gameObject.SetActive(true);
            other.transform.GetChild (1).GetComponent<Animator> ().SetTrigger ("Slide");
			myGameManager.myMainCam.gameObject.SetActive (false);
			Invoke ("DelayHeroHide", 0);
		}
		else if (other.CompareTag ("CLSlideDown")) {
			cinematicCamera = other.transform.GetChild (0).gameObject;
			cinematicHero = other.transform.GetChild (1).gameObject;
            cinematicEndPos = other.transform.GetChild(2).gameObject;
			other.transform.GetChild (0).gameObject.SetActive (true);
			other.transform.GetChild(1).gameObject.SetActive(true);
            other.transform.GetChild(2).gameObject.SetActive(true);
            other.transform.GetChild (1).GetComponent<Animator> ().SetTrigger ("SlideDown");
			myGameManager.myMainCam.gameObject.SetActive (false);
			Invoke ("DelayHeroHide", 0);
		}
       
		else if (other.CompareTag ("LevelEnd")) {

            // The chapter achievement fires only when sub-chapter 24 is finished.
            if (myGameManager.currentSubChapterVal == 24) {
				Social.ReportProgress ("ACHIEVEMENT_ID_CHAPTER_4", 100, (bool success) => {
				});
			}



            // The since-death count is saved and DeathEnd cleared, so the next level's Start
            // carries on counting.
            PlayerPrefs.SetInt("StatsContTotalRunDistanceDeath", totalDistTillDeath);

            PlayerPrefs.SetInt("DeathEnd", 0);

            if (totalDistTillDeath > PlayerPrefs.GetInt("StatsTotalRunDistanceDeath", 0))
            {
                PlayerPrefs.SetInt("StatsTotalRunDistanceDeath", totalDistTillDeath);
            }
            HideHeroPowerupEffects();
            int heroDist = (int)totaDistInMeter;
            PlayerPrefs.SetInt("StatsTotalRunDistance", heroDist);

            PlayerPrefs.SetInt("BackButton", -1);
            canAttack = false;
            isGamePaused = true;
            myGameManager.myMainCam.enabled = false;
           
			myGameManager.LevelEndFinal ();
			//level end pref
			int mainPrefVal = other.GetComponent<EndScene> ().mainChapter;
			int subPrefVal = other.GetComponent<EndScene> ().subChapter;
			int mainPrefSaved = PlayerPrefs.GetInt ("MainChapters");
			int subPrefSaved = PlayerPrefs.GetInt ("Subchapters");
			// Progress only moves forward. Example: with 3 saved, finishing sub-chapter 3 saves 4,
			// while finishing 2 leaves 3. A higher main chapter is saved too, and DefaultUI is
			// then 0 instead of 1.
			if (subPrefSaved <= subPrefVal) {
				subPrefVal += 1;
				PlayerPrefs.SetInt ("Subchapters", subPrefVal);
                PlayerPrefs.SetInt("DefaultUI", 1);
				if (mainPrefVal > mainPrefSaved) {
					PlayerPrefs.SetInt ("MainChapters", mainPrefVal);
                    PlayerPrefs.SetInt("DefaultUI", 0);
                }
			}
			// The hero keeps running for 2 s after the victory, then stops.
			Invoke ("DelayHeroStop", 2);
            audioManager.enemyAs.enabled=false;
			audioManager.BGM.Stop ();
			audioManager.PlayVictorySound ();


		}

		//Enemy
		else if (other.gameObject.CompareTag ("HJumpHit")) {
			// The enemy is armed for a jump attack (kind 1): it plays its hit reaction and stops
			// running.
			empty = other.gameObject;
			other.transform.parent.gameObject.GetComponent<Animator>().SetTrigger ("VHitR");//enemy hit
			isHeroInPos = true;
			heroAttackVal = 1;
			other.transform.parent.gameObject.GetComponent<EnemyTest>().canVillainRun = false;
		}
		else if (other.gameObject.CompareTag ("V")) {//normal Hit
            // With a shield the soldier dies on contact. Without one it arms kind 3, where Attack
            // plays the hero's death, and action mode is set at once.
            if (myGameManager.shieldPowerup)
            {
                other.GetComponent<Animator>().SetTrigger("VDeath");
                audioManager.PlaySoldierDeath();
            }
            else
            {
                empty = other.gameObject;
                isHeroInPos = true;
                heroAttackVal = 3;
                isHeroInActionMode = true;
            }
		}
		else if (other.gameObject.CompareTag ("HHit")) {//Normal Hit
			// Arms the spinning attack (kind 2) and stops the enemy running.
			empty = other.gameObject;
			isHeroInPos = true;
			heroAttackVal = 2;
			other.transform.parent.gameObject.GetComponent<EnemyTest>().canVillainRun = false;
		}
		else if (other.gameObject.CompareTag ("ObstMoveZ")) {
			other.GetComponent<MoveBlockZ> ().CallObstacleZ ();
		}
        else if (other.CompareTag("CameraFT"))
        {
            myGameManager.myMainCam.enabled = true;
        }
        else if (other.gameObject.CompareTag("BreakObst"))
        {
            heroAnimator.SetTrigger("HeroDeath");          
            heroMoveSpeed = 0;
            isHeroStoped = true;
            Invoke("HeroEnd", 0.2f);
        }
        else if (other.gameObject.CompareTag("Coin"))
        {         
            var particleNew = Instantiate(coinCollectFxPrefab, coineffectPos.transform.position,coineffectPos.transform.rotation);
            Destroy(particleNew, 1.0f);
            audioManager.PlayCoinCollect();
            other.gameObject.SetActive(false);
            // Updates the level's coin count, its label and the lifetime coin stat.
            myGameManager.coinCount++;
            myLevelUIManager.coin.text = myGameManager.coinCount.ToString();
			int totalCoins = PlayerPrefs.GetInt ("StatsTotalCoins", 0);
			totalCoins += 1;
			PlayerPrefs.SetInt ("StatsTotalCoins", totalCoins);
        }
		else if(other.CompareTag("CoinPowerup")){
            magnetPowerupEffect.SetActive(true);
            var magnetCollect = Instantiate(magnetCollectInit,new Vector3(transform.position.x, transform.position.y+0.5f, transform.position.z+1), transform.rotation);
            Destroy(magnetCollect, 1.0f);
			// The magnet's duration comes from the saved MagnetTimer, and its countdown starts
			// full.
			myGameManager.coinPowerup.GetComponent<CoinPowerup>().maxPowerupSec=PlayerPrefs.GetFloat("MagnetTimer");
            myGameManager.coinPowerup.GetComponent<CoinPowerup>().timer = myGameManager.coinPowerup.GetComponent<CoinPowerup>().maxPowerupSec;
            audioManager.PlayPowerupSound();
            other.gameObject.SetActive(false);
            myGameManager.coinPowerup.SetActive(true);
            myGameManager.powerupText.text = "MAGNET";
            myGameManager.powerupImg.sprite = myGameManager.magnet;
            myGameManager.myLevelUIManager.powerupUI.transform.parent.gameObject.SetActive(true);
        }
		else if (other.CompareTag ("ShieldPowerup")) {
            var shieldCollect = Instantiate(shieldCollectInit, new Vector3(transform.position.x, transform.position.y+0.5f, transform.position.z + 1), transform.rotation);
            Destroy(shieldCollect, 1.0f);
			shieldPowerupEffect.SetActive(true);
			// The shield's duration comes from the saved ShieldTimer. A kinematic body ignores
			// physics pushes until StartShieldPowerupTimer ends the shield.
			myGameManager.maxTime=PlayerPrefs.GetFloat("ShieldTimer");
            myGameManager.curTimer = myGameManager.maxTime;
            myGameManager.powerupText.text = "SHIELD";
            myGameManager.powerupImg.sprite = myGameManager.shield;
            audioManager.PlayPowerupSound();
		    other.gameObject.SetActive(false);
            myGameManager.shieldPowerup = true;
            heroRigidbody.isKinematic = true;
            myGameManager.myLevelUIManager.powerupUI.fillAmount = 1;
            myGameManager.myLevelUIManager.powerupUI.transform.parent.gameObject.SetActive(true);
        }

	}
	void DelayHeroStop(){
		GetComponent<AudioSource> ().Stop ();
		heroMoveSpeed = 0;
	}

	void DelayHeroHide(){
		// Hiding stops a lane change's coroutine, so the next one is let in here.
		canLR = true;
		gameObject.SetActive (false);      
		// X and y are reset to 0 while the hero is hidden; EndCinematics moves it to the
		// cinematic's end position anyway.
		transform.position = new Vector3 (0, 0, transform.position.z);

    }

    void EndHeroJumpHigh()
    {
        heroAnimator.applyRootMotion = false;
        // Forward speed comes back as a fixed 7, not the value it had before the jump.
        heroMoveSpeed = 7;
        canJumpHigh = false;
        canAttack = true;
        heroCollider.enabled = true;
        heroShadow.SetActive(true);
        heroRigidbody.useGravity = true;
        if (!isHeroStoped) {
            PlayRunSoundBack();
        }
    }
    void EndHeroJumpDown()
    {
        heroAnimator.applyRootMotion = false;
        // Clears both jump-down flags, so ground checks can again start a fall death.
        fallDown = false;
        canFallDown = false;
        canAttack = true;
       
       heroCollider.enabled = true;

    }
    IEnumerator DelayEnemyDeath(GameObject other)
    {
        // Waits 2 s so the enemy's death animation plays before it disappears.
        yield return new WaitForSeconds(2f);
        other.gameObject.SetActive(false);
    }
   

    void StartShieldPowerupTimer()
    {
        myGameManager.curTimer -= Time.deltaTime;
        // Runs every physics step while the shield is on. Example: maxTime 10 after 5 s leaves 5,
        // a fill of 0.5.
        shieldTimer = myGameManager.curTimer / myGameManager.maxTime;
        myGameManager.myLevelUIManager.powerupUI.fillAmount = shieldTimer;
        myGameManager.myLevelUIManager.powerupUI.gameObject.SetActive(true);
        // At zero the shield turns off and the body goes back to non-kinematic. The timer refills
        // for the next pickup, and the pickup effect plays once more.
        if (shieldTimer <= 0)
        {
            myGameManager.myLevelUIManager.powerupUI.fillAmount = 1;
            myGameManager.myLevelUIManager.powerupUI.transform.parent.gameObject.SetActive(false);
            myGameManager.powerupText.text = string.Empty;
            myGameManager.shieldPowerup = false;
            heroRigidbody.isKinematic = false;
            myGameManager.curTimer = myGameManager.maxTime;
            shieldPowerupEffect.SetActive(false);
            var shieldCollect = Instantiate(shieldCollectInit, new Vector3(transform.position.x, transform.position.y+0.5f, transform.position.z+1), transform.rotation);
            Destroy(shieldCollect, 1.0f);
        }
    }

    void OnCollisionExit(Collision other)
    {
        if (other.gameObject.CompareTag("Ground"))
        {
			// Leaving ground while running, sliding, side-stepping or able to attack triggers a
			// ground check, which starts a fall if there is nothing below.
			if(heroAnimator.GetCurrentAnimatorStateInfo(0).IsName("HeroRun")|| heroAnimator.GetCurrentAnimatorStateInfo(0).IsName("HeroSlide")
			||heroAnimator.GetCurrentAnimatorStateInfo(0).IsName("Left")||heroAnimator.GetCurrentAnimatorStateInfo(0).IsName("Right")||canAttack){

				CheckForGround();
			}
        }
    }
    public void EndCinematics()
    {
        // Works only after a cinematic trigger has set cinematicEndPos.
        transform.position = cinematicEndPos.transform.position;
        gameObject.SetActive(true);
    }
    public void Attack()
    {
        // Same time-scale resume as the other inputs, skipped while a screenshot is being
        // captured.
        if (myGameManager.gameEndDist.GetComponent<EndScene>()!=null && myGameManager.gameEndDist.GetComponent<EndScene>().subChapter==0 && !myGameManager.isCapturingScreenshot)
        {
            UnityEngine.Time.timeScale = 1;
            GetComponent<AudioSource>().enabled = true;
        }
        // Attacks need canAttack, no cinematic, and no attack already in progress.
        if (canAttack && !isCinemeaticSceneOn) {
            if (!isHeroInActionMode)
            {
                isHitBfr = true;
				//important
				if (isHeroChasing && isPlayerHitEscapeVillain) {
					isPlayerHitInTime = true;
					escVillain.speed = 0.5f;
  			    }

                // With no enemy in reach the hero still swings (kind 1) while stopped.
                if (!isHeroInPos)
                {

                    isHeroStoped = true;
                    heroAttackVal = 1;
                }
				if (isHeroChasing) {
					heroAttackVal = 1;
				}
                
                if (heroAttackVal == 1)     {
                    swordTrail.Activate();
                    isHeroStoped = true;
					int rando;
					if (!isHeroChasing) {
						// The int Range gives 0, 1 or 2 with equal odds. A chase always uses the
						// launch, which AttackEndDeath matches to the second death animation.
						rando = UnityEngine.Random.Range (0, 3);
					} else {
						rando = 1;//only launch for chase scene
					}
					if(rando==0){
						GetComponent<Animator>().SetTrigger("HJump");
						audioManager.PlayAttackSound(0);
					}else if(rando==1){
						GetComponent<Animator>().SetTrigger("HLaunch");
						audioManager.PlayAttackSound(1);
					}else if(rando==2){
						GetComponent<Animator>().SetTrigger("HFury");
						audioManager.PlayAttackSound(1);
					}else if(rando==3){
						heroRigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
						GetComponent<Animator>().SetTrigger("HStep");
						audioManager.PlayAttackSound(1);
					}
					GetComponent<Animator>().applyRootMotion=true;
					// The enemy stops running and loses its box collider before the blow lands, so
					// it can no longer reach the hero.
					if (isHeroInPos) {
						empty.transform.parent.gameObject.GetComponent<EnemyTest> ().canVillainRun = false;
						empty.transform.parent.gameObject.GetComponent<BoxCollider>().enabled=false;

					}
				}
				else if (heroAttackVal == 2)    {
                    swordTrail.Activate();
                    isHeroStoped = true;
                    GetComponent<Animator>().SetTrigger("HRot");
                    audioManager.PlayAttackSound(2);
					GetComponent<Animator>().applyRootMotion=true;
					if (isHeroInPos) {
						empty.transform.parent.gameObject.GetComponent<EnemyTest> ().canVillainRun = false;
						empty.transform.parent.gameObject.GetComponent<BoxCollider>().enabled=false;
					}
                }
                
				else if (heroAttackVal == 3)      {
                    isHeroStoped = true;
                    // Kind 3 uses the V trigger itself: its own Animator plays the hit while the
                    // hero plays its death.
                    empty.GetComponent<Animator>().SetTrigger("VHit");
					empty.transform.parent.gameObject.GetComponent<EnemyTest> ().canVillainRun = false;
                    GetComponent<Animator>().SetTrigger("HDeath");
                }
                // Stays set until EndAttack clears it, so repeated presses do not stack attacks.
                isHeroInActionMode = true;
            }
        }

    }

	void HeroLaneChangeHitAnimEnd()
	{
		// X position is frozen again and the hero is snapped to its lane's exact x: 0, -2.2 or
		// 2.2.
		heroRigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
		if(currentLane==0){
			transform.position = new Vector3(0,transform.position.y,transform.position.z);
		}
		else if(currentLane==-1){
			transform.position = new Vector3(-2.2f,transform.position.y,transform.position.z);
		}
		else if(currentLane==1){
			transform.position = new Vector3(2.2f,transform.position.y,transform.position.z);
		}

	}
	void HeroChaseCorrectTimingHit(){
		if (isHeroChasing) {
			escVillain.HeroChaseHit ();
		}
	}
	public void ThrowKnife()
	{
		// Each call places the next pooled knife at the hero with knifePos's height and activates
		// it. After the tenth, the next call only wraps the index to 0 and throws nothing.
		if (knifeCount <= knifes.Length - 1) {
			knifes [knifeCount].transform.position = new Vector3 (transform.position.x, knifePos.transform.position.y, transform.position.z);
			knifes [knifeCount].SetActive (true);
			knifeCount++;
		} else {
			knifeCount = 0;
		}
	}

	void ThrowWeaponCreate()
	{
		for (int i = 0; i < knifes.Length; i++) {
			// Every knife is created inactive, so ThrowKnife only has to place and show it.
			knifes [i] = Instantiate (throwKnife);
			knifes[i].SetActive(false);
		}
	}
}
