/*
 * A LoopedAnimation that applies its property by firing it as an Animator trigger.
 */
using UnityEngine;

public class TriggerLoopedAnimation : LoopedAnimation
{
	public TriggerLoopedAnimation (Animator animator, string property) : base (animator, property)
	{
	}

	protected override void UpdateProperty (string property)
	{
		animator.SetTrigger (property);
	}
}
