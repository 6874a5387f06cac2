/*
 * Records a respawn point. When the hero enters, it saves a hero position 2 units before the
 * trigger on the centre line and the camera's position, then registers itself with the game
 * manager. When a villain enters, it saves the villain's x position and, for the escape villain,
 * its life count.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour
{
    public HeroScript hero;
    public MyCam mycamera;
    public EscapeVillain myEscapeVillain;
    public ChaseVillain prisonVillain;


    public Vector3 heroCheckpointPos;
    public Vector3 camCheckpointPos;
    public float enemyPos;
    public int escapeVillainHP;

    void Start()
    {
        hero = GameObject.FindWithTag("Player").GetComponent<HeroScript>();
        mycamera = GameObject.FindWithTag("MainCamera").GetComponent<MyCam>();
        // Each villain is looked up only if an object with its tag exists, so scenes without that
        // villain leave its field as it was.
        if (GameObject.FindWithTag("EscapeVillain") != null)
        {
            myEscapeVillain = GameObject.FindWithTag(tag: "EscapeVillain").GetComponent<EscapeVillain>();
        }

        if(GameObject.FindWithTag("ChaseVillain")!=null)
        {
            prisonVillain = GameObject.FindWithTag(tag: "ChaseVillain").GetComponent<ChaseVillain>();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            heroCheckpointPos = new Vector3(0.0f, 0.0f, transform.position.z -2);
            camCheckpointPos = mycamera.transform.position;
            hero.myGameManager.myCheckPoint = GetComponent<CheckPoint>();
        }

        if(other.CompareTag("EscapeVillain"))
        {
            escapeVillainHP = myEscapeVillain.lifeCount;
            enemyPos = myEscapeVillain.transform.position.x;
        }
        if (other.CompareTag("ChaseVillain"))
        {
            enemyPos = prisonVillain.transform.position.x;
        }
    }
}
