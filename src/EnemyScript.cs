/*
 * Kills any player whose collider touches this object in a physics collision.
 */
using UnityEngine;

public class EnemyScript : MonoBehaviour
{
	private void OnCollisionEnter2D(Collision2D collision) {
		PlayerScript player = collision.gameObject.GetComponent<PlayerScript> ();
		if (player != null) {
			player.Die();
		}
	}
}
