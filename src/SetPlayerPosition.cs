/*
 * On trigger entry, stops the player and teleports it to a set point, optionally re-centring the
 * camera. Velocity is cleared first so the player does not carry its old motion.
 */
using UnityEngine;

public class SetPlayerPosition : MonoBehaviour {
	
	public Transform positionToSet;
	public PlayerScript player;
	public bool centerOnPlayer = true;

	void OnTriggerEnter2D (Collider2D collider)
	{
		if (player != null) {
			player.rigidbody2D.velocity = Vector2.zero;
			player.transform.position = positionToSet.position;
			if (centerOnPlayer) {
				CameraScript camScript = Camera.main.GetComponent<CameraScript>();
				camScript.FollowOnPlayer();
			}
		}
	}
}
