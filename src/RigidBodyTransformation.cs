/*
 * Moves a Rigidbody2D toward a target through MovePosition, so physics applies the step, advancing
 * at most maxDistanceDelta.
 */
using UnityEngine;

public class RigidBodyTransformation : ITransformation
{
	
	private Rigidbody2D rigidBody;

	public RigidBodyTransformation (Rigidbody2D rigidBody)
	{
		this.rigidBody = rigidBody;
	}

	#region ITransformation implementation
		public void MoveTowards (Vector3 targetPosition, float maxDistanceDelta)
		{
			Vector3 newPos = Vector3.MoveTowards(rigidBody.position, targetPosition, maxDistanceDelta);
			rigidBody.MovePosition(newPos);
		}
	#endregion

}
