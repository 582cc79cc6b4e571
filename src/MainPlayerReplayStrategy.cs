/*
 * Player strategy whose death hooks do nothing: the parameterless Die reports false, and the timed
 * Die has an empty body.
 */
using Game;
using UnityEngine;

class MainPlayerReplayStrategy : PlayerStrategy
{
    public MainPlayerReplayStrategy(PlayerScript player)
        : base(player)
    {
    }

    public override bool Die()
    {
        return false;
    }

    public override void Die(float time)
    {
    }
}
