/*
 * Stand-in for Unity's Social API with its local platform, as on a desktop: Authenticate succeeds
 * and marks the local user authenticated; ReportScore keeps the score per
 * leaderboard and reports success. Social.Active can be swapped for another platform.
 */
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate (Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore (long score, string board, Action<bool> callback);
	}

	public class Local : ISocialPlatform, ILocalUser
	{
		public readonly Dictionary<string, long> Scores = new Dictionary<string, long> ();
		bool signedIn;

		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get { return signedIn; } }

		public void Authenticate (Action<bool> callback)
		{
			signedIn = true;
			Debug.Log ("Social: local user signed in");
			callback (true);
		}

		public void ReportScore (long score, string board, Action<bool> callback)
		{
			Scores [board] = score;
			Debug.Log ("Social: score " + score + " reported to " + board);
			callback (true);
		}
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static ISocialPlatform Active = new Local ();

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportScore (long score, string board, Action<bool> callback)
		{
			Active.ReportScore (score, board, callback);
		}
	}
}
