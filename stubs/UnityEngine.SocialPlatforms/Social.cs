// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms: a local player who signs in at once; score and achievement reports succeed and are recorded.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public class LocalUser : ILocalUser
	{
		public bool authenticated { get; private set; }
		public void Authenticate(Action<bool> callback) { authenticated = true; callback?.Invoke(true); }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		static readonly List<string> reports = new List<string>();
		// What the game reported, e.g. "score 120 board" or "progress id 100", for the host to print.
		internal static List<string> Reports => reports;
		public static ILocalUser localUser { get; } = new LocalUser();
		public static void ReportScore(long score, string board, Action<bool> callback) { reports.Add("score " + score + " " + board); callback?.Invoke(true); }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { reports.Add("progress " + achievementID + " " + progress); callback?.Invoke(true); }
	}
}
