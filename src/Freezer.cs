/*
 * A trigger that reveals a hidden message object, optionally pausing game time, and disables
 * itself so it fires once. ShowMessage does the same without pausing and leaves any pause to its
 * caller.
 */
using UnityEngine;

public class Freezer : MonoBehaviour {
	
	public GameObject ObjectToShow;
	public bool Freeze = true;

	// Use this for initialization
	void Start () {
		if (ObjectToShow != null) {
			ObjectToShow.SetActive(false);
		}
	}
	
	void OnTriggerEnter2D (Collider2D collider)
	{
		if (ObjectToShow != null) {
			ObjectToShow.SetActive(true);
		}
		
		if (Freeze) {
			Time.timeScale = 0;
		}
		
		gameObject.SetActive(false);
	}
	
	public void ShowMessage() {
		if (ObjectToShow != null) {
			ObjectToShow.SetActive(true);
		}
		gameObject.SetActive(false);
	}
}
