/*
 * Calls UpdateProperty once TimeToSwitch seconds build up across Update calls. For example, with 1
 * s switches and 0.4 s frames, the timer reads 0, 0.4, 0.8 and 1.2, so the fourth call switches.
 */
using UnityEngine;

	public abstract class LoopedAnimation {
		protected Animator animator;
		private float passedTime;
		private string property;
		
		public LoopedAnimation(Animator animator, string property) {
			this.animator = animator;
			this.property = property;
		}
		
		public float TimeToSwitch { get ; set; }
		
		public virtual void Reset() {
			passedTime = 0;
		}
		
		public virtual void Update() {
			if (passedTime >= TimeToSwitch) {
				UpdateProperty(property);
				passedTime = 0;
			}
			passedTime += Time.deltaTime;
		}
		
		protected abstract void UpdateProperty(string property);
	}
