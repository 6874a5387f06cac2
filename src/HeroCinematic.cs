/*
 * Hands control back from a hero cinematic to normal play: each handler ends the cinematic,
 * restarts the run sound, switches from the cinematic camera to the main camera, and restores
 * speed 7, gravity and attack. Start registers this object's AudioSource in the AudioManager's
 * sfxRemain list and then deactivates the object.
 */
using UnityEngine;

public class HeroCinematic : MonoBehaviour
{

    public HeroScript hero;
    public GameObject audioManagerScript;
    AudioSource heroCinematicSource;

    /// <summary>
    /// Deactivating the object does not stop the rest of Start, so the AudioSource is still fetched
    /// and registered.
    /// </summary>
    void Start()
    {
        gameObject.SetActive(false);
        heroCinematicSource = GetComponent<AudioSource>();
        audioManagerScript = GameObject.Find("AudioManager");
        audioManagerScript.GetComponent<AudioManagerScript>().sfxRemain.Add(heroCinematicSource);
    }

    void RightCinematic1()
    {
        hero.EndCinematics();
        hero.audioManager.PlayRunSound(0);
        hero.cinematicCamera.SetActive(false);
        hero.myGameManager.myMainCam.gameObject.SetActive(true);
        hero.heroMoveSpeed = 7;
        hero.heroRigidbody.useGravity = true;
        hero.canAttack = true;
        hero.isCinemeaticSceneOn = false;
    }

    //for check point
    void RightCinematic2()
    {
        hero.EndCinematics();
        hero.audioManager.PlayRunSound(0);
        hero.cinematicCamera.SetActive(false);
        hero.myGameManager.myMainCam.gameObject.SetActive(true);
        hero.HeroCheckPointResetVal();
        hero.heroMoveSpeed = 7;
        hero.heroRigidbody.useGravity = true;
        hero.canAttack = true;
        hero.isCinemeaticSceneOn = false;
    }

    void LeftCinematic()
    {
        hero.EndCinematics();
        hero.audioManager.PlayRunSound(0);
        hero.cinematicCamera.SetActive(false);
        hero.myGameManager.myMainCam.gameObject.SetActive(true);
        hero.heroMoveSpeed = 7;
        hero.heroRigidbody.useGravity = true;
        hero.canAttack = true;
        hero.isCinemeaticSceneOn = false;
    }

    //for soldiers
    void LeftCinematic2()
    {
        hero.EndCinematics();
        hero.audioManager.PlayRunSound(0);
        hero.cinematicCamera.SetActive(false);
        hero.myGameManager.myMainCam.gameObject.SetActive(true);
        hero.heroMoveSpeed = 7;
        hero.heroRigidbody.useGravity = true;
        hero.canAttack = true;
        hero.isCinemeaticSceneOn = false;
    }
}
