/*
 * Base for targeted actions: valid once a provider is set; subclasses define completion.
 */
using UnityEngine;

public abstract class ScriptedAction : State {

	public TargetProvider targetProvider;

	#region State implementation
	
	public override bool IsValid ()
	{
		return targetProvider != null;
	}

	#endregion

    public abstract bool IsComplete();
}
