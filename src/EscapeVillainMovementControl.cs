/*
 * Moves the escape villain when it passes through a trigger volume on the track, doing one action
 * per entry: a sideways lane change or a jump animation with its sound. Each lane change runs as a
 * coroutine that slides the referenced villain's x position in steps, then snaps it to the lane's
 * exact x and writes currentLaneVal (-1 left, 0 centre, 1 right). EscapeVillain compares that
 * value with the hero's lane each frame to decide hits and slowdowns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EscapeVillainMovementControl : MonoBehaviour {
    public EscapeVillain ecapeVillain;
    public bool turnLeft;
    public bool turnRight;

    public bool LtoC;
    public bool RtoC;

    public bool jump;
    public bool jumoOver;

    void OnTriggerEnter(Collider other)
    {
        // Only the villain's tag reacts, and the flags are tested in a fixed order, so if several
        // are set on one trigger only the first one true runs.
        if (other.CompareTag("EscapeVillain"))
        {

            if (turnLeft)
            {
                StartCoroutine(MoveLeft());
            }
            else if (turnRight)
            {
                StartCoroutine(MoveRight());
            }
            else if (LtoC)
            {
                StartCoroutine(LeftToNormanPos());
            }
            else if (RtoC)
            {
                StartCoroutine(RightToNormanPos());
            }
            else if (jump)
            {
                ecapeVillain.GetComponent<Animator>().SetTrigger("EscapeVillainJump");
                // Jump and jump-over share one audio call and differ only in the index passed, 0
                // here and 1 below.
                ecapeVillain.hero.audioManager.PlayMountainEnemyJump(0);
            }
            else if (jumoOver)
            {
                ecapeVillain.GetComponent<Animator>().SetTrigger("MCJumpOver");
                ecapeVillain.hero.audioManager.PlayMountainEnemyJump(1);
            }
         

        }
    }

    //This is a villain lane change corotuine used smooth change his direction
    IEnumerator MoveLeft()
    {
        Vector3 targetPos = new Vector3(-2.0f, ecapeVillain.transform.position.y, ecapeVillain.transform.position.z);
        // The slide starts at x 0, not the villain's current x, so it assumes the centre lane.
        // Each pass steps by deltaTime*10, e.g. 0.2 at deltaTime 0.02, giving about eleven passes
        // from 0 to -2.
        for (float i = 0f; i >= targetPos.x; i -= Time.deltaTime * 10)
        {
            ecapeVillain.transform.position = new Vector3(i, ecapeVillain.transform.position.y, ecapeVillain.transform.position.z);
            yield return new WaitForSeconds(0.01f);
        }
        // Snaps past the loop target to -2.2 so the end position does not depend on how the float
        // steps landed.
        ecapeVillain.transform.position = new Vector3(-2.2f, ecapeVillain.transform.position.y, ecapeVillain.transform.position.z);

        ecapeVillain.currentLaneVal = -1;
    }

    //This is a villain lane change corotuine used smooth change his direction
    IEnumerator MoveRight()
    {
        Vector3 targetPos = new Vector3(2.0f, ecapeVillain.transform.position.y, ecapeVillain.transform.position.z);
        for (float i = 0f; i <= targetPos.x; i += Time.deltaTime * 10)
        {
            ecapeVillain.transform.position = new Vector3(i, ecapeVillain.transform.position.y, ecapeVillain.transform.position.z);
            yield return new WaitForSeconds(0.01f);
        }
        ecapeVillain.transform.position = new Vector3(2.2f, ecapeVillain.transform.position.y, ecapeVillain.transform.position.z);
        ecapeVillain.currentLaneVal = 1;
    }


    //This is a villain lane change corotuine used smooth change his direction
    IEnumerator LeftToNormanPos()
    {
        Vector3 targetPos = new Vector3(0.0f, ecapeVillain.transform.position.y, ecapeVillain.transform.position.z);
        // Starts from the current x, so the return to centre begins wherever the left slide ended.
        for (float i = ecapeVillain.transform.position.x; i <= targetPos.x; i += Time.deltaTime * 10)
        {
            ecapeVillain.transform.position = new Vector3(i, ecapeVillain.transform.position.y, ecapeVillain.transform.position.z);
            yield return new WaitForSeconds(0.01f);
        }
        ecapeVillain.transform.position = new Vector3(0f, ecapeVillain.transform.position.y, ecapeVillain.transform.position.z);
        ecapeVillain.currentLaneVal = 0;
    }


    //This is a villain lane change corotuine used smooth change his direction
    IEnumerator RightToNormanPos()
    {
        Vector3 targetPos = new Vector3(0.0f, ecapeVillain.transform.position.y, ecapeVillain.transform.position.z);
        for (float i = ecapeVillain.transform.position.x; i >= targetPos.x; i -= Time.deltaTime * 10)
        {
            ecapeVillain.transform.position = new Vector3(i, ecapeVillain.transform.position.y, ecapeVillain.transform.position.z);
            yield return new WaitForSeconds(0.01f);
            // Logs each step's x while returning from the right lane.
            Debug.Log(i);
        }
        ecapeVillain.transform.position = new Vector3(0f, ecapeVillain.transform.position.y, ecapeVillain.transform.position.z);
        ecapeVillain.currentLaneVal = 0;
    }

 
}
