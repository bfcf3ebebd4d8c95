/*
 * Tracks whether a cutscene is running from the enter and exit events and, during one, marks every
 * hit blocked with zero damage.
 */
using UnityEngine;

/**
 * HitModifier that blocks all damage during a cutscene.
 */
public class CutsceneHitModifier : HitModifier
{
	/// <summary>
	/// Set only by the events, so a component enabled mid-cutscene reads false until the next enter
	/// event.
	/// </summary>
	private bool inCutscene;



	/** HitModifier methods ***********************************************************************/ 
	
	public override HitData Modify(HitData data)
	{
		if (IsInCutscene())
		{
			data.result = HitData.ResultType.BLOCKED;
			data.amount = 0;
		}
		return data;
	}
	
	protected virtual void OnEnable()
	{
		GameEvents.Subscribe<EnterCutsceneEvent>(OnEnterCutscene);
		GameEvents.Subscribe<ExitCutsceneEvent>(OnExitCutscene);
	}
	
	protected virtual void OnDisable()
	{
		// Disabling leaves inCutscene at its last value rather than clearing it.
		GameEvents.Unsubscribe<EnterCutsceneEvent>(OnEnterCutscene);
		GameEvents.Unsubscribe<ExitCutsceneEvent>(OnExitCutscene);
	}
	
	
	
	/** Helpers ***********************************************************************************/ 
	
	private void OnEnterCutscene(EnterCutsceneEvent evt)
	{
		inCutscene = true;
	}
	
	private void OnExitCutscene(ExitCutsceneEvent evt)
	{
		inCutscene = false;
	}

	private bool IsInCutscene()
	{
		return inCutscene;
	}
}
