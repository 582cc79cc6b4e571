/*
 * Contracts for drag-driven movement. The strategy holds tuning values and collision state, is
 * reset and updated, and reports start, move and finish to a listener; finish also carries a 2D
 * force.
 */
using Game;
using UnityEngine;

public interface OnMoveListener
{
	void OnMoveStarted (Vector3 pos);
	void OnMoved (Vector3 pos);
	void OnMoveFinished (Vector2 addForce, Vector3 pos);
}


public interface IMoveStrategy {

	bool IsAllowedToMove { get; set; }
	int MaxClicksInFly {get ; set ;}
	float MaxForce { get; set ; }
	float WayScaleFactor { get; set; }
	float ForceMultiplier { get; set; }
	OnMoveListener OnMoveListener { get; set; }
	
	void SetState (ECollisionState state, Collision2D collision);
	void Reset ();
	void Update ();
	void StopEvents ();
}
