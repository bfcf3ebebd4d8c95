using UnityEngine;

public class TSMCombatCoverState : TSMState 
{
	[SerializeField]
	private Animation animator; // An animation animator component for all animations.

	[SerializeField]
	private WeaponSwitcher weaponSwitcher;
	
	[SerializeField]
	private AnimationClip coverAnimation; // Animated model for taking cover

	[SerializeField]
	private float blendDuration = 0.2f; // How long it takes to blend between the animations

	[SerializeField]
	private AudioAsset duckSound; // The sound clips that are played when taking cover

	[SerializeField]
	private AudioAsset standSound; // The sound clips that are played when leaving cover

	private WeaponSwitcher.DisplayState previousWeaponState; // Weapon display state from before taking cover

	public override void Run() 
	{
		base.Run();

		// Play the cover animation
		SetAnimation(1);
	}

	protected override void OnActivate() 
	{
		base.OnActivate();

		// Play the sound
		AudioPlayer.Blast(duckSound, transform.position);

		// Hide weapons while in cover
		previousWeaponState = weaponSwitcher.State;
		weaponSwitcher.State = WeaponSwitcher.DisplayState.RANGEDNOPROJECTILE;
	}

	protected override void OnDeactivate() 
	{
		base.OnDeactivate();

		// Stop the animations when leaving the state
		SetAnimation(0);

		// Play the sound
		AudioPlayer.Blast(standSound, transform.position);

		// Set the old display state back on when the player comes out of cover
		weaponSwitcher.State = previousWeaponState;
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
