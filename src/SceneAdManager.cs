/*
 * Shows Unity Ads rewarded videos for two game-over choices. WatchAdtoRestart retries the level
 * and WatchAdtoContinue continues from a checkpoint. Each path checks every 0.5 s for up to about
 * 5 s until the ad system is initialized and ready, then shows the video on zoneId. A result
 * callback then acts only when the video finished. The continue path also blocks its UI while it
 * waits and unblocks it on timeout or on any result.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class SceneAdManager : MonoBehaviour
{
    public LevelUIManager myUIManager;
    public GameManager myGameManager;
    public string gameId;
    public string zoneId;
    public bool enableTestMode = true;

    void Start()
    {
        gameId = "YOUR_UNITY_ADS_GAME_ID";
        if (Advertisement.isSupported)
        {
            // Initialization happens only on supported platforms. Elsewhere isInitialized stays
            // false, so both wait loops time out.
            Advertisement.Initialize(gameId, enableTestMode);          
        }
    }

    public void WatchAdtoRestart()
    {
        StartCoroutine(WatchAdToRestartGame());
    }

    public IEnumerator WatchAdToRestartGame()
    {
        bool adfailed = false;
        float startTime = Time.time;
        // The loop continues while either condition fails. Once more than 5 s have passed since
        // startTime, the coroutine stops without showing anything.
        while (!Advertisement.IsReady() || !Advertisement.isInitialized)
        {
            if (Time.time - startTime > 5)
            {
                adfailed = true;
                yield break;
            }
            yield return new WaitForSeconds(0.5f);
        }
        if (!adfailed)
        {            
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResultInGame;
            Advertisement.Show(zoneId, options);            
        }
    }

    void HandleShowResultInGame(ShowResult result)
    {       
        switch (result)
        {
            case ShowResult.Finished:
                // Only a finished video triggers the retry, with 0 passed as the gem cost. A
                // skipped or failed video is only logged.
                myUIManager.OnClickRetryUsingGems(0);
                break;
            case ShowResult.Skipped:
                Debug.LogWarning("Video was skipped.");
                break;
            case ShowResult.Failed:
                Debug.LogError("Video failed to show.");
                break;
        }
    }

    
    public void WatchAdtoContinue()
    {
        // The button is disabled and the restrict panel shown at once, but the wait for the ad
        // starts 1 s later.
        Invoke("DelayWatchAdToCont", 1f);
        myUIManager.watchVideoButton.interactable = false;
        myUIManager.adRestrictPanel.SetActive(true);
    }

    void DelayWatchAdToCont()
    {
        StartCoroutine(WatchAdToContinueGame());
    }

    public IEnumerator WatchAdToContinueGame()
    {
        bool adfailed = false;
        float startTime = Time.time;
        while (!Advertisement.IsReady() || !Advertisement.isInitialized)
        {
            if (Time.time - startTime > 5)
            {
                adfailed = true;
                // On timeout the panel and button are restored so the player can try again.
                myUIManager.adRestrictPanel.SetActive(false);
                myUIManager.watchVideoButton.interactable = true;
                yield break;
            }
            yield return new WaitForSeconds(0.5f);
        }
        if (!adfailed)
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResultInGame2;
            Advertisement.Show(zoneId, options);
        }
    }

    void HandleShowResultInGame2(ShowResult result)
    {        
        switch (result)
        {
            case ShowResult.Finished:
                // The panel is hidden for every result. Only Finished continues from the
                // checkpoint, with 0 passed to it.
                myGameManager.OnClickContinueCheckPoint(0);
                myUIManager.adRestrictPanel.SetActive(false);
                break;
            case ShowResult.Skipped:
                Debug.LogWarning("Video was skipped.");
                myUIManager.adRestrictPanel.SetActive(false);
                break;
            case ShowResult.Failed:
                Debug.LogError("Video failed to show.");
                myUIManager.adRestrictPanel.SetActive(false);
                break;
        }
    }
}
