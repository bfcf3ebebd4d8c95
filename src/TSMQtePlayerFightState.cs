/*
 * Raises winRatio by attackStrength on each Fight call with melee input and, once any input has
 * been seen, lowers it by fallbackStrength per second otherwise.
 */
using UnityEngine;

/**
 * State to handle QTE input
 */
public class TSMQtePlayerFightState : TSMQteDwarfFightState
{
	[SerializeField]
	private float attackStrength = 0.13f;

	[SerializeField]
	private float fallbackStrength = 0.5f;

	private bool hadInput;


	
	/** TSM Lifetime ******************************************************************************/
	
	protected override void OnActivate()
	{
		base.OnActivate();
		
		// Clearing hadInput means no decay happens before the first press of each activation.
		hadInput = false;
		winRatio = 0f;
	}



	/** Overrides *********************************************************************************/
	
	protected override void Fight()
	{
		if (PlayerInput.GetInput(PlayerInput.ButtonType.MELEE))
		{
			hadInput = true;
			winRatio += attackStrength;
		}
		else if (hadInput)
		{
			winRatio -= Time.deltaTime * fallbackStrength;
		}
	}
}
