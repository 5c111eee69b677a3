// Stands in for the Unity engine's Social API and GameCenterPlatform: a sign-in service that is never signed in; callbacks get false.
using System;
using UnityEngine.SocialPlatforms;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public static class Social
	{
		static readonly LocalUser user = new LocalUser();

		public static ILocalUser localUser { get { return user; } }

		public static void ReportScore(long score, string board, Action<bool> callback) { Engine.Post(() => { if (callback != null) callback(false); }); }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Engine.Post(() => { if (callback != null) callback(false); }); }
		/// <summary>
		/// Nothing is shown: this only logs a line, where Unity opens the platform's leaderboard
		/// view.
		/// </summary>
		public static void ShowLeaderboardUI() { Debug.Log("Social: not signed in"); }

		sealed class LocalUser : ILocalUser
		{
			public void Authenticate(Action<bool> callback) { Engine.Post(() => { if (callback != null) callback(false); }); }
			public bool authenticated { get { return false; } }
			public string userName { get { return ""; } }
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string userName { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
	}

	public interface IScore
	{
		long value { get; }
		int rank { get; }
	}

	public interface ILeaderboard
	{
		IScore localUserScore { get; }
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public class GameCenterPlatform
	{
		public static void ResetAllAchievements(Action<bool> callback) { Engine.Post(() => { if (callback != null) callback(false); }); }
	}
}
