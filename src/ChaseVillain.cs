/*
 * Runs an enemy that chases the hero along the z axis and attacks its lanes. Each frame the
 * villain moves at the hero's speed plus reduceSpeedby: a positive value closes the gap, zero
 * keeps pace and a negative value falls back. Within 2.5 units it marks one or two lanes and fires
 * an attack animation half a second later. ChaseVillainAttack, called from outside, then compares
 * the hero's lane with those lanes: on a dodge the villain drops back until it trails by 5 units,
 * and on a hit the hero dies. Trigger volumes drive jumps, sideways moves and broken bridges.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChaseVillain : MonoBehaviour
{
    public HeroScript hero;
    public GameObject followMarker;
    public Xft.XWeaponTrail trailRender;
    /// <summary>
    /// Latch so that MaxDistanceCheck resets the chase only once after each dodge;
    /// ChaseVillainAttack clears it.
    /// </summary>
    bool stopResut;
    bool resetTimer;
    public GameObject shadow;
    public MyCam mainCam;
    public GameObject[] hitAreas;
    /// <summary>
    /// Counts up while resetTimer is false; once it passes 0.1 s, EnemySlowTimer restores the
    /// catch-up speed once and sets resetTimer.
    /// </summary>
    float timer;
    /// <summary>
    /// Added to the hero's speed each frame. For example, with hero speed 10 and speedVal 3 the
    /// villain moves at 13 units/s while closing, 10 while holding and 7 while falling back after a
    /// dodge.
    /// </summary>
    public float reduceSpeedby;
    public float speedVal;
    /// <summary>
    /// Set once an attack has started for this approach, so Update starts HeroHitTiming only once
    /// until MaxDistanceCheck or CheckPointReset clears it.
    /// </summary>
    bool isReachedHitArea;

    /// <summary>
    /// Lanes (-1, 0 or 1) under the current attack. Both hold the same lane for a single-lane
    /// attack, and a hero in either lane is hit.
    /// </summary>
    int villainCurrentHitArea1;
    int villainCurrentHitArea2;

    /// <summary>
    /// canControlByTrigger stops Update from calling EnemySlowTimer; hitAreaSelection switches
    /// SelectHeroHitArea from single-lane to random two-lane attacks.
    /// </summary>
    public bool canControlByTrigger, hitAreaSelection;
    /// <summary>
    /// Side the villain stepped to for a single-lane attack (-1 left, 1 right, 0 centre);
    /// HitAnimationEnd reads it to move the villain back.
    /// </summary>
    int hitAnimEndVal;
    /// <summary>
    /// Chooses the attack animation: 0 single lane, 1 centre and right, 2 centre and left, 3 left
    /// and right. It starts at -1, before any selection.
    /// </summary>
    int hitAnimSelectVal;

    public GameObject particleEffect;
    public bool canStopVillain;

    void Start()
    {
        particleEffect.SetActive(false);
        trailRender.Deactivate();
        // Starts with the full catch-up speed so the villain gains on the hero from the first
        // frame.
        reduceSpeedby = speedVal;
        canStopVillain = false;
        hitAnimSelectVal = -1;
        hitAnimEndVal = 0;
        InitHitAreas();
    }

    void StartTrailRender()
    {
        trailRender.Activate();
    }

    void InitHitAreas()
    {
        for (int i = 0; i < hitAreas.Length; i++)
        {
            hitAreas[i].SetActive(false);
        }
    }
    void Update()
    {
        if (!canControlByTrigger)
        {
            EnemySlowTimer();
        }
        ChaseVillainMovement();

        // Example: with the hero at z 100, the attack starts once the villain passes z 97.5; a
        // stopped hero is not attacked.
        if (transform.position.z > hero.transform.position.z - 2.5f && !isReachedHitArea)
        {
            if (!hero.isHeroStoped)
            {
                // Zero matches the hero's speed, so the villain holds its distance while the
                // attack plays.
                reduceSpeedby = 0;
                StartCoroutine(HeroHitTiming());
                isReachedHitArea = true;
            }
        }
    }
    void CheckHeroAlive()
    {
        if (hero.isHeroStoped)
        {
            GetComponent<Animator>().SetTrigger("ChaseIdle");
            hero.audioManager.PlayPrisonEnemyVictory();
        }
        canStopVillain = false;
    }
    void EnemySlowTimer()
    {
        if (!resetTimer)
        {
            timer += Time.deltaTime;
        }
        if (timer > 0.1 && !resetTimer)
        {
            reduceSpeedby = speedVal;
            resetTimer = true;
        }
    }

    /// <summary>
    /// Turning the object off and then on re-enables the effect even when it is already active.
    /// </summary>
    void JumpAttackEffect()
    {
        particleEffect.SetActive(false);
        particleEffect.SetActive(true);
    }

    /// <summary>
    /// The distance check runs before the stop flag is tested, so the reset still happens while the
    /// villain is held in place. The follow marker moves by the same step as the villain.
    /// </summary>
    void ChaseVillainMovement()
    {
        MaxDistanceCheck();
        if (canStopVillain)
            return;
        if (!hero.isHeroStoped)
        {
            transform.Translate(Vector3.forward * (hero.heroMoveSpeed + reduceSpeedby) * Time.deltaTime, Space.World);
            followMarker.transform.Translate(Vector3.forward * (hero.heroMoveSpeed + reduceSpeedby) * Time.deltaTime, Space.World);
        }
    }

    void StopPrisonEnemySound()
    {
    }

    /// <summary>
    /// Shows the shadow and, if the jump attack state is playing, holds the villain in place until
    /// canStopVillain is cleared.
    /// </summary>
    public void JumpHoldInit()
    {
        shadow.SetActive(true);
        if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("PCJumpAttack"))
        {
            canStopVillain = true;
        }
    }
    /// <summary>
    /// Example: with the hero at z 100, a villain below z 95 triggers the reset. The speed then
    /// matches the hero's, the slow timer restarts and a new attack can begin.
    /// </summary>
    void MaxDistanceCheck()
    {
        if (transform.position.z - hero.transform.position.z < -5f)
        {
            if (!stopResut)
            {
                reduceSpeedby = 0;
                stopResut = true;
                timer = 0f;
                resetTimer = false;
                isReachedHitArea = false;
            }
        }
    }

    /// <summary>
    /// Applies the same reset as MaxDistanceCheck without needing the distance condition.
    /// </summary>
    public void CheckPointReset()
    {
        reduceSpeedby = 0;
        stopResut = true;
        timer = 0f;
        resetTimer = false;
        isReachedHitArea = false;
    }
    /// <summary>
    /// Marks the lanes at once, then waits 0.5 s before the animation trigger. Sound 0 plays for
    /// single-lane attacks; two-lane attacks play a random 1 or 2, because integer Range excludes
    /// its upper bound.
    /// </summary>
    IEnumerator HeroHitTiming()
    {
        SelectHeroHitArea();
        yield return new WaitForSeconds(0.5f);
        if (hitAnimSelectVal == 0)
        {
            GetComponent<Animator>().SetTrigger("ChaseEnemyHit");
            hero.audioManager.PlayPrisonEnemyAttack(0);
        }
        else if (hitAnimSelectVal == 1)
        {
            GetComponent<Animator>().SetTrigger("ChaseEnemyRMHit");
            hero.audioManager.PlayPrisonEnemyAttack(UnityEngine.Random.Range(1, 3));
        }
        else if (hitAnimSelectVal == 2)
        {
            GetComponent<Animator>().SetTrigger("ChaseEnemyLMHit");
            hero.audioManager.PlayPrisonEnemyAttack(UnityEngine.Random.Range(1, 3));
        }
        else if (hitAnimSelectVal == 3)
        {
            GetComponent<Animator>().SetTrigger("ChaseEnemyLRHit");
            hero.audioManager.PlayPrisonEnemyAttack(UnityEngine.Random.Range(1, 3));
        }
    }

    public void ChaseVillainAttack()
    {
        // Dodge branch: the hero's lane matches neither attacked lane.
        if (hero.currentLane != villainCurrentHitArea1 && hero.currentLane != villainCurrentHitArea2)
        {
            if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("PCJumpAttack"))
            {
                canStopVillain = true;
            }
            hero.myGameManager.myCamShake.DoShake();
            HitAnimationEnd();
            // A negative extra speed makes the villain fall back by speedVal units/s relative to
            // the hero until MaxDistanceCheck stops it; clearing stopResut re-arms that check.
            reduceSpeedby = -speedVal;
            stopResut = false;
            InitHitAreas();
            canControlByTrigger = true;
            hitAreaSelection = false;
            if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("PCJumpAttack"))
            {
                // In the jump attack the villain stays frozen for 0.5 s before running again;
                // otherwise it resumes immediately.
                Invoke("AttackEndDelay", 0.5f);
            }
            else {
                GetComponent<Animator>().SetTrigger("ChaseAgain");
                hero.audioManager.PlayPrisonEnemyRun();
                canStopVillain = false;
            }
        }
        else
        {
            // Hit branch: a single-lane attack stops the hero at once, and a two-lane attack ramps
            // its speed down through HeroSpeedDecrease. The hero is then marked dead and its
            // rigidbody frozen.
            InitHitAreas();
            if (hitAnimSelectVal == 0)
            {
                hero.heroMoveSpeed = 0;
            }
            else {
                StartCoroutine(HeroSpeedDecrease());
            }
            hero.isHeroDead = true;
            hero.heroAnimator.SetTrigger("HeroDeath");
            hero.audioManager.PlayPrisonEnemyVictory();
            hero.audioManager.PlayDeathSound();
            hero.audioManager.BGM.enabled = false;
            hero.heroMoveSpeed = 0f;
            hero.isHeroStoped = true;
            hero.heroRigidbody.useGravity = false;
            hero.heroRigidbody.isKinematic = true;
            hero.myGameManager.myCamShake.DoShake();
        }
    }
    void HideShadow()
    {
        shadow.SetActive(false);
    }

    void AttackEndDelay()
    {
        GetComponent<Animator>().SetTrigger("ChaseAgain");
        hero.audioManager.PlayPrisonEnemyRun();
        canStopVillain = false;
    }

    /// <summary>
    /// Lowers the speed by deltaTime × 15 per step, one step every 0.08 s. At about 60 frames a
    /// second that is roughly 0.25 per step, so a speed of 10 takes about 40 steps. The speed ends
    /// at exactly 0.
    /// </summary>
    IEnumerator HeroSpeedDecrease()
    {
        float counter = hero.heroMoveSpeed;
        while (counter >= 0f)
        {
            hero.heroMoveSpeed = counter;
            yield return new WaitForSeconds(0.08f);
            counter -= Time.deltaTime * 15f;
        }
        hero.heroMoveSpeed = 0f;
    }

    /// <summary>
    /// Turns the weapon trail off; if the hero has stopped, the villain switches to idle and plays
    /// its victory sound.
    /// </summary>
    public void AttackEndframe()
    {
        trailRender.Deactivate();
        if (hero.isHeroStoped)
        {
            GetComponent<Animator>().SetTrigger("ChaseIdle");
            hero.audioManager.PlayPrisonEnemyVictory();
            trailRender.Deactivate();
        }
    }

    public void HeroSlideWhileAttack()
    {
        StartTrailRender();
        hero.GetComponent<Animator>().SetTrigger("HeroSlide");
    }

    /// <summary>
    /// Lanes -1, 0 and 1 map to hitAreas[1], [0] and [2]. Integer Random.Range(0, 2) returns 0 or 1
    /// and picks which neighbouring lane joins the hero's. Example: a hero in lane 0 with a roll of
    /// 1 lights areas 0 and 2, sets lane 1 as the second target and selects animation 1.
    /// </summary>
    void SelectHeroHitArea()
    {
        villainCurrentHitArea1 = hero.currentLane;
        if (villainCurrentHitArea1 == 0)
        {
            if (!hitAreaSelection)
            {
                hitAreas[0].SetActive(true);
                hitAnimEndVal = 0;
                villainCurrentHitArea2 = 0;
                hitAnimSelectVal = 0;
            }
            else
            {
                int CurrentLane1Select = UnityEngine.Random.Range(0, 2);
                if (CurrentLane1Select == 0)
                {
                    hitAreas[0].SetActive(true);
                    hitAreas[1].SetActive(true);
                    villainCurrentHitArea2 = -1;
                    hitAnimSelectVal = 2;
                }
                else
                {
                    hitAreas[0].SetActive(true);
                    hitAreas[2].SetActive(true);
                    villainCurrentHitArea2 = 1;
                    hitAnimSelectVal = 1;
                }
            }
        }
        else if (villainCurrentHitArea1 == -1)
        {
            if (!hitAreaSelection)
            {
                hitAreas[1].SetActive(true);
                // A single-lane attack on a side lane also slides the villain into that lane and
                // records the side for HitAnimationEnd.
                StartCoroutine(MoveLeft());
                hitAnimEndVal = -1;
                villainCurrentHitArea2 = -1;
                hitAnimSelectVal = 0;
            }
            else
            {
                int CurrentLaneMinus1Select = UnityEngine.Random.Range(0, 2);
                if (CurrentLaneMinus1Select == 0)
                {
                    hitAreas[1].SetActive(true);
                    hitAreas[2].SetActive(true);
                    villainCurrentHitArea2 = 1;
                    hitAnimSelectVal = 3;
                }
                else
                {
                    hitAreas[0].SetActive(true);
                    hitAreas[1].SetActive(true);
                    villainCurrentHitArea2 = 0;
                    hitAnimSelectVal = 2;
                }
            }
        }
        else if (villainCurrentHitArea1 == 1)
        {
            if (!hitAreaSelection)
            {
                hitAreas[2].SetActive(true);
                villainCurrentHitArea2 = 1;
                hitAnimEndVal = 1;
                StartCoroutine(MoveRight());
                hitAnimSelectVal = 0;
            }
            else
            {
                int CurrentLane2Select = UnityEngine.Random.Range(0, 2);
                if (CurrentLane2Select == 0)
                {
                    hitAreas[0].SetActive(true);
                    hitAreas[2].SetActive(true);
                    villainCurrentHitArea2 = 0;
                    hitAnimSelectVal = 1;
                }
                else
                {
                    hitAreas[2].SetActive(true);
                    hitAreas[1].SetActive(true);
                    villainCurrentHitArea2 = -1;
                    hitAnimSelectVal = 3;
                }
            }
        }
    }
    /// <summary>
    /// The counter starts at 0 whatever the current x and steps down by deltaTime × 10 every 0.01 s
    /// until it passes -2; the villain then snaps to -2.2. MoveRight mirrors this toward 2.2.
    /// </summary>
    IEnumerator MoveLeft()
    {
        Vector3 targetPos = new Vector3(-2, transform.position.y, transform.position.z);
        float counter = 0;
        while (counter >= targetPos.x)
        {
            transform.position = new Vector3(counter, transform.position.y, transform.position.z);
            yield return new WaitForSeconds(0.01f);
            counter -= Time.deltaTime * 10f;
        }
        transform.position = new Vector3(-2.2f, transform.position.y, transform.position.z);
    }

    IEnumerator MoveRight()
    {
        Vector3 targetPos = new Vector3(2, transform.position.y, transform.position.z);
        float counter = 0;
        while (counter <= targetPos.x)
        {
            transform.position = new Vector3(counter, transform.position.y, transform.position.z);
            yield return new WaitForSeconds(0.01f);
            counter += Time.deltaTime * 10f;
        }
        transform.position = new Vector3(2.2f, transform.position.y, transform.position.z);
    }

    /// <summary>
    /// After 0.5 s, slides from the current x up to 0 and snaps there; if x is already above 0 it
    /// snaps straight to 0. RightToNormanPos mirrors this from the right.
    /// </summary>
    IEnumerator LeftToNormanPos()
    {
        yield return new WaitForSeconds(0.5f);
        Vector3 targetPos = new Vector3(0, transform.position.y, transform.position.z);
        float counter = transform.position.x;
        while (counter <= targetPos.x)
        {
            transform.position = new Vector3(counter, transform.position.y, transform.position.z);
            yield return new WaitForSeconds(0.01f);
            counter += Time.deltaTime * 10f;
        }
        transform.position = new Vector3(0f, transform.position.y, transform.position.z);
    }

    IEnumerator RightToNormanPos()
    {
        yield return new WaitForSeconds(0.5f);
        Vector3 targetPos = new Vector3(0, transform.position.y, transform.position.z);
        float counter = transform.position.x;
        while (counter >= targetPos.x)
        {
            transform.position = new Vector3(counter, transform.position.y, transform.position.z);
            yield return new WaitForSeconds(0.01f);
            counter -= Time.deltaTime * 10f;
        }
        transform.position = new Vector3(0f, transform.position.y, transform.position.z);
    }

    /// <summary>
    /// Returns the villain to the centre after a single side-lane attack and resets the animation
    /// choice to 0; a centre attack leaves it in place.
    /// </summary>
    public void HitAnimationEnd()
    {
        if (hitAnimEndVal == -1)
        {
            StartCoroutine(LeftToNormanPos());
            hitAnimSelectVal = 0;
        }
        else if (hitAnimEndVal == 1)
        {
            StartCoroutine(RightToNormanPos());
            hitAnimSelectVal = 0;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("BreakObst"))
        {
            // Replaces the obstacle with a broken bridge at its parent's x and z on the ground
            // plane. It then turns off the collider and the parent so the obstacle cannot trigger
            // again.
            GameObject brokenTemp = Instantiate(hero.myGameManager.brokenBridge);
            hero.audioManager.PlayPrisonEnemySlideBreak();

            brokenTemp.transform.position = new Vector3(other.gameObject.transform.parent.gameObject.transform.position.x, 0, other.gameObject.transform.parent.gameObject.transform.position.z);
            other.gameObject.GetComponent<BoxCollider>().enabled = false;
            other.gameObject.transform.parent.gameObject.SetActive(false);
            hero.myGameManager.myCamShake.DoShake();
        }
        else if(other.CompareTag("ChaseVillainMotion"))
        {
            if (!hero.isHeroStoped)
            {
                // Only the first flag set on the trigger takes effect, checked in the order jump,
                // left, right, left to centre, right to centre.
                if (other.GetComponent<ChaseVillainMoveControlTrigger>().Jump == true)
                {
                    GetComponent<Animator>().SetTrigger("ChaseJump");
                    hero.audioManager.PlayPrisonEnemyJump();
                }
                else if (other.GetComponent<ChaseVillainMoveControlTrigger>().moveLeft)
                {
                    StartCoroutine(MoveLeft());
                }
                else if (other.GetComponent<ChaseVillainMoveControlTrigger>().moveRight)
                {
                    StartCoroutine(MoveRight());
                }
                else if (other.GetComponent<ChaseVillainMoveControlTrigger>().moveLeftToCenter)
                {
                    StartCoroutine(LeftToNormanPos());
                }
                else if (other.GetComponent<ChaseVillainMoveControlTrigger>().moveRightToCenter)
                {
                    StartCoroutine(RightToNormanPos());
                }
            }
        }
    }
}
