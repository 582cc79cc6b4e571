/*
 * Contract for player behaviour: dying now or after a time, plus two capability checks.
 */
using UnityEngine;

public interface IPlayerStrategy
{
    bool Die();    
    void Die(float time);
    bool CanTurnMovePlatform();
    bool CanBeCapturedByMagnite();
}
