/*
 * A move strategy whose per-frame Update does nothing, so only explicit moves shift the player.
 */
using UnityEngine;

public class PointMoveStrategy : PlayerMoveStrategy {
		public PointMoveStrategy(PlayerScript player): base(player){
			
		}

		public override void Update ()
		{}
}
