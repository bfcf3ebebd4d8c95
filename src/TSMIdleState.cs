using UnityEngine;

public class TSMIdleState : TSMState 
{
	[SerializeField]
	private RiverObject barrel; // To keep the barrel rotating on their side

	[SerializeField]
	private Animation animator; // An animation animator component for all animations.

	[SerializeField]
	private AnimationClip idleAnimation; // An animation clip for arms idle (when the player not moving).

	[SerializeField]
	private float blendDuration = 0.2f; // How long it takes to blend between the animations

	[SerializeField]
	private float rotationSpeed = 0.7f;

	public override void Run()
	{
		base.Run();
		
		// Start playing the animations
		SetAnimation(1, blendDuration);
	}
	
	/// <summary>
	/// A method for blending different named animations.
	/// </summary>
	/// <param name="weight">A global weight with which the animations are applied.</param>
	private void SetAnimation(float weight, float duration)
	{
		// Set the blending uses linear interpolation
		animator.Blend(idleAnimation.name, weight, duration);
		
		// Normalize the animations so that they are alway equal in weight
		animator.Normalize(idleAnimation.name);
	}


	/// <summary>
	/// This function is called every fixed framerate frame, if the MonoBehaviour is enabled.
	/// </summary>
	protected void FixedUpdate() 
	{
		if (isActive) {
			barrel.rigidBody.rotation = Quaternion.Slerp(
				barrel.rigidBody.rotation,	
				Quaternion.LookRotation(barrel.riverDirection, Vector3.up),	
				Time.deltaTime * rotationSpeed
				);
		}
	}
};
