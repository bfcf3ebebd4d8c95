/*
 * Valid for validDuration seconds after the watched health reports a hit; each new hit restarts
 * that window.
 */
using UnityEngine;

/**
 * Transition to listen to player being hit
 */
public class TSMHitTransition : TSMTransition 
{
	[SerializeField]
	private Health health;

	[SerializeField] 
	private float validDuration;


	private Timer validTimer;
	
	
	
	/** TSM methods *******************************************************************************/
	
	protected void OnEnable()
	{
		health.onHit += OnHit;
	}
	
	protected void OnDisable()
	{
		health.onHit -= OnHit;
		// Resets to a zero-length timer so a hit from before disabling isn't carried into the next
		// enable.
		validTimer = new Timer(0f);
	}



	/** Overrides *********************************************************************************/ 
	
	public override bool IsValid
	{
		get
		{
			return !validTimer.expired;
		}
	}



	/** Helpers ***********************************************************************************/
		
	private void OnHit(HitData data)
	{
		validTimer = new Timer(validDuration);
	}
}
