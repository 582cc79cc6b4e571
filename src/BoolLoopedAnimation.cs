/*
 * A looped animation that flips an Animator bool parameter at each switch, so the parameter
 * alternates between true and false.
 */
using UnityEngine;

public class BoolLoopedAnimation : LoopedAnimation {
		public BoolLoopedAnimation(Animator animator, string property) : base(animator, property) {
			
		}
		
		protected override void UpdateProperty (string property)
		{
			animator.SetBool(property, !animator.GetBool(property));
		}
}
