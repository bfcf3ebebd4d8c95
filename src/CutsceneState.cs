using UnityEngine;

/**
 * State that can be used in TimedStateMachines and is only valid when a Cutscene is being played.
 */
public class CutsceneState : State
{
	[SerializeField]
	private string phaseName = "IS_IntroCutscene";

	private InterfaceManager _manager;
	private InterfaceManager manager
	{
		get { return _manager ?? (_manager = Hierarchy.GetComponentWithTag<InterfaceManager>("Singletons")); }
	}
	
	// Returns true when this state should be active
	public override bool IsValid()
	{
		return manager.IsActive(phaseName);
	}
}
