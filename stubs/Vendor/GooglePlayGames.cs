// Stand-in for the Google Play Games plug-in (GooglePlayGames): once activated it is Social.Active;
// its local user signs in successfully and the reports are logged.
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public struct PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration();
			}
		}
	}
}

namespace GooglePlayGames
{
	/// <summary>Unity's local platform, logging as "Play Games".</summary>
	public class PlayGamesPlatform : Local
	{
		static PlayGamesPlatform instance;
		public static bool DebugLogEnabled { get; set; }
		public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

		public PlayGamesPlatform() : base("Play Games")
		{
		}

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			instance = new PlayGamesPlatform();
			Debug.Log("Play Games: initialized");
		}

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			Debug.Log("Play Games: activated as Social.Active");
			return Instance;
		}
	}
}
