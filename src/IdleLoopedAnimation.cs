/*
 * Gates a list of child looped animations behind its own timer. After any change of Idle, the
 * children stop updating until TimeToSwitch has passed, and then they run on every Update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IdleLoopedAnimation : LoopedAnimation {
		private bool idle = false;
		private bool allowToUpdate = false;
		
		private IList<LoopedAnimation> animList = new List<LoopedAnimation>();
		
		public IdleLoopedAnimation() : base(null, string.Empty) {
			
		}
		
		public bool Idle {
			get{
				return idle;
			}
			set{
				if (idle != value) {
					allowToUpdate = false;
					Reset ();
					idle = value;
				}
			}
		}
		
		public void AddLoopedAnimation(LoopedAnimation anim) {
			animList.Add(anim);
		}
		
		public override void Update ()
		{
			base.Update ();
			if (allowToUpdate) {
				foreach (LoopedAnimation animation in animList) {
					animation.Update();
				}
			}
		}
		

		protected override void UpdateProperty (string property)
		{
			// The base timer calls this once TimeToSwitch elapses; it only opens the gate.
			allowToUpdate = true;
		}
}
