/*
 * Stand-in for the Chartboost ad SDK. There is no ad network here: showInterstitial logs the
 * request and raises didFailToLoadInterstitial for that location.
 */
using System;
using UnityEngine;

namespace ChartboostSDK
{
	public enum CBImpressionError
	{
		Internal,
		NoAdFound
	}

	public class CBLocation
	{
		public static readonly CBLocation LevelComplete = new CBLocation ("Level Complete");

		readonly string name;

		CBLocation (string name) { this.name = name; }

		public override string ToString () { return name; }
	}

	public static class Chartboost
	{
		public static event Action<CBLocation> didDismissInterstitial;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;

		public static void showInterstitial (CBLocation location)
		{
			Debug.Log ("Chartboost: interstitial at " + location + " not loaded: no ad network");
			if (didFailToLoadInterstitial != null)
				didFailToLoadInterstitial (location, CBImpressionError.NoAdFound);
		}
	}
}
