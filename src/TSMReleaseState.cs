using UnityEngine;

public class TSMReleaseState : TSMState 
{
	[SerializeField]
	private Animation animator; // An animation animator component for all animations.

	[SerializeField]
	private AnimationClip shootAnimation; // Animation for releasing the arrow from the bow

	[SerializeField]
	private float blendDuration = 0.2f; // How long it takes to blend between the animations

	protected override void OnActivate() 
	{
		base.OnActivate();

		// Rewind the animations
		animator.Rewind(shootAnimation.name);
	}

	public override void Run() 
	{
		base.Run();

		// Start playing the animations
		SetAnimation(1);
	}

	protected override void OnDeactivate() 
	{
		base.OnDeactivate();

		// Stop the animations when leaving the state
		SetAnimation(0);
	}

	/// <summary>
	/// A method for blending different named animations.
	/// </summary>
	/// <param name="weight">A global weight with which the animations are applied.</param>
	private void SetAnimation(float weight)
	{
		// Set the blending uses linear interpolation
		animator.Blend(shootAnimation.name, weight, blendDuration);

		// Normalize the animations so that they are alway equal in weight
		animator.Normalize(shootAnimation.name);
	}
};
