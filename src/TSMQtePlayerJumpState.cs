using UnityEngine;

/**
 * State that can be used to run a jump animation
 */
public class TSMQtePlayerJumpState : TSMQteDwarfJumpState
{
	[SerializeField]
	protected WeaponSwitcher weaponSwitcher;



	/** TSM Lifetime ******************************************************************************/
	
	protected override void OnActivate()
	{
		base.OnActivate();

		weaponSwitcher.State = WeaponSwitcher.DisplayState.NONE;
	}
}
