using UnityEngine;

public class TSMRowState : TSMState 
{
	[SerializeField]
	private Animation animator; // An animation animator component for all animations.

	[SerializeField]
	private AnimationClip rowingAnimation; // An animation clip for rowing the boat

	[SerializeField]
	private Rigidbody rb; // To push the boat in player direction

	[SerializeField]
	private RiverObject floatingInfo; // Is the player on water or not

	[SerializeField]
	private float blendDuration = 0.2f; // How long it takes to blend between the animations

	[SerializeField]
	private Vector3 rowPositionOffset = new Vector3(0, 0.1f, .3f); // Point on where to apply the physics force on the boat

	[SerializeField]
	private float forwardRowStrength = 2.0f; // Row forwards force

	[SerializeField]
	private float backwardRowStrength = 8.0f; // Row backwards / breaks force

	[SerializeField]
	private float maxRowBackSpeed; // Maximum speed to row backwards

	[SerializeField]
	private float sidewaysRowStrength = 10.0f; // Rotational direction force

	[SerializeField]
	private float rotationSpeed = 5.0f;

	private Transform referenceTransform;
	private Transform trans;

	protected void Awake() 
	{
		referenceTransform = Camera.main.transform;
		trans = transform;
	}

	protected override void OnActivate() 
	{
		base.OnActivate();
		
		// Rewind the animations
		animator.Rewind(rowingAnimation.name);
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
		animator.Blend(rowingAnimation.name, weight, blendDuration);

		// Normalize the animations so that they are alway equal in weight
		animator.Normalize(rowingAnimation.name);
	}

	/// <summary>
	/// This function is called every fixed framerate frame, if the MonoBehaviour is enabled.
	/// </summary>
	protected void FixedUpdate() 
	{
		// Update the object rotation every frame
		if (isActive) 
		{
			// Get the player input
			Vector2 triggerInput = PlayerInput.GetDirectionalInput(false);

			// Update physics accordingly
			UpdatePhysics (triggerInput);
		}
	}
	
	/// <summary>
	/// Updates the physics.
	/// </summary>
	/// <param name="input">Input.</param>
	private void UpdatePhysics(Vector2 input) 
	{
		// If the boat is on water
		if(floatingInfo.depth > 0)
		{
			// Calculate forward strength
			float forward = input.y * (input.y > 0 ? forwardRowStrength : backwardRowStrength);
			
			// Calculate sideways strength
			float sideways =  input.x * sidewaysRowStrength;
			
			// Calculate total directional force
			Vector3 rowDirection = Math.FlattenY(referenceTransform.right * sideways + referenceTransform.forward * forward);

			// Calculate the position on where the force should be applied
			Vector3 rowPosition = trans.TransformPoint(rowPositionOffset);

			// Apply force to the rigidbody
			rb.AddForceAtPosition(rowDirection, rowPosition, ForceMode.Acceleration);
			rb.velocity = ClampVelocity(rb.velocity);
		}


		if (input.IsNormalizable()) {
			// Calculate input direction
			var direction = referenceTransform.TransformDirection(new Vector3(input.x, 0, input.y));
			
			direction = Vector3.Slerp(
				trans.forward,
				direction,
				Time.deltaTime * rotationSpeed);
			
			float signedAngle = Math.SignedAngle(Math.FlattenY(trans.forward), Math.FlattenY(direction), Vector3.up) * input.magnitude;
			rb.rotation = rb.rotation * Quaternion.Euler(0, signedAngle, 0);
		}
	}

	/// <summary>
	/// Makes sure that the boat doesn't go crazy backwards if the player
	/// spams that direction.
	/// </summary>
	/// <returns>The velocity.</returns>
	/// <param name="v">V.</param>
	private Vector3 ClampVelocity(Vector3 v) 
	{
		Vector3 dir = floatingInfo.riverDirection;
		if (Vector3.Dot(dir, v) < 0) {
			Vector3 projectedVector = Vector3.Project(v, dir);
			float magnitude = projectedVector.magnitude;
			if (magnitude > maxRowBackSpeed) {
				v -= Vector3.ClampMagnitude(projectedVector, magnitude - maxRowBackSpeed);
			}
		}
		
		return v;
	}

	protected void OnDrawGizmosSelected() {
		var position = transform.TransformPoint(rowPositionOffset);
		Gizmos.color = Color.green;
		Gizmos.DrawSphere(position, .15f);
	}
};
