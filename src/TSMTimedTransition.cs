/*
 * Restarts a timer whenever InputState activates; valid only while InputState is active and the
 * timer's time is below, or in MORE_THAN mode above, threshold.
 */
using UnityEngine;

/**
 * Transition to add timing constraints
 */
public class TSMTimedTransition : TSMTransition 
{
	public enum Mode
	{
		LESS_THAN,
		MORE_THAN
	}

	[SerializeField] 
	private Mode mode;

	protected Timer activeTimer;
	
	[SerializeField]
	protected float threshold = 1f;
	
	
	
	/** TSM methods *******************************************************************************/
	
	protected void OnEnable()
	{
		InputState.onActivate += OnInputActive;
	}
	
	protected void OnDisable()
	{
		InputState.onActivate -= OnInputActive;
	}



	/** Overrides *********************************************************************************/ 
	
	public override bool IsValid
	{
		get
		{
			// Example: threshold 1 in LESS_THAN mode accepts 0.4 seconds but not 1.2; exactly 1
			// fails both modes.
			bool isValidTime = mode == Mode.LESS_THAN ? activeTimer.time < threshold : activeTimer.time > threshold;
			return isValidTime && InputState.isActive;
		}
	}



	/** Helpers **********************************************************************************/
	
	private void OnInputActive(State s)
	{
		activeTimer = new Timer(0f);
	}
}
