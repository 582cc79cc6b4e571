/*
 * Spins the body at rotationSpeed from Start; Reset puts back the start angle and the saw's local
 * position but leaves the spin running.
 */
using UnityEngine;
using Game;

class Rotation : MonoBehaviour, IResetable
{
	public CircularSaw AttachedSaw;
	public float rotationSpeed;

	private float startAngle;
	private Vector3 sawStartPosition;
	// Use this for initialization
	void Start () {
		startAngle = rigidbody2D.rotation;
		rigidbody2D.angularVelocity = rotationSpeed;
		sawStartPosition = AttachedSaw.transform.localPosition;
		ResetManager.GetInstance().AddRestable(this);
	}

	#region IResetable implementation
	public virtual void Reset ()
	{
		rigidbody2D.rotation = startAngle;
		AttachedSaw.transform.localPosition = sawStartPosition;
	}
	#endregion


}
