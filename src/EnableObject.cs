/*
 * On trigger entry, optionally pauses game time, then deactivates itself so it fires once, and
 * activates its target.
 */
using UnityEngine;

public class EnableObject : MonoBehaviour {

	public GameObject objectToEnable;
	public PlayerScript player;
	public bool Freeze = true;
	
	void OnTriggerEnter2D (Collider2D collider)
	{
		if (Freeze) {
			Time.timeScale = 0;
		}
		gameObject.SetActive(false);
		objectToEnable.SetActive(true);
	}
}
