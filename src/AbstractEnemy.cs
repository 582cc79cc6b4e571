/*
 * Base of the enemies that kill the player on trigger entry. While AllowKillPlayer is set, a
 * player that enters dies after the time that OnPlayerDie returns; subclasses start in OnStart.
 */
using UnityEngine;

public abstract class AbstractEnemy : MonoBehaviour {

	public bool AllowKillPlayer = true;

	void Start () {
		OnStart ();
	}

	protected virtual void OnStart () {
	}

	protected virtual void OnTriggerEnter2D (Collider2D otherCollider) {
		if (!AllowKillPlayer)
			return;
		PlayerScript player = otherCollider.gameObject.GetComponent<PlayerScript> ();
		if (player != null) {
			player.Die (OnPlayerDie (player));
		}
	}

	/// <summary>
	/// Returns the seconds the player waits before dying.
	/// </summary>
	protected virtual float OnPlayerDie (PlayerScript player) {
		return 0;
	}
}
