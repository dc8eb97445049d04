// Stand-in for the sign-in and leaderboard service (UnityEngine.Social): signing in always
// succeeds, and reports and screens are printed.
using System;

namespace UnityEngine
{
	public static class Social
	{
		public static SocialPlatforms.LocalUser localUser = new SocialPlatforms.LocalUser();
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Console.WriteLine("leaderboard " + board + " score " + score);
			callback?.Invoke(localUser.authenticated);
		}
		public static void ReportProgress(string achievementId, double progress, Action<bool> callback)
		{
			Console.WriteLine("achievement " + achievementId + " progress " + progress);
			callback?.Invoke(localUser.authenticated);
		}
		/// <summary>
		/// Only prints a line here, while Unity's Social opens the platform's own leaderboard
		/// screen.
		/// </summary>
		public static void ShowLeaderboardUI() => Console.WriteLine("leaderboard screen");
		public static void ShowAchievementsUI() => Console.WriteLine("achievements screen");
	}
}

namespace UnityEngine.SocialPlatforms
{
	public class LocalUser
	{
		public bool authenticated;
		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			callback?.Invoke(true);
		}
	}
}
