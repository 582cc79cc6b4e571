/*
 * Drives a Rigidbody2D along a sequence of path points by setting its velocity toward the current
 * point instead of moving it directly. The first Update moves to the first point, and each later
 * call steps to the next point once within maxDistanceToGoal. A speed of zero halts the body until
 * a nonzero speed resumes it, and Reset swaps the path and restarts this sequence.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

class FollowPathRidigBody : IFollowPathStrategy {
		private IEnumerator<Transform> currentPath;
		private Rigidbody2D rigidBody;
		private Transform transform;
		private bool wasNotStarted = true;
		private bool wasStopped;
		
		public FollowPathRidigBody(Rigidbody2D body, Transform transform, IEnumerator<Transform> path) {
			this.transform = transform;
			currentPath = path;
			rigidBody = body;
		}
		
		private void SetVelocity(float speed) {
			if (speed == 0) {
				rigidBody.velocity = Vector2.zero;
			}else{
				Vector2 force = (currentPath.Current.position - transform.position).normalized;
				force *= speed;
				rigidBody.velocity = force;
			}
			
		}
		
		public void Update (float speed, float maxDistanceToGoal) {
			if (transform == null || currentPath == null) {
				return;
			}
				
			if (speed == 0) {
				SetVelocity(0);
				wasStopped = true;
				return;
			}
			
			if (wasStopped && !wasNotStarted) {
				wasStopped = false;
				SetVelocity(speed);
			}

			if (wasNotStarted) {
				if (currentPath.MoveNext()) {
					SetVelocity(speed);
				}
				wasNotStarted = false;
			}
			float distance = (transform.position - currentPath.Current.position).sqrMagnitude;
			// Squared distances avoid a square root, so a goal radius of 0.5 is reached below
			// 0.25.
			if (distance < maxDistanceToGoal*maxDistanceToGoal) {
				if (currentPath.MoveNext()) {
					SetVelocity(speed);
				}
			}
		}

		public void Reset (IEnumerator<Transform> enumerator)
		{
			this.currentPath = enumerator;
			wasNotStarted = true;
			wasStopped = false;
		}
}
