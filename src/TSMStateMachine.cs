/*
 * Transition-driven state machine that is itself a TSMState, so machines can nest. Each Run checks
 * the machine's own transitions first and then the current state's, takes the first usable one,
 * switches to its target if that differs, and runs the current state. _currentState must be
 * assigned before activation or Run.
 */
using System.Linq;
using UnityEngine;

public class TSMStateMachine : TSMState
{
	[SerializeField]
	private TSMState _currentState;

	public bool debug;

	public TSMStateMachine() { }

	public TSMState CurrentState
	{
		get { return _currentState; }
	}

	protected override void OnActivate()
	{
		base.OnActivate();
		_currentState.Activate();
	}

	protected override void OnDeactivate()
	{
		base.OnDeactivate();
		_currentState.Deactivate();
	}

	public override void Run()
	{
		TSMState newState = GetCurrentState();
		if (newState != _currentState)
		{
			if (debug)
			{
				Debug.Log(string.Format("Switched from '{0}' to '{1}'", CurrentState, newState), newState);
				// Pauses the editor on every switch so the change can be inspected.
				Debug.Break();
			}

			// The old state is deactivated before the new one activates, so their hooks never
			// overlap.
			_currentState.Deactivate();
			newState.Activate();
			_currentState = newState;
		}

		_currentState.Run();
	}

	private TSMState GetCurrentState()
	{
		// The machine's own transitions take priority over those of the current state.
		foreach (var transition in Transitions)
		{
			if (UseTransition(transition))
				return transition.OutputState;
		}

		foreach (var transition in _currentState.Transitions)
		{
			if (UseTransition(transition))
				return transition.OutputState;
		}

		return _currentState;
	}

	protected bool UseTransition(TSMTransition t)
	{
		// A transition is usable only when it and its target are enabled and its condition holds.
		return t.enabled && t.OutputState.enabled && t.IsValid;
	}
}
