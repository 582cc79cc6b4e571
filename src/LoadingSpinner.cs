/*
 * A progress spinner shown while an ad loads.
 */
using UnityEngine;

public class LoadingSpinner : MonoBehaviour {

	public void Show () {
		gameObject.SetActive (true);
	}

	public void Hide () {
		gameObject.SetActive (false);
	}
}
