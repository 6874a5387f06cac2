/*
 * Loads Unity Ads when the scene starts and, if the SHOWSKIPADD preference is 1, shows the zoneId2
 * ad straight away. Both ad paths are coroutines that poll every half second, for about five
 * seconds at most, until ads are ready and initialized, then show their zone with a result
 * callback. Only a finished zoneId ad grants the reward, through subManager.PlaySceneUsingGem(0).
 * The zoneId2 callback resets SHOWSKIPADD to 0 on every outcome.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour {
	public SubChapterSelection subManager;
	public string gameId ;
	public string zoneId;
	public string zoneId2;
	public bool enableTestMode = true;
	// Use this for initialization
	void Start () {
		gameId ="YOUR_UNITY_ADS_GAME_ID";
		if (Advertisement.isSupported) {
			Advertisement.Initialize(gameId, enableTestMode);
		}
		// PlayerPrefs.GetInt returns 0 for a missing key, so no ad is shown until SHOWSKIPADD has
		// been set to 1.
		int skipAdd = PlayerPrefs.GetInt ("SHOWSKIPADD");
		if (skipAdd == 1) {
			WatchSkipableAdtoCont ();
		}
	}


	public void WatchAdStart ()
	{
		StartCoroutine (WatchAdToStartGame ());
	}
	public  IEnumerator WatchAdToStartGame()
	{
		bool adfailed = false;
		float startTime = Time.time;
		// Time.time - startTime > 5 ends the wait. With 0.5 s pauses this gives up after about
		// eleven polls, and nothing is shown.
		while (Advertisement.IsReady() == false || Advertisement.isInitialized == false)
		{
			if (Time.time - startTime > 5)
			{
				adfailed = true;
				yield break;
			}
			yield return new WaitForSeconds(0.5f);
		}
		if (adfailed==false)
		{
			ShowOptions opt = new ShowOptions();
			opt.resultCallback = HandleShowResultInGame;
			Advertisement.Show(zoneId, opt);
		}
	}
	private void HandleShowResultInGame(ShowResult result)
	{
		switch (result)
		{
		// Skipped and Failed only log, so PlaySceneUsingGem runs only when the player watches to
		// the end.
		case ShowResult.Finished://Ad Finished. Rewrd Player
			subManager.PlaySceneUsingGem (0);
			break;
		case ShowResult.Skipped:
			Debug.LogWarning("Video was skipped.");
			break;
		case ShowResult.Failed:
			Debug.LogError("Video failed to show.");
			break;
		}
	}






	public void WatchSkipableAdtoCont ()
	{
		StartCoroutine (WatchSkipableAdToContinueGame());
	}
	public  IEnumerator WatchSkipableAdToContinueGame()
	{
		bool adfailed = false;
		float startTime = Time.time;
		while (Advertisement.IsReady() == false || Advertisement.isInitialized == false)
		{
			if (Time.time - startTime > 5)
			{
				adfailed = true;
				yield break;
			}
			yield return new WaitForSeconds(0.5f);
		}
		if (adfailed==false)
		{
			ShowOptions opt = new ShowOptions();
			opt.resultCallback = HandleShowResultInGame3;
			Advertisement.Show(zoneId2, opt);
		}
	}
	private void HandleShowResultInGame3(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			// Every outcome clears the flag, so a failed or skipped ad is not forced again at the
			// next Start.
			PlayerPrefs.SetInt ("SHOWSKIPADD", 0);
			break;
		case ShowResult.Skipped:
			PlayerPrefs.SetInt ("SHOWSKIPADD", 0);
			Debug.LogWarning("Video was skipped.");
			break;
		case ShowResult.Failed:
			PlayerPrefs.SetInt ("SHOWSKIPADD", 0);
			Debug.LogError("Video failed to show.");
			break;
		}
	}



}
