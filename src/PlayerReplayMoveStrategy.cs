/*
 * Move strategy driven by given velocities instead of pointer input. Update is empty, so mouse
 * events are not advanced. Initialize, called from the base constructor, swaps in
 * NullPathRenderer. StartMoving sets velocity at once and reports a zero finger point.
 */
using UnityEngine;

public class PlayerReplayMoveStrategy : PlayerMoveStrategy
{
    public PlayerReplayMoveStrategy(PlayerScript player)
        : base(player)
    {
    }

    public override void Update()
    {
    }

    protected override void Initialize()
    {
        pathRender = new NullPathRenderer();
    }

    public void StartMoving(Vector2 velocity)
    {
        player.rigidbody2D.velocity = velocity;
        if (this.OnMoveListener != null)
        {
            this.OnMoveListener.OnMoveFinished(velocity, Vector3.zero);
        }
    }
}
