/*
 * Turns cutscene start and end events into DisableHudEvent broadcasts, true on entering and false
 * on exiting, with itself as the caller.
 */
using UnityEngine;

public class CutsceneHudToggler : MonoBehaviour
{
	protected virtual void OnEnable()
	{
		GameEvents.Subscribe<EnterCutsceneEvent>(OnEnterCutscene);
		GameEvents.Subscribe<ExitCutsceneEvent>(OnExitCutscene);
	}
	
	protected virtual void OnDisable()
	{
		GameEvents.Unsubscribe<EnterCutsceneEvent>(OnEnterCutscene);
		GameEvents.Unsubscribe<ExitCutsceneEvent>(OnExitCutscene);
	}

	private void OnEnterCutscene(EnterCutsceneEvent evt)
	{
		GameEvents.Invoke(new DisableHudEvent(true, this));
	}

	private void OnExitCutscene(ExitCutsceneEvent evt)
	{
		GameEvents.Invoke(new DisableHudEvent(false, this));
	}
}
