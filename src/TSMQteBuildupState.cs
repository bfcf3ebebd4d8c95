using UnityEngine;

public class TSMQteBuildupState : TSMState 
{
	[SerializeField]
	protected Animation animator; // An animation animator component for all animations.
	
	[SerializeField]
	protected AnimationClip animationClip; // Animation to play upon entering the barrel
	
	[SerializeField]
	protected float blendInDuration = 0.3f; // How long it takes to blend between the animations
	
	[SerializeField]
	protected float blendOutDuration = 0.3f; // How long it takes to blend between the animations

	protected override void OnActivate() 
	{
		base.OnActivate();

		// Rewind the animations
		animator.Rewind(animationClip.name);

		// Blend to the start of the animation
		animator.CrossFade(animationClip.name, blendInDuration);
	}

	protected override void OnDeactivate() 
	{
		base.OnDeactivate();

		// Stop the animations when leaving the state

		animator.Blend(animationClip.name, 0, blendOutDuration);
	}
};
