/*
 * Lazily created singleton around the Chartboost SDK that shows interstitial ads, with an optional
 * loading spinner. A caller can pass an action, which is pushed on a stack. When the SDK reports
 * that the interstitial was dismissed or failed to load, the spinner is hidden and every queued
 * action runs, newest first. The spinner is built on demand from a prefab under the first object
 * tagged MainCanvas; with no such object, no spinner shows and the actions still run.
 */
using System;
using System.Collections.Generic;
using ChartboostSDK;
using UnityEngine;

namespace Game
{
	public class ChartboostAd
	{
		private static System.Object mutex = new System.Object ();

		private LoadingSpinner LoadingSpinner 
		{
			get {
				// Rebuilt whenever the cached spinner or its object is gone. With no
				// MainCanvas-tagged object, nothing is built.
				if (loadingSpinner == null ||
				    loadingSpinner.gameObject == null) {
					/// Search main canvas
					GameObject[] objs = GameObject.FindGameObjectsWithTag("MainCanvas");
					if (objs != null && objs.Length > 0) {
						/// Load prefab
						GameObject obj = Resources.Load<GameObject>("Prefabs/LoadingSpinner");
						/// Instaniate
						GameObject go = Component.Instantiate(obj) as GameObject;
						/// Reparent
						go.transform.SetParent(objs[0].transform);
						/// Find Inner component
						loadingSpinner = go.GetComponent<LoadingSpinner>();
					}
				}
				return loadingSpinner;
			}
		}

		private LoadingSpinner loadingSpinner;

		private static ChartboostAd instance;
		Stack<Action> actions = new Stack<Action>();

		public static ChartboostAd Instance
		{
			get 
			{
				if (instance == null) 
				{
					// The second check inside the lock makes simultaneous first calls create a
					// single instance, so the SDK handlers are subscribed once.
					lock (mutex) 
					{
						if (instance == null)
							instance = new ChartboostAd();
					}
				}
				return instance;
			}
		}

		public ChartboostAd () 
		{
			// Each constructed instance adds its own handlers to the static SDK events.
			Chartboost.didFailToLoadInterstitial += Chartboost_didFailToLoadInterstitial;
			Chartboost.didDismissInterstitial += Chartboost_didDismissInterstitial;
		}

		void Chartboost_didDismissInterstitial (CBLocation obj)
		{
			fireInterestialClosed();
		}

		void Chartboost_didFailToLoadInterstitial (CBLocation location, CBImpressionError error)
		{
			fireInterestialClosed();
		}

		private void fireInterestialClosed() {
			
			if (LoadingSpinner != null) {
				LoadingSpinner.Hide ();
			}
			/// Fire event
			while (actions.Count > 0) {
				Action action = actions.Pop();
				action();
			}
		}

		public void ShowInterestial (bool showProgress, CBLocation location) {
			ShowInterestial (showProgress, location, null);
		}

		public void ShowInterestial (bool showProgress, CBLocation location, Action onInterstialClosed) {
			if (showProgress && LoadingSpinner != null) {
				LoadingSpinner.Show();
			}

			if (onInterstialClosed != null) {
				actions.Push(onInterstialClosed);
			}

			Chartboost.showInterstitial (location);
		}
	}
}
