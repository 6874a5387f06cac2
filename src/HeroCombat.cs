/*
 * Runs the hero's side of a four-direction melee fight against combatManager.enemies. A MoveHero*
 * call checks that the slot in that direction is alive, turns the hero to face it, records it in
 * directionVal and locks further moves. PlayerHitSelectiom then picks the hero's strike animation
 * and, for the two tougher enemy kinds, may kill the target outright. HeroHit applies the blow to
 * the enemy in directionVal. A killed soldier, or the slot handled by ComboEnd, gets a pooled
 * replacement through DelayCreateSoldiers. EndAttack or ComboEnd unlocks movement, and kills are
 * tallied in combatManager.gameEndCount.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hero side of the fight: four facing directions index combatManager.enemies as 0 up, 1 down, 2
/// left, 3 right, and directionVal holds the last direction struck, or -1 before any strike.
/// </summary>
public class HeroCombat : MonoBehaviour {

    /// <summary>
    /// Set when HeroHit kills a soldier and cleared again by EndAttack.
    /// </summary>
    public bool isHeroHit;
    public int directionVal;

    public CombatManager combatManager;

    public bool isMulHitOn;
    int replaceVal;
    public bool isShiedOn;

    public bool canUseShield;
    bool activateCombo;
    public bool isHeroAlive;

    /// <summary>
    /// Blocks every MoveHero* call from the moment a strike starts until EndAttack or ComboEnd
    /// clears it.
    /// </summary>
    bool isPlayerInAttackMode;

    /// <summary>
    /// Directions of enemies whose slot is being refilled, in the order they were queued;
    /// deathPosCounter is kept equal to the last index, starting at -1 for an empty list.
    /// </summary>
    List<int> lastDeathPosVal;
    int deathPosCounter;

    void Start () {
        deathPosCounter = -1;
        isPlayerInAttackMode = false;
        isHeroAlive = true;
        directionVal = -1;
        isHeroHit = false;
        lastDeathPosVal = new List<int>();
    }

    /// <summary>
    /// Waits one frame, then takes the pooled enemy at maxEnemyListVal, registers it as the enemy
    /// for targetDestination and sets it running in from outside that slot's end position; nothing
    /// happens when maxEnemyListVal is negative.
    /// </summary>
    IEnumerator DelayCreateSoldiers (int targetDestination) {
        if (combatManager.maxEnemyListVal >= 0) {
            print ("NextComing");
            yield return null;
            combatManager.moveEnemyVal = targetDestination;
            combatManager.maxEnemies[combatManager.maxEnemyListVal].transform.rotation = combatManager.endPos[targetDestination].transform.rotation;
            combatManager.enemies[targetDestination] = combatManager.maxEnemies[combatManager.maxEnemyListVal].GetComponent<EnemyCombat> ();
            combatManager.maxEnemies[combatManager.maxEnemyListVal].GetComponent<Animator> ().SetTrigger ("IdleToRun");
            // The spawn point is offset from the slot's end position along its axis: up starts 3
            // units along +z, down 3 units along -z, left 4 units along -x and right 4 units along
            // +x.
            if (targetDestination == 0) {
                float xVal = combatManager.endPos[targetDestination].transform.position.x;
                float yVal = combatManager.endPos[targetDestination].transform.position.y;
                float zVal = combatManager.endPos[targetDestination].transform.position.z;
                combatManager.maxEnemies[combatManager.maxEnemyListVal].transform.position = new Vector3 (xVal, yVal, zVal + 3f);
            } else if (targetDestination == 1) {
                float xVal = combatManager.endPos[targetDestination].transform.position.x;
                float yVal = combatManager.endPos[targetDestination].transform.position.y;
                float zVal = combatManager.endPos[targetDestination].transform.position.z;
                combatManager.maxEnemies[combatManager.maxEnemyListVal].transform.position = new Vector3 (xVal, yVal, zVal - 3f);
            } else if (targetDestination == 2) {
                float xVal = combatManager.endPos[targetDestination].transform.position.x;
                float yVal = combatManager.endPos[targetDestination].transform.position.y;
                float zVal = combatManager.endPos[targetDestination].transform.position.z;
                combatManager.maxEnemies[combatManager.maxEnemyListVal].transform.position = new Vector3 (xVal - 4f, yVal, zVal);
            } else {
                float xVal = combatManager.endPos[targetDestination].transform.position.x;
                float yVal = combatManager.endPos[targetDestination].transform.position.y;
                float zVal = combatManager.endPos[targetDestination].transform.position.z;
                combatManager.maxEnemies[combatManager.maxEnemyListVal].transform.position = new Vector3 (xVal + 4f, yVal, zVal);
            }
            combatManager.maxEnemies[combatManager.maxEnemyListVal].GetComponent<EnemyCombat> ().canStart = true;
        }
    }

    /// <summary>
    /// Applies the strike to the enemy in directionVal, so a MoveHero* call must have set a
    /// direction first; while directionVal is still -1 the array index fails.
    /// </summary>
    public void HeroHit () {
        if (combatManager.enemies[directionVal].isSoldier) {
            isHeroHit = true;
            // Range(0, 2) on ints returns 0 or 1, so each of the two soldier death animations has
            // equal odds.
            int randomVal = Random.Range (0, 2);
            if (randomVal == 0) {
                combatManager.enemies[directionVal].GetComponent<Animator> ().SetTrigger ("Soldier_Combat_Death2");
            } else {
                combatManager.enemies[directionVal].GetComponent<Animator> ().SetTrigger ("Soldier_Combat_Death3");
            }
            combatManager.enemies[directionVal].GetComponent<EnemyCombat> ().isEnemyAlive = 0;
            combatManager.gameEndCount++;

            // Incrementing before adding keeps the counter on the new entry; for example, the
            // first kill makes it 0 and reads back lastDeathPosVal[0].
            deathPosCounter++;
            lastDeathPosVal.Add (directionVal);
            StartCoroutine (DelayCreateSoldiers (lastDeathPosVal[deathPosCounter]));
        } else if ((combatManager.enemies[directionVal].isMC && directionVal != combatManager.targetEnemyPos) || (combatManager.enemies[directionVal].isMC && combatManager.enemies[directionVal].mcDoubleHit == 0 && combatManager.enemies[directionVal].isEnemyAlive == 1)) {
            combatManager.enemies[directionVal].animController.SetTrigger ("MC_FHit");
        } else if (combatManager.enemies[directionVal].isJC && combatManager.enemies[directionVal].jcLifeCount > 0) {
            combatManager.RandomEnemySelection ();
            combatManager.enemies[directionVal].animController.SetTrigger ("JC_Hit1");
            combatManager.enemies[directionVal].jcLifeCount--;
            combatManager.enemies[directionVal].jclife.text = combatManager.enemies[directionVal].jcLifeCount.ToString ();
        }
    }
    /// <summary>
    /// Marks the hero dead, which stops every MoveHero* call and strike selection, and sends every
    /// living soldier and MC except the one at targetEnemyPos back to idle.
    /// </summary>
    void HeroCombatDeath () {
        isHeroAlive = false;
        for (int i = 0; i < combatManager.enemies.Length; i++) {
            if (i != combatManager.targetEnemyPos) {
                if (combatManager.enemies[i].isSoldier && combatManager.enemies[i].isEnemyAlive == 1) {
                    combatManager.enemies[i].GetComponent<Animator> ().SetTrigger ("Sol_Idle");
                } else if (combatManager.enemies[i].isMC && combatManager.enemies[i].isEnemyAlive == 1) {
                    combatManager.enemies[i].GetComponent<Animator> ().SetTrigger ("MC_Idle");
                }
            }
        }
    }

    /// <summary>
    /// Reopens movement after a strike and clears the soldier-kill flag.
    /// </summary>
    public void EndAttack () {
        isHeroHit = false;
        isPlayerInAttackMode = false;
    }
    /// <summary>
    /// All four move methods do the same thing for their own direction. Each does nothing during a
    /// strike, after the hero's death, or when that slot's enemy has isEnemyAlive other than 1.
    /// </summary>
    public void MoveHeroleft () {
        if (!isPlayerInAttackMode && isHeroAlive && combatManager.enemies[2].isEnemyAlive == 1) {
            directionVal = 2; // Left
            transform.rotation = Quaternion.Euler (0f, -90f, 0f);
            PlayerHitSelectiom ();
            // Starting a strike drops the shield.
            isShiedOn = false;
            isPlayerInAttackMode = true;
        }
    }

    /// <summary>
    /// Ends a combo by reopening movement and queuing a replacement for the enemy at directionVal,
    /// using the same counter-and-list bookkeeping as a soldier kill in HeroHit.
    /// </summary>
    void ComboEnd () {

        isPlayerInAttackMode = false;
        deathPosCounter++;
        lastDeathPosVal.Add (directionVal);
        StartCoroutine (DelayCreateSoldiers (lastDeathPosVal[deathPosCounter]));
    }

    public void CameraShake () {
    }

    public void MoveHeroRight () {
        if (!isPlayerInAttackMode && isHeroAlive && combatManager.enemies[3].isEnemyAlive == 1) {
            directionVal = 3;
            transform.rotation = Quaternion.Euler (0f, 90f, 0f);
            PlayerHitSelectiom ();
            isShiedOn = false;
            isPlayerInAttackMode = true;
        }
    }
    public void MoveHeroUp () {
        if (!isPlayerInAttackMode && isHeroAlive && combatManager.enemies[0].isEnemyAlive == 1) {
            directionVal = 0;
            transform.rotation = Quaternion.identity;
            PlayerHitSelectiom ();
            isShiedOn = false;
            isPlayerInAttackMode = true;
        }
    }
    public void MoveHeroDown () {
        if (!isPlayerInAttackMode && isHeroAlive && combatManager.enemies[1].isEnemyAlive == 1) {
            directionVal = 1;
            transform.rotation = Quaternion.Euler (0f, 180f, 0f);
            PlayerHitSelectiom ();
            isShiedOn = false;
            isPlayerInAttackMode = true;
        }
    }

    /// <summary>
    /// Raises the block only when canUseShield is set. It turns the hero toward
    /// combatManager.targetEnemyPos with the same yaw per direction as the move methods: 0 for up,
    /// 180 for down, -90 for left and 90 for right.
    /// </summary>
    public void HeorShieldActivate () {
        if (canUseShield) {
            isShiedOn = true;
            GetComponent<Animator> ().SetTrigger ("Block");
            if (combatManager.targetEnemyPos == 0) {
                transform.rotation = Quaternion.identity;
            } else if (combatManager.targetEnemyPos == 1) {
                transform.rotation = Quaternion.Euler (0f, 180f, 0f);
            } else if (combatManager.targetEnemyPos == 2) {
                transform.rotation = Quaternion.Euler (0f, -90f, 0f);
            } else if (combatManager.targetEnemyPos == 3) {
                transform.rotation = Quaternion.Euler (0f, 90f, 0f);
            }
        }
    }

    public void HeroShiedlDeactivate () {
        isShiedOn = false;
    }
    /// <summary>
    /// Chooses the hero's strike for the enemy in directionVal; only living targets are handled,
    /// and soldiers always get one of three plain hits.
    /// </summary>
    void PlayerHitSelectiom () {
        if (isHeroAlive && (combatManager.enemies[directionVal].isEnemyAlive != 0) && combatManager.enemies[directionVal].isSoldier) {
            // Range(0, 3) yields 0, 1 or 2, so each of Hit, Hit2 and Hit3 has a one-in-three
            // chance.
            int randomVal = Random.Range (0, 3);
            if (randomVal == 0) {
                GetComponent<Animator> ().SetTrigger ("Hit");
            } else if (randomVal == 1) {
                GetComponent<Animator> ().SetTrigger ("Hit2");
            } else {
                GetComponent<Animator> ().SetTrigger ("Hit3");
            }
        } else if (isHeroAlive && (combatManager.enemies[directionVal].isEnemyAlive != 0) && combatManager.enemies[directionVal].isMC) {
            // An MC takes two strikes. The first, with mcDoubleHit at 1, plays a plain hit and
            // clears the flag; the next plays a combo, triggers its death and counts it in
            // gameEndCount.
            if (combatManager.enemies[directionVal].mcDoubleHit == 1) {
                int randomVal = Random.Range (0, 3);
                if (randomVal == 0) {
                    GetComponent<Animator> ().SetTrigger ("Hit");
                } else if (randomVal == 1) {
                    GetComponent<Animator> ().SetTrigger ("Hit2");
                } else {
                    GetComponent<Animator> ().SetTrigger ("Hit3");
                }
                combatManager.enemies[directionVal].mcDoubleHit = 0;
            } else {
                int randomVal = Random.Range (0, 2);
                if (randomVal == 3) {
                    GetComponent<Animator> ().SetTrigger ("HCombo1");
                    combatManager.enemies[directionVal].animController.SetTrigger ("MC_Death1");
                } else {
                    GetComponent<Animator> ().SetTrigger ("HCombo2");
                    combatManager.enemies[directionVal].animController.SetTrigger ("MC_Death2");
                }
                combatManager.enemies[directionVal].GetComponent<EnemyCombat> ().isEnemyAlive = 0;
                combatManager.gameEndCount += 1;
            }
        } else if (isHeroAlive && (combatManager.enemies[directionVal].isEnemyAlive != 0) && (combatManager.enemies[directionVal].isEnemyAlive != 0) && combatManager.enemies[directionVal].isJC) {
            // A JC with more than one life left just gets a plain hit. At one life or fewer, the
            // hero turns to targetEnemyPos, finishes it with a random combo and death animation,
            // and counts the kill.
            if (isHeroAlive && combatManager.enemies[directionVal].jcLifeCount > 1 && combatManager.enemies[directionVal].isJC) {
                int randomVal = Random.Range (0, 3);
                if (randomVal == 0) {
                    GetComponent<Animator> ().SetTrigger ("Hit");
                } else if (randomVal == 1) {
                    GetComponent<Animator> ().SetTrigger ("Hit2");
                } else {
                    GetComponent<Animator> ().SetTrigger ("Hit3");
                }
            } else {
                // Facing is reset first, so it stays at identity if targetEnemyPos is outside 0 to
                // 3.
                transform.rotation = Quaternion.identity;
                if (combatManager.enemies[directionVal].jcLifeCount <= 1)
                {
                    if (combatManager.targetEnemyPos == 0) {
                        transform.rotation = Quaternion.identity;
                    } else if (combatManager.targetEnemyPos == 1) {
                        transform.rotation = Quaternion.Euler (0f, 180f, 0f);
                    } else if (combatManager.targetEnemyPos == 2) {
                        transform.rotation = Quaternion.Euler (0f, -90f, 0f);
                    } else if (combatManager.targetEnemyPos == 3) {
                        transform.rotation = Quaternion.Euler (0f, 90f, 0f);
                    }
                    int randomVal = Random.Range (0, 2);
                    if (randomVal == 0) {
                        GetComponent<Animator> ().SetTrigger ("HCombo1");
                        combatManager.enemies[directionVal].animController.SetTrigger ("JC_Death1");
                    } else {
                        GetComponent<Animator> ().SetTrigger ("HCombo2");
                        combatManager.enemies[directionVal].animController.SetTrigger ("JC_Death2");
                    }
                    combatManager.enemies[directionVal].GetComponent<EnemyCombat> ().isEnemyAlive = 0;
                    combatManager.gameEndCount += 1;
                }
            }
        }
    }
}
