/*
 * Contract for stepping toward a target position by at most a given distance.
 */
using UnityEngine;

public interface ITransformation
{
	void MoveTowards (Vector3 targetPosition, float maxDistanceDelta);
}
