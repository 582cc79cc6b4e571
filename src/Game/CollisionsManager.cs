/*
 * Tracks the latest collision and state for each collided GameObject, keyed by the other
 * collider's object. A report updates that object's entry in place. An exit is stored as NOTHING
 * rather than removed, so entries are never dropped. Counting and enumeration skip NOTHING
 * entries, leaving only the active contacts.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;


namespace Game
{
	public class CollisionState {
		public Collision2D collision;
		public ECollisionState state;

		public CollisionState (Collision2D collision, ECollisionState state)
		{
			this.collision = collision;
			this.state = state;
		}
	}

	public class CollisionsManager : IEnumerable<CollisionState>
	{
		private Dictionary<GameObject, CollisionState> collisionStates = new Dictionary<GameObject, CollisionState>();

		System.Collections.IEnumerator IEnumerable.GetEnumerator ()
		{
			return this.GetCollisions ();
		}

		public void ReportCollision(Collision2D collision, ECollisionState state) {
			if (state == ECollisionState.COLLISION_EXIT) {
				state = ECollisionState.NOTHING;
			}

			CollisionState dictState;
			// Updating the existing object keeps any CollisionState reference a caller already
			// holds up to date.
			if (collisionStates.TryGetValue(collision.collider.gameObject, out dictState)) {
				dictState.collision = collision;
				dictState.state = state;
			}
			else {
				collisionStates[collision.collider.gameObject] = new CollisionState(collision, state);
			}
		}

		public CollisionState GetCollisionState(Collision2D collision) {
			CollisionState s;
			// Returns null for an object that was never reported.
			this.collisionStates.TryGetValue (collision.collider.gameObject, out s);
			return s;
		}
		
		public int GetCollisionsCount() {
			int result = 0;
			foreach (CollisionState dictState in this.collisionStates.Values) {
				if (dictState.state == ECollisionState.NOTHING) {
					continue;
				}
				result ++;
			}
			return result;
		}

		/// <summary>
		/// Adding a new object during enumeration throws InvalidOperationException. Updating a
		/// known object does not, because only the stored object's fields change.
		/// </summary>
		public IEnumerator<CollisionState> GetCollisions() {
			foreach (CollisionState dictState in this.collisionStates.Values) {
				if (dictState.state == ECollisionState.NOTHING) {
					continue;
				}
				yield return dictState;
			}
		}

		public IEnumerator<CollisionState> GetEnumerator ()
		{
			return GetCollisions ();
		}

	}
}
