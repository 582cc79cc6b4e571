/*
 * Stores progress in PlayerPrefs: level and theme unlock flags, best times, rate-prompt flags and
 * the last level unlocked. Level times also go to leaderboards in milliseconds; failed reports are
 * kept in one string of id-score pairs and retried when a report succeeds or PostNotPostedScores
 * runs. The first PostNotPostedScores call rebuilds that string from all saved times and sets a
 * marker so the rebuild happens once.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.SocialPlatforms;

class Saves
{
	/// <summary>
	/// Prefixes get the level or theme name appended, giving one key per item.
	/// </summary>
	const string LEVEL_PREFIX_ENABLED = "LevelSelectorEnabled_"; 
	const string LEVEL_PREFIX_TIME = "LevelTime_"; 
	const string THEME_PREFIX_ENABLED = "ThemeEnabled_"; 
	const string NOT_POSTED_SCORES = "NotPostedScores"; 
	const string SCORES_REMOVED = "ScoresRemoved"; 
	const string APP_RATED = "AppRated"; 
	const string DONT_ASK_RATE = "DontAskRate"; 
	const string LEVEL_LAST_LEVEL = "LastLevel"; 
	
	/// <summary>
	/// Pairs are written key, value separator, value, item separator; a with 1500 and b with 2000
	/// gives a^::^1500^|_|^b^::^2000^|_|^.
	/// </summary>
	const string ITEM_SEPARATOR = "^|_|^";
	const string ITEM_VALUE_SEPARATOR = "^::^";

	public static string LastLevel { 
		get { return PlayerPrefs.GetString(LEVEL_LAST_LEVEL, string.Empty);} 
		set { PlayerPrefs.SetString(LEVEL_LAST_LEVEL, value);}
	}

	public static bool IsLevelAvailable (string level) {
		return PlayerPrefs.GetInt (LEVEL_PREFIX_ENABLED + level, 0) != 0;
	}

	public static bool IsThemeAvailable (string theme) {
		return PlayerPrefs.GetInt (THEME_PREFIX_ENABLED + theme, 0) != 0;
	}

	public static void SetThemeAvailable (string theme, bool value) {
		PlayerPrefs.SetInt(THEME_PREFIX_ENABLED + theme, value ? 1 : 0);
	}
	
	public static void SetLevelAvailable (string level, bool value) {
		// Any call, even with false, records the level as LastLevel.
		LastLevel = level;
		PlayerPrefs.SetInt (LEVEL_PREFIX_ENABLED + level, value ? 1 : 0);
	}

	private static Dictionary<String, Int64> ParseNotPostedValue(string value) {
		string[] separator = {ITEM_SEPARATOR};
		string[] valueSeparator = {ITEM_VALUE_SEPARATOR};
		string[] split = value.Split(separator, StringSplitOptions.None);
		var dict = new Dictionary<string, Int64>();
		foreach (string token in split) {
			// Skips the empty token after the trailing separator; any other token needs a value
			// separator and a number, or parsing throws.
			if (token.Length > 0) {
				string[] keyVal = token.Split(valueSeparator, StringSplitOptions.None);
				dict[keyVal[0]] = Int64.Parse(keyVal[1]);
			}
		}
		return dict;
	}
	
	private static string MakeNotPostedValue(Dictionary<string, Int64> dict) {
		string str = "";
		foreach (KeyValuePair<string, Int64> kp in dict) {
			str += kp.Key + ITEM_VALUE_SEPARATOR + kp.Value + ITEM_SEPARATOR;
		}
		return str;
	}

	private static void ReportScores(Int64 scores, string leaderboardId) {
		// The callback rereads the stored string so it keeps entries saved by earlier callbacks;
		// success drops this id and retries the rest, failure stores or overwrites this id's
		// score.
		Social.ReportScore(scores, leaderboardId, (bool success) => {
			var notPostedValue = ParseNotPostedValue(PlayerPrefs.GetString(NOT_POSTED_SCORES));
			if (success) {
				if (notPostedValue.Remove(leaderboardId)) {
					PlayerPrefs.SetString(NOT_POSTED_SCORES, MakeNotPostedValue(notPostedValue));
				}
				PostNotPostedScores();
			} else {
				notPostedValue[leaderboardId] = scores;
				PlayerPrefs.SetString(NOT_POSTED_SCORES, MakeNotPostedValue(notPostedValue));
			}
		});
	}

	public static void SetRated(bool value) {
		PlayerPrefs.SetInt(APP_RATED, value ? 1 : 0);
	}

	public static bool ShouldAskForRate() {
		// GetInt returns 0 for a missing key, so asking stays allowed until either flag is set to
		// 1.
		return PlayerPrefs.GetInt(DONT_ASK_RATE) != 1 	&& PlayerPrefs.GetInt(APP_RATED) != 1;
	}

	public static void SetDontAskRate(bool value) {
		PlayerPrefs.SetInt(DONT_ASK_RATE, value ? 1 : 0);
	}
	
	public static void PostNotPostedScores() {
		if (!PlayerPrefs.HasKey(SCORES_REMOVED)) {
			Dictionary<string, Int64> leaderboards = new Dictionary<string, Int64>();
			foreach (Game.Xml.LevelTheme theme in Game.LevelGameManager.GetInstance().LevelThemes) {
				foreach (Game.Xml.Level level in theme.Levels) {
					float time = GetLevelTime(level.scene);
					// GetLevelTime returns -1 for a level never timed, so only played levels are
					// queued.
					if (time > -1) {
						leaderboards.Add(level.leaderboardId, LevelTimeToLong(time));
					}
				}
			}
			if (leaderboards.Count > 0) {
				string notPostedValue = MakeNotPostedValue(leaderboards);
				PlayerPrefs.SetString(NOT_POSTED_SCORES, notPostedValue);
			} else {
				PlayerPrefs.DeleteKey(NOT_POSTED_SCORES);
			}
			// Set after the rebuild so later calls only retry what is stored.
			PlayerPrefs.SetInt(SCORES_REMOVED, 1);
		}
		var dict = ParseNotPostedValue(PlayerPrefs.GetString(NOT_POSTED_SCORES));
		foreach (KeyValuePair<string, Int64> kp in dict) {
			ReportScores(kp.Value, kp.Key);
		}
	}
	
	private static Int64 LevelTimeToLong(float time) {
		// Seconds to whole milliseconds, truncated: 12.3456 becomes 12345.
		return (Int64)(time * 1000);
	}
	
	public static void SetLevelTime (string level, string leaderboardId, float time) {
		Int64 timeInt = LevelTimeToLong(time);
		ReportScores(timeInt, leaderboardId);
		PlayerPrefs.SetFloat(LEVEL_PREFIX_TIME + level, time);
	}

	public static float GetLevelTime (string level) {
		return PlayerPrefs.GetFloat (LEVEL_PREFIX_TIME + level, -1);
	}

}
