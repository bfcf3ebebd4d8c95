using UnityEngine;

public class TSMCombatIdleState : TSMState 
{
	[SerializeField]
	private Rigidbody rigidBody; // RigidBody of the object that holds the bow (the player)
	
	[SerializeField]
	private Animation animator; // An animation animator component for all animations.

	[SerializeField]
	private AnimationClip idleAnimation; // Animation showing player holding the bow without drawing an arrow

	[SerializeField]
	private float blendInDuration = 0.2f; // How long it takes to blend between the animations
	
	[SerializeField]
	private float blendOutDuration = 0.2f; // How long it takes to blend between the animations

	public override void Run() 
	{
		base.Run();

		// Play the idle animation
		SetAnimation(1, blendInDuration);
	}
	
	protected override void OnDeactivate() 
	{
		base.OnDeactivate();
		
		// Stop the animations when leaving the state
		SetAnimation(0, blendOutDuration);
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
		// Update the object rotation every frame
		if (isActive && PlayerInput.GetInput(PlayerInput.ButtonType.ZOOM)) 
		{
			UpdateRotation();
		}
	}

	/// <summary>
	/// Updates the player gameobject's rotation so that it faces the same direction as the camera.
	/// </summary>
	private void UpdateRotation()
	{


		Vector3 currentForward = Math.FlattenY(rigidBody.rotation * Vector3.forward); // Current forward vector

		// Calculate the forward Vector on a horizontal plane
		Vector3 newForward = Math.FlattenY(Camera.main.transform.forward);

		// Calculate a rotation point between the original forward Vector and 
		// the new wanted forward Vector.
		Quaternion rot = Quaternion.FromToRotation(currentForward, newForward);

		// Set the rigidbody's rotation to the calculated quaternion.
		rigidBody.rotation = Quaternion.Lerp(Quaternion.identity, rot, 7 * Time.deltaTime) * rigidBody.rotation; 
	}
};
