/*
 * Moves a Transform straight toward a target by at most maxDistanceDelta, writing its position
 * directly with no physics.
 */
using UnityEngine;

public class Tranformation : ITransformation
{
	private Transform transform;

	public Tranformation (Transform transform)
	{
		this.transform = transform;
	}

	#region ITransformation implementation
		public void MoveTowards (Vector3 targetPosition, float maxDistanceDelta)
		{
			transform.position = Vector3.MoveTowards(transform.position, targetPosition, maxDistanceDelta);
		}
	#endregion

}
