/*
 * State holding a serialized list of outgoing transitions, exposed read-only through Transitions;
 * it counts as valid whenever its component is enabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class TSMState : State
{
	[SerializeField]
	private List<TSMTransition> _transitions = new List<TSMTransition>();

	public TSMState() { }

	public IEnumerable<TSMTransition> Transitions
	{
		get { return _transitions; }
	}

	internal void AddTransition(TSMTransition t)
	{
		_transitions.Add(t);
	}

	public bool RemoveTranstion(TSMTransition t)
	{
		// Returns false when the transition was not in the list.
		return _transitions.Remove(t);
	}

	public override bool IsValid()
	{
		return base.enabled;
	}
}
