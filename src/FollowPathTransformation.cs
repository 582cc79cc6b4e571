/*
 * Moves a Transform straight toward the current path point by at most speed times frame time per
 * Update, and steps to the next point once within maxDistanceToGoal. The constructor and Reset
 * advance onto the first point.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FollowPathTransformation : IFollowPathStrategy {
		private IEnumerator<Transform> currentPoint;
		private Transform transform;
		
		public FollowPathTransformation(Transform transform, IEnumerator<Transform> path) {
			this.transform = transform;
			this.currentPoint = path;
			currentPoint.MoveNext();
		}

		public void Update (float speed, float maxDistanceToGoal)
		{
			transform.position = Vector3.MoveTowards(transform.position, currentPoint.Current.position, speed * Time.deltaTime);
			float distance = (transform.position - currentPoint.Current.position).sqrMagnitude;
			if (distance < maxDistanceToGoal * maxDistanceToGoal) {
				currentPoint.MoveNext();			
			}
		}

		public void Reset (IEnumerator<Transform> enumerator)
		{
			this.currentPoint = enumerator;
			currentPoint.MoveNext();
		}
}
