/*
 * Plays a full-screen splash movie with hidden controls when the scene starts, then loads the
 * MainMenu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class introvideo : MonoBehaviour {	

	void Start () {

        Handheld.PlayFullScreenMovie("Splash.mp4", Color.white, FullScreenMovieControlMode.Hidden);
        MainmenuStart();
    }

	void MainmenuStart()
	{
            SceneManager.LoadScene("MainMenu");
	}

}
