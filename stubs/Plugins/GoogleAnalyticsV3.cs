/*
 * Stand-in for the Google Analytics V3 plugin: LogEvent logs the event it would send.
 */
using UnityEngine;

public class GoogleAnalyticsV3
{
	static readonly GoogleAnalyticsV3 instance = new GoogleAnalyticsV3 ();

	public static GoogleAnalyticsV3 getInstance ()
	{
		return instance;
	}

	public void LogEvent (string category, string action, string label, long value)
	{
		Debug.Log ("Analytics: " + category + " / " + action + " / " + label + " / " + value);
	}
}
