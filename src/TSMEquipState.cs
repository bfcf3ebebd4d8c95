using UnityEngine;

public class TSMEquipState : TSMState
{
	[SerializeField]
	protected Animation animator; // An animation animator component for all animations.

	[SerializeField]
	protected AnimationClip animationClip; // Animation which player draws a weapon from his belt

	[SerializeField]
	protected WeaponSwitcher weaponManager; // Finds out what kind of weapon is selected at start (RANGED to equip lienzos bow, MELEE to equip dwarves axe)
	[SerializeField]
	protected WeaponSwitcher.DisplayState weaponMode;

	[SerializeField]
	protected float blendInDuration = 0.2f; // How long it takes to blend between the animations
	
	[SerializeField]
	protected float blendOutDuration = 0.2f; // How long it takes to blend between the animations
	
	[SerializeField]
	protected float activationDelay = 0.2f;

	private Timer activeTimer;

	protected override void OnActivate() 
	{
		base.OnActivate();
		
		// Rewind the animations
		animator.Rewind(animationClip.name);

		activeTimer = new Timer(0);
	}

	public override void Run() 
	{
		base.Run();

		// Play the equip animation
		SetAnimation(1, blendInDuration);

		if (weaponManager.State != weaponMode && activeTimer.time > activationDelay) {
			weaponManager.State = weaponMode;
		}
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
		animator.Blend(animationClip.name, weight, duration);
	}
}
