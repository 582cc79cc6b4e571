/*
 * On killing the player, also plays a clip and returns its length.
 */
using UnityEngine;

public class Picket : AbstractEnemy {

	public AudioClip killPlayer;

	protected override float OnPlayerDie(PlayerScript player)
	{
		base.OnPlayerDie(player);
		player.audio.PlayOneShot(killPlayer);
		return killPlayer.length;
	}
}
