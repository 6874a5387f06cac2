/*
 * Drives chapter level selection in the main menu. Start loads the saved gems, lives, coins and
 * power-up timers, writes them back with their defaults and shows the totals. OpenPrizePanel picks
 * a level and stages its gift values in "TempPrizeVal" and "TempLivesVal". PlayScene or
 * PlaySceneUsingGem then loads a scene named from the saved chapter name plus the one-based level
 * number. selectedSceneVal is shared between these calls, so a level must be opened before it is
 * played.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Analytics;
public class SubChapterSelection : MonoBehaviour
{
    public PrizeManager prizeManager;
    public MainMenuUIManager uiManager;
    public LifeManagerScript lifeManager;

    string sceneNme;
    private int currentGemsCount;
    private int currentLivesCount;
    private int currentCoinsCount;

    private float powerupMagnetVal;
    private float powerupShieldVal;
    private int currentSceneVal;
    private int selectedSceneVal;

    void Start()
    {
        // This stays -1 until OpenPrizePanel runs. Until then, a load would ask for a scene name
        // ending in "-1".
        selectedSceneVal = -1;
        currentSceneVal = 1; //Scene Val
        InitalCheck();



    }

    void InitalCheck()
    {
        // This is a one-time top-up. When "BfrGems" is 1, 50 gems are added and the flag moves to
        // 2, so the branch does not run again. New installs without the key start at 50.
        if (PlayerPrefs.GetInt("BfrGems") == 1) //make sure gems value increases by 50 for existing users
        {
            currentGemsCount = PlayerPrefs.GetInt("TotalGems") + 50;
            PlayerPrefs.SetInt("BfrGems", 2);
        }
        else
        {
            currentGemsCount = PlayerPrefs.GetInt("TotalGems", 50);
        }
        currentLivesCount = PlayerPrefs.GetInt("TotalLives", 10);
        currentCoinsCount = PlayerPrefs.GetInt("TotalCoins", 0);

        //Powerups
        powerupMagnetVal = PlayerPrefs.GetFloat("MagnetTimer", 5f);
        powerupShieldVal = PlayerPrefs.GetFloat("ShieldTimer", 5f);

        // Writing the values back stores the defaults (50 gems, 10 lives, 0 coins, 5 s timers), so
        // later plain GetInt and GetFloat reads find them.
        PlayerPrefs.SetInt("TotalGems", currentGemsCount);
        PlayerPrefs.SetInt("TotalLives", currentLivesCount);
        PlayerPrefs.SetInt("TotalCoins", currentCoinsCount);
        PlayerPrefs.SetFloat("MagnetTimer", powerupMagnetVal);
        PlayerPrefs.SetFloat("ShieldTimer", powerupShieldVal);
        // The first level's gift values (index 0) are staged before any level is picked.
        PlayerPrefs.SetInt("TempPrizeVal", prizeManager.GemsVal[currentSceneVal - 1]);
        PlayerPrefs.SetInt("TempLivesVal", prizeManager.LivesVal[currentSceneVal - 1]);

        uiManager.totalGemsCount.text = currentGemsCount.ToString();
        uiManager.totalCoinsCount.text = currentCoinsCount.ToString();
    }

    public void OpenPrizePanel(int val)
    {
        PlayerPrefs.SetInt("BackButton", 7);
        // The horizontal scroll positions of both maps are saved, so they can be read back from
        // PlayerPrefs when the menu is shown again.
        PlayerPrefs.SetFloat("prisonMapLeft", uiManager.PrisonContent.anchoredPosition.x);
        PlayerPrefs.SetFloat("mountainMapLeft", uiManager.MountainContent.anchoredPosition.x);

        uiManager.audioManager.PlayButtonSound();
        uiManager.levelSelectionPanel.SetActive(true);
        PlayerPrefs.SetInt("BackButton", 7);
        int SubChapterVal = PlayerPrefs.GetInt("Subchapters");
        uiManager.gemsCount.text = prizeManager.GemsVal[val].ToString();
        uiManager.livesCount.text = prizeManager.LivesVal[val].ToString();

        // A level at or beyond the saved "Subchapters" count shows its rewards at full colour and
        // stages them. Lower levels are faded to alpha 0.1 and stage zero gifts.
        if (val >= SubChapterVal)
        {
            uiManager.rewardsImage.GetComponent<Image>().color = Color.white;
            uiManager.gemsCount.color = Color.white;
            uiManager.livesCount.color = Color.white;
            SaveGiftValues(prizeManager.LivesVal[val], prizeManager.GemsVal[val]);
        }
        else
        {
            Color bgCol = uiManager.rewardsImage.GetComponent<Image>().color;
            bgCol.a = 0.1f;
            uiManager.rewardsImage.GetComponent<Image>().color = bgCol;
            uiManager.gemsCount.color = bgCol;
            uiManager.livesCount.color = bgCol;
            SaveGiftValues(0, 0);
        }

        // val is zero-based, while scene numbers are one-based. For example, val 2 with chapter
        // name "Prison" loads "Prison3".
        selectedSceneVal = val + 1;
    }

    void SaveGiftValues(int lifesVal, int gemVal)
    {
        PlayerPrefs.SetInt("TempPrizeVal", gemVal);
        PlayerPrefs.SetInt("TempLivesVal", lifesVal);
    }

    public void PlayScene()
    {
        // With no lives, the selection panel is swapped for the no-lives panel and nothing loads.
        if (lifeManager.getAmountOfLives() > 0)
        {
            uiManager.DeActivateAllPanelsForLoading();
            StartCoroutine(PlayChapterSlected());
        }
        else
        {
            uiManager.levelSelectionPanel.SetActive(false);
            uiManager.panelNoLives.SetActive(true);
            PlayerPrefs.SetInt("BackButton", 20); //panelnolives - not "exitscreen"
        }

    }

    public void PlaySceneUsingGem(int gemcount)
    {
        int currentTotalGems = PlayerPrefs.GetInt("TotalGems", 0);
        // Gems are deducted only when the balance covers the cost. With too few gems, nothing
        // happens at all.
        if (currentTotalGems >= gemcount)
        {
            currentTotalGems = currentTotalGems - gemcount;
            PlayerPrefs.SetInt("TotalGems", currentTotalGems);
            uiManager.DeActivateAllPanelsForLoading();
            StartCoroutine(PlayChapterSlected());
        }
    }

    public void OnClickClosePanelNoLifes()
    {
        uiManager.audioManager.PlayButtonSound();
        uiManager.panelNoLives.SetActive(false);
        PlayerPrefs.SetInt("BackButton", 3);
    }

    public void OnClickCloseLevelSelection()
    {
        uiManager.audioManager.PlayButtonSound();
        uiManager.levelSelectionPanel.SetActive(false);
        PlayerPrefs.SetInt("BackButton", 3);
    }

    IEnumerator PlayChapterSlected()
    {
        // The time scale is reset to 1 in case a paused state left it at 0 before the load.
        Time.timeScale = 1;
        string currentChapterName = PlayerPrefs.GetString("chapterName");
        // This logs a "levelStart" event with the chosen level number and the current lives, gems
        // and coins.
        Analytics.CustomEvent("levelStart", new Dictionary<string, object>
       {
           { "levelnumber", selectedSceneVal },
           { "life", lifeManager.getAmountOfLives() },
           { "gems", PlayerPrefs.GetInt("TotalGems") },
           { "gold", PlayerPrefs.GetInt("TotalCoins") },
       });
        AsyncOperation async = SceneManager.LoadSceneAsync(currentChapterName + selectedSceneVal);
        yield return async;
        uiManager.loadingScreen.SetActive(false);
        SceneManager.LoadScene(currentChapterName + selectedSceneVal);
        yield return null;
    }
}
