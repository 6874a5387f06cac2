using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class MYGPS : MonoBehaviour
{
	static System.Action<bool> signInCallback = null;

	void Awake()
	{
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
			.Build();

		// InitializeInstance must run before Activate so the platform is set up with this
		// configuration.
		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.DebugLogEnabled = true;
		// Activate the Play Games platform. This will make it the default
		// implementation of Social.Active
		PlayGamesPlatform.Activate();

		// The sign-in result is ignored; a failed sign-in leaves the game running without Play
		// Games features.
		Social.localUser.Authenticate((bool success) => {
		});
	}
}
