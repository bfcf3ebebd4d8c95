using UnityEngine;

/**
 * Transition that is only valid if the corresponding JumpTarget in the specified BarrelFightState has an attacker
 * Equipped with JumpOnBarrel in the specified phase.
 */
public class TSMQteStateTransition : TSMTransition
{
	[SerializeField]
	private JumpTarget jumpTarget;

	[SerializeField]
	private bool occupied = true;

	[SerializeField]
	private JumpOnBarrel.Phase[] validInStates = new JumpOnBarrel.Phase[0];



	public override bool IsValid
	{
		get
		{
			if (occupied)
			{
				if (jumpTarget.Occupied)
				{
					if (validInStates.Length > 0)
					{
						var jumpOnBarrel = jumpTarget.currentAttacker.GetComponentInChildren<JumpOnBarrel>();
						return jumpOnBarrel != null && (validInStates.Contains(jumpOnBarrel.currentPhase));
					}

					return true;
				}
				return false;

			}
			else
			{
				return !jumpTarget.Occupied;
			}
		}
	}
}
