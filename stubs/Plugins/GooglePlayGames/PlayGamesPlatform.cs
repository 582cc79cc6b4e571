/*
 * Stand-in for the Google Play Games plugin: PlayGamesPlatform.Instance and ShowLeaderboardUI,
 * which logs the board it would show, and the bare types that src/GooglePlayGames names.
 */
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform ();

		public void ShowLeaderboardUI (string leaderboardId)
		{
			Debug.Log ("PlayGames: show leaderboard " + leaderboardId);
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public interface OnStateLoadedListener { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation { }

	public class TurnBasedMatch { }
}
