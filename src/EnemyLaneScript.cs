/*
 * Trigger on a child of an EnemyTest villain. When the player enters, it makes the villain change
 * lane, start running with its run animation and sound, or both if both flags are set.
 */
using UnityEngine;

public class EnemyLaneScript : MonoBehaviour
{
    public bool laneChange;
    public bool canStartRun;
    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            if(laneChange)
            {
                print("changing lane");
                transform.parent.GetComponent<EnemyTest>().VillainLaneChange();
            }
            if(canStartRun)
            {
                transform.parent.GetComponent<EnemyTest>().canVillainRun = true;
                transform.parent.GetComponent<Animator>().SetTrigger("ERun");
                transform.parent.GetComponent<EnemyTest>().hero.audioManager.PlayEnemyRun();
            }
        }
    }
}
