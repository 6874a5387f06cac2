/*
 * Derives chapter numbers from the active scene's name on Awake and passes subChapter to the game
 * manager. It also stops the chasing villain when it reaches the level end.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndScene : MonoBehaviour
{
	public int mainChapter;
	public int subChapter;
	public string mySceneName;
	public GameManager myGameManager;
	GameObject obj;

	void Awake()
	{       
		myGameManager = GameObject.FindGameObjectWithTag("GM").GetComponent<GameManager>();
		mySceneName = SceneManager.GetActiveScene().name;

		// The name must be one letter followed by digits, or Convert.ToInt32 throws. Example:
		// 'M50' gives subChapter 49 and mainChapter 2, and 'J7' gives 6 and 0; other letters leave
		// mainChapter unchanged.
		char chapterLetter = mySceneName[0];
		int levelNumber = System.Convert.ToInt32(mySceneName.Substring(1));
		subChapter = levelNumber - 1;

		if (chapterLetter == 'J')
		{
			if (levelNumber != 25)
			{
				mainChapter = 0;
			}
			else
			{
				mainChapter = 1;
			}
		}
		else if (chapterLetter == 'M')
		{
			if (levelNumber != 50)
			{
				mainChapter = 1;
			}
			else
			{
				mainChapter = 2;
			}
		}
		myGameManager.currentSubChapterVal = subChapter;
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("ChaseVillain"))
		{
			other.GetComponent<Animator>().SetTrigger("ChaseIdle");
			other.GetComponent<ChaseVillain>().enabled = false;
			Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER", 100.0f, (bool success) => {});
		}
	}
}
