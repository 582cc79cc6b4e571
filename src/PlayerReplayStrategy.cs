/*
 * Player strategy that disables the player's AudioListener when created and returns its
 * constructor flag from CanTurnMovePlatform. Die calls Stick(true), sets gravity scale 1, stops
 * jumping and the move strategy's events, and returns true. The timed Die ignores its time and
 * calls player.Die.
 */
using Game;
using UnityEngine;

public class PlayerReplayStrategy : PlayerStrategy
{
    private bool canTurnMovePlatform;

    public PlayerReplayStrategy(PlayerScript player, bool canTurnMovePlatform)
        : base(player)
    {
        player.GetComponent<AudioListener>().enabled = false;

        this.canTurnMovePlatform = canTurnMovePlatform;
    }

    public override bool CanTurnMovePlatform()
    {
        return canTurnMovePlatform;
    }

    public override bool Die()
    {
        player.Stick(true);
        player.rigidbody2D.gravityScale = 1;
        player.StopJumping();
        player.MoveStrategy.StopEvents();

        return true;
    }

    public override void Die(float time)
    {
        player.Die();
    }
}
