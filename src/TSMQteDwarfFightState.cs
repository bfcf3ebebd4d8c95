using UnityEngine;

/// <summary>
/// Abstract state for a dwarf fighting if they hit a barrel which has an attacker on top
/// </summary>
public abstract class TSMQteDwarfFightState : TSMQteFightState 
{
	[SerializeField]
    protected Entity entity; // To get a reference to the health component for damaging

    [SerializeField]
    protected JumpTarget jumpTarget; // Keeps track of if the dwarf is actually attacked or hits an empty barrel

    /// <summary>
    /// Processes the fight when the player has attacked.
    /// </summary>
    protected abstract void Fight();

    public override float winRatio
    {
        get
        {
            return base.winRatio;
        }
        set
        {
            bool wasComplete = complete;
            base.winRatio = value;

            // sets the attacker winRatio after dwarf has won ratio. Should kill attacker when complete
			if (jumpTarget.currentAttacker != null)
			{
				var fightState = jumpTarget.currentAttacker.GetComponentInChildren<TSMQteFightState>();
				fightState.winRatio = 1 - winRatio;
			}

            // Handle state update
            if (complete && !wasComplete)
            {
                // Damage attacker
				if (jumpTarget.currentAttacker != null)
				{
					var health = jumpTarget.currentAttacker.GetComponentInChildren<Health>();
					if (health != null)
					{
						health.Damage(DamageType.MELEE, entity.type, 200);
					}
				}

                GameEvents.Invoke<BarrelFightCompleteEvent>(
					new BarrelFightCompleteEvent(
						jumpTarget.currentAttacker,
						jumpTarget.gameObject,
						BarrelFightCompleteEvent.Type.SUCCESSFULLY_DEFENDED
					)
				);
            }
        }
    }

    /// <summary>
    /// Run this function every Update during the activated period of the state.
    /// </summary>
    public override void Run() 
    {
        base.Run();

        if (!complete)
        {
            Fight();
        }
    }
};
