using UnityEngine;
using System.Collections.Generic;

public class TSMAimState : TSMState 
{
	[SerializeField]
	private Animation animator; // An animation animator component for all animations.

	[SerializeField]
	private AnimationClip aimUpAnimation; // Animation clip for aiming upwards

	[SerializeField]
	private AnimationClip aimDownAnimation; // Animation clip for aiming downwards

	[SerializeField]
	private Rigidbody rigidBody; // RigidBody of the object that holds the bow (the player)

	[SerializeField]
	private PlayerTargeting _targeting; // PlayerTargeting event that holds information about arrow aiming and targeting

	[SerializeField]
	private Transform arrowPlaceHolder; // A transform that represents 3D position where the origin of projectiles like arrows begin

	[SerializeField]
	private GameObject arrowPrefab; // A prefab for spawning arrows

	[SerializeField]
	private float aimUpAngle = 45; // The angle at which the animation is played at full weight.

	[SerializeField]
	private float aimDownAngle = -45; // The minimum angle at which the animation is played at min weight

	[SerializeField]
	private float blendDuration = 0.2f; // How long it takes to blend between the animations

	[SerializeField]
	private float damage = 150; // Arrow damage

	[SerializeField]
	private AudioAsset[] aimSounds; // The sound clips that are played when aiming

	[SerializeField]
	private AudioAsset[] shootSounds; // The sound clips that are played when releasing the arrow

	/// <summary>
	/// Export the PlayerTargeting information retrievable by other scripts as an event.
	/// </summary>
	public PlayerTargeting targeting { get { return _targeting; } }
	
	private AudioPlayer currentAimSound;

	/// <summary>
	/// Runs when the state is activated.
	/// </summary>
	protected override void OnActivate() 
	{
		base.OnActivate();

		// Rewind the animations
		animator.Rewind(aimUpAnimation.name);
		animator.Rewind(aimDownAnimation.name);

		// Play the sound
		currentAimSound = PlayBowSound(aimSounds);

		if (currentAimSound != null)
			currentAimSound.transform.parent = transform;
	}

	/// <summary>
	/// Run this function every Update during the activated period of the state.
	/// </summary>
	public override void Run() 
	{
		base.Run();

		// Calculate which animation is played and how much
		float blendFactor = GetBlendFactor();

		// Set the animations based upon the blend factor
		SetAnimation(1, blendFactor);
	}

	/// <summary>
	/// Runs when the state is deactivated.
	/// </summary>
	protected override void OnDeactivate() 
	{
		base.OnDeactivate();

		// Reset the aiming animations
		SetAnimation(0, 0.5f);

		// Fire the arrow
		FireArrow();

		// Fade the current aim sound
		if (currentAimSound != null)
			currentAimSound.FadeVolume(0f, 0.2f);

		// Unlock the screen
		Screen.lockCursor = false;
		Screen.showCursor = true;

	}

	/// <summary>
	/// A method for blending different named animations.
	/// </summary>
	/// <param name="weight">A global weight with which the animations are applied.</param>
	/// <param name="blendFactor">A blend factor for determining at which ratio the animations are applied. The blending can blend three different animations in total.</param>
	private void SetAnimation(float weight, float blendFactor)
	{
		// Clamp the factor between 0 and 1
		blendFactor = Mathf.Clamp01(blendFactor);

		// Set the blending uses linear interpolation
		animator.Blend(aimUpAnimation.name, blendFactor * weight, blendDuration);
		animator.Blend(aimDownAnimation.name, (1 - blendFactor) * weight, blendDuration);

		// Normalize the animations so that they are alway equal in weight
		animator.Normalize(aimUpAnimation.name);
		animator.Normalize(aimDownAnimation.name);
	}

	/// <summary>
	/// This function is called every fixed framerate frame, if the MonoBehaviour is enabled.
	/// </summary>
    protected void FixedUpdate() 
	{
		// Update the object rotation every frame
		if (isActive) 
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

		// Check if there is a aimInfo object or if the arrow would go too close.
		if(targeting.aimInfo != null)
		{
			// calculate the current direction that the player is aiming at

			Vector3 aimDirection = Math.FlattenY(targeting.aimInfo.Value.point - arrowPlaceHolder.position);
			if(aimDirection.sqrMagnitude > 5) newForward = aimDirection; 
		}

		// Calculate a rotation point between the original forward Vector and 
		// the new wanted forward Vector.
		Quaternion rot = Quaternion.FromToRotation(currentForward, newForward);

		// Set the rigidbody's rotation to the calculated quaternion.

		rigidBody.rotation = Quaternion.Lerp(Quaternion.identity, rot, 7 * Time.deltaTime) * rigidBody.rotation; 
	}



	/// <summary>
	/// Calculates the blend factor depending on the aim direction.
	/// </summary>
	/// <returns>A blend factor, required for blending aiming animations.</returns>
	private float GetBlendFactor()
	{
		// This isn't the most pretty implementation of calculating the weight factor. The calculations could use a lot of cleaning.
		// Or alternatively more comments. Nevertheless, here are explanations about the calculation:

		var trans = transform;

		var currentAimPosition = targeting.GetCurrentAimPosition();

		Vector3 aimDirection = currentAimPosition - trans.position;
		aimDirection = new Plane(trans.right, trans.position).ProjectDirection(aimDirection);
		Debug.DrawRay(trans.position, aimDirection, Color.red);

		// Calculate the vector angle
		float aimingAngle = Math.SignedAngle(aimDirection, trans.forward, trans.right);

		// Get the inverse lerp between aimDownAngle and aimUpAngle (which are the animations that are being applied together)
		float blendFactor = Mathf.InverseLerp(aimDownAngle, aimUpAngle, aimingAngle);

		// Return the blend factor
		return blendFactor;
	}

	/// <summary>
	/// Fires an arrow.
	/// </summary>
	private void FireArrow()
	{
		Vector3 currentAimPosition = targeting.GetCurrentAimPosition();

		// Calculate the position and rotation in which the arrow is placed and spawned to the world
		Vector3 pos = currentAimPosition - arrowPlaceHolder.position;
		Quaternion rot = Quaternion.LookRotation(pos, Vector3.up);

		// Create a new arrow object
		var arrowObj = (GameObject)Instantiate(arrowPrefab, arrowPlaceHolder.position, rot);
		var arrow = arrowObj.GetComponent<Arrow>();
		arrow.ownerType = Entity.Type.PLAYER;
		arrow.damage = damage;
		arrow.hitLayers = arrow.hitLayers.Remove("Player");

		// Find a target so that the arrow knows where it will hit when fired
		Transform target = null;
		if(targeting.targetInfo.HasTarget)
		{
			target = targeting.targetInfo.target.transform;
		}

		// Call the ArrowFiredEvent
		GameEvents.Invoke<ArrowFiredEvent>(new ArrowFiredEvent(arrow, target));

		PlayBowSound(shootSounds);
	}

	/// <summary>
	/// Plays a bow sound.
	/// </summary>
	/// <returns>The bow sound.</returns>
	/// <param name="clips">An array of available audioclips to play.</param>
	private AudioPlayer PlayBowSound(AudioAsset[] clips)
	{
		if (clips == null || clips.Length == 0)
			return null;

		var sound = clips.Random();
		return AudioPlayer.Blast(sound, arrowPlaceHolder.position);
	}
};
