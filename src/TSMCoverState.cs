using UnityEngine;

public class TSMCoverState : TSMState 
{
	[SerializeField]
	private RiverObject barrel; // To keep the barrel rotating on their side

	[SerializeField]
	private Animation animator; // An animation animator component for all animations.

	[SerializeField]
	private AnimationClip coverAnimation; // Animated model for taking cover

	[SerializeField]
	private float blendDuration = 0.2f; // How long it takes to blend between the animations

	[SerializeField]
	private float rotationSpeed = 0.4f; // How fast player moves in a barrel when taking cover

	[SerializeField]
	private AudioAsset duckSound; // The sound clips that are played when taking cover

	[SerializeField]
	private AudioAsset standSound; // The sound clips that are played when leaving cover

	protected override void OnActivate() 
	{
		base.OnActivate();

		// Play the sound
		AudioPlayer.Blast(duckSound, transform.position);
	}

	protected override void OnDeactivate() 
	{
		base.OnDeactivate();

		// Stop the animations when leaving the state
		SetAnimation(0);

		// Play the sound
		AudioPlayer.Blast(standSound, transform.position);
	}

	public override void Run() 
	{
		base.Run();

		// Play the cover animation
		SetAnimation(1);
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
	
	/// <summary>
	/// A method for blending different named animations.
	/// </summary>
	/// <param name="weight">A global weight with which the animations are applied.</param>
	private void SetAnimation(float weight)
	{
		// Set the blending uses linear interpolation
		animator.Blend(coverAnimation.name, weight, blendDuration);
		
		// Normalize the animations so that they are alway equal in weight
		animator.Normalize(coverAnimation.name);
	}
};
