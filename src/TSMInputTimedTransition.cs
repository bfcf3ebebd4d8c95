using UnityEngine;

/**
 * TimedTransition with more advanced input awareness (monitors an InputTransition)
 */
public class TSMInputTimedTransition : TSMTimedTransition
{
	[SerializeField] 
	private TSMInputTransition inputCondition;



	/** Lifetime **********************************************************************************/

	protected void Update()
	{
		if (inputCondition.IsValid)
		{
			activeTimer = new Timer(threshold);
		}
	}
}
