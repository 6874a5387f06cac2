// Stand-in for the Google Play Games plug-in (GooglePlayGames): once activated it is Social.Active;
// its local user signs in successfully and the reports are kept and logged.
using System;
using System.Collections.Generic;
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
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		static PlayGamesPlatform instance;
		public static bool DebugLogEnabled { get; set; }
		public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

		public readonly List<string> reports = new List<string>();
		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get; private set; }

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

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			Debug.Log("Play Games: local user authenticated");
			if (callback != null)
			{
				callback(true);
			}
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Report("Play Games: ReportProgress " + achievementID + " " + progress, callback);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			Report("Play Games: ReportScore " + score + " " + board, callback);
		}

		public void ShowAchievementsUI()
		{
			Debug.Log("Play Games: ShowAchievementsUI");
		}

		public void ShowLeaderboardUI()
		{
			Debug.Log("Play Games: ShowLeaderboardUI");
		}

		void Report(string line, Action<bool> callback)
		{
			reports.Add(line);
			Debug.Log(line);
			if (callback != null)
			{
				callback(true);
			}
		}
	}
}
