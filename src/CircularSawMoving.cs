/*
 * Saw whose sound starts on start and restarts once the kill clip has played.
 */
using UnityEngine;

public class CircularSawMoving : CircularSaw {

	protected override void OnStart ()
	{
		base.OnStart ();
		audio.Play ();
	}

	protected override float OnPlayerDie (PlayerScript player)
	{
		float delay = base.OnPlayerDie (player);
		audio.PlayDelayed (delay);
		return delay;
	}
}
