/*
 * A row of star images; SetStarsCount shows the first n and hides the rest.
 */
using UnityEngine;

public class GuiStars : MonoBehaviour {

	public GameObject[] stars;

	public void SetStarsCount (int count) {
		for (int i = 0; i < stars.Length; i++) {
			stars[i].SetActive (i < count);
		}
	}
}
