/*
 * One recorded move: the player's position, its starting force and the run's frame number at that
 * moment.
 */
using UnityEngine;

namespace Game {
	public class RunFrame {
		public Vector2 force;
		public Vector2 position;
		public long frame;
		
		public RunFrame(Vector2 position, Vector2 force, long frame) {
			this.position = position;
			this.force = force;
			this.frame = frame;
		}
	}
}
