// Stand-in for the Unity engine: Social and its platform interfaces. The default platform
// logs the reports, as Unity's local platform does.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
	}

	public interface ISocialPlatform
	{
		/// <summary>
		/// This has far fewer members than Unity's ISocialPlatform, which also loads users, scores
		/// and achievements and creates leaderboards.
		/// </summary>
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}

	/// <summary>Unity's local platform: the sign-in, reports and shows are logged under the platform's name.</summary>
	public class Local : ISocialPlatform, ILocalUser
	{
		readonly string platformName;
		public Local() : this("Social") { }
		protected Local(string platformName) { this.platformName = platformName; }
		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get; private set; }
		public void Authenticate(Action<bool> callback) { authenticated = true; Debug.Log(platformName + ": local user authenticated"); if (callback != null) callback(true); }
		public void ReportProgress(string achievementID, double progress, Action<bool> callback) { Report(platformName + ": ReportProgress " + achievementID + " " + progress, callback); }
		public void ReportScore(long score, string board, Action<bool> callback) { Report(platformName + ": ReportScore " + score + " " + board, callback); }
		public void ShowAchievementsUI() { Debug.Log(platformName + ": ShowAchievementsUI"); }
		public void ShowLeaderboardUI() { Debug.Log(platformName + ": ShowLeaderboardUI"); }
		void Report(string line, Action<bool> callback) { Debug.Log(line); if (callback != null) callback(true); }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		static ISocialPlatform active;
		/// <summary>
		/// The first read makes a Local on any platform; Unity's default is the platform's own,
		/// such as Game Center on iOS.
		/// </summary>
		public static ISocialPlatform Active { get { return active ?? (active = new Local()); } set { active = value; } }
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
	}
}
