/*
 * Starts a timer lasting the jump duration when a barrel fight begins with this action's root as
 * attacker, and becomes valid once that timer expires.
 */
using UnityEngine;

/**
 * Constraint that is only valid after a jump has finished (using the JumpAction)
 */
public class JumpToLandTransition : TSMTransition
{
	[SerializeField]
	protected JumpOnBarrel action;

	private Timer jumpTimer;



	public override bool IsValid
	{
		// The duration check keeps the zero-length timer set in OnDisable from reading as a
		// finished jump.
		get { return jumpTimer.duration > 0.01f && jumpTimer.expired; }
	}



	/** Lifetime **********************************************************************************/
	
	protected void OnEnable()
	{
		GameEvents.Subscribe<BarrelFightStartEvent>(OnEvent);
	}
	
	protected void OnDisable()
	{
		GameEvents.Unsubscribe<BarrelFightStartEvent>(OnEvent);
		jumpTimer = new Timer(0);
	}
	
	
	
	/** Events ************************************************************************************/
	
	private void OnEvent(BarrelFightStartEvent evt)
	{
		if (evt.attacker == action.rootTransform.gameObject)
		{
			jumpTimer = new Timer(evt.jumpDuration);
		}
	}
}
