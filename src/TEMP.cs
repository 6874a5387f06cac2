/*
 * Level-select menu: Start loads the gem, life and coin totals (defaulting to 50, 10 and 0),
 * writes them back and stages the first level's gift values. OpenPrizePanel shows a level's prizes
 * and remembers its one-based number. PlayScene loads "New_Demo " plus that number, but only while
 * "TotalLives" is above zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TEMP : MonoBehaviour {

    public PrizeManager prizeManager;
	public GameObject levelSelectionPanel;
	string sceneNme;
	public Text gemsCount;
	public Text livesCount;
	public Text totalGemsCount;
	public Text totalLivesCount;
    public Text totalCoinsCount;
    private int currentGemsCount;
	private int currentLivesCount;
    private int currentCoinsCount;
    private int currentSceneVal;

	// Use this for initialization
	void Start () {
		// The trailing space is part of the scene name, so level 1 loads "New_Demo 1".
		sceneNme = "New_Demo ";
        currentSceneVal = 1; //Scene Val
        InitalCheck();

	}

	void InitalCheck()
	{
		currentGemsCount = PlayerPrefs.GetInt ("TotalGems", 50);
		currentLivesCount = PlayerPrefs.GetInt ("TotalLives", 10);
        currentCoinsCount = PlayerPrefs.GetInt("TotalCoins", 0);

        PlayerPrefs.SetInt ("TotalGems", currentGemsCount);
		PlayerPrefs.SetInt ("TotalLives", currentLivesCount);
        PlayerPrefs.SetInt("TotalCoins", currentCoinsCount);

        PlayerPrefs.SetInt ("TempPrizeVal", prizeManager.GemsVal [currentSceneVal - 1]);
		PlayerPrefs.SetInt ("TempLivesVal", prizeManager.LivesVal [currentSceneVal - 1]);

		totalGemsCount.text = currentGemsCount.ToString ();
		totalLivesCount.text = currentLivesCount.ToString ();
        totalCoinsCount.text = currentCoinsCount.ToString();
    }

	public void OpenPrizePanel(int val)
	{
		levelSelectionPanel.SetActive (true);
		gemsCount.text = prizeManager.GemsVal [val].ToString ();
		livesCount.text = prizeManager.LivesVal [val].ToString ();
		// val is zero-based, so val 0 selects scene number 1.
		currentSceneVal = val + 1;        
    }

	public void PlayScene ()
	{
        int currentLivCount = PlayerPrefs.GetInt("TotalLives");
        // With no lives, the call does nothing and shows no message.
        if (currentLivCount > 0)
        {
            SceneManager.LoadScene(sceneNme + currentSceneVal);
        }
    }
}
