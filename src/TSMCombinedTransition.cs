using UnityEngine;

/**
 * Transition combining all assigned transitions
 */
public class TSMCombinedTransition : TSMTransition 
{
	[SerializeField]
	private TSMTransition[] transitions = new TSMTransition[0];



	/** Overrides *********************************************************************************/

	public override bool IsValid
	{
		get
		{
			// Verify all conditions are valid
			foreach(var condition in transitions)
			{
				if (!condition.IsValid)
					return false;
			}
			return true;
		}
	}
}
