/*
 * Moves the object along the Path points. It uses a rigidbody-driven strategy when a Rigidbody2D
 * is present and a transform-driven one otherwise. The strategy consumes points from an
 * enumerator, and Reset hands it a fresh enumerator from the first point. SetStopped halts
 * stepping in FixedUpdate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FollowPath : MonoBehaviour {

	public MovingPathDefenition Path;
	public float Speed;
	public float MaxDistanceToGloat = 0.1f;
	public bool Bidirectional = true;

	private bool stop;


	private IFollowPathStrategy followStrategy;

	// Use this for initialization
	void Start () {
		if (Path == null)
			return;
		if (this.rigidbody2D != null) {
			followStrategy = new FollowPathRidigBody(rigidbody2D, transform, GetPathEnumerator());
		} else {
			followStrategy = new FollowPathTransformation(transform, GetPathEnumerator());
		}
	}

	/// <summary>
	/// Bidirectional paths ping-pong forever, so 3 points give indices 0,1,2,1,0,1 and 1 point gives
	/// 0,0,0. One-way paths yield each point once and then end.
	/// </summary>
	public virtual IEnumerator<Transform> GetPathEnumerator() {
		if (Path.Points == null || Path.Points.Length < 1)
			yield break;

		int direction = 1;
		int idx = 0;

		while (true) {
			yield return Path.Points [idx];

			if (Bidirectional) {
				if (idx <= 0) {
					direction = Path.Points.Length > 1 ? 1 : 0;
				} else if (idx >= Path.Points.Length - 1) {
					direction = -1;
				}
			} else {
				if (idx >= Path.Points.Length - 1)
					yield break;
				
			} 
			idx += direction;
		}
	}

	public void SetStopped(bool value) {
		if (value) {
			if (followStrategy != null) {
				// Before stepping stops, the strategy gets one final Update with zero speed and
				// distance.
				followStrategy.Update(0, 0);
			}
		}
		this.stop = value;
	}
	
	void FixedUpdate () {
		if (transform == null || followStrategy == null || stop)
			return;

		followStrategy.Update(Speed, MaxDistanceToGloat);
	}

	public void Reset() {
		if (followStrategy != null) {
			followStrategy.Reset (this.GetPathEnumerator ());
		}
	}
}
