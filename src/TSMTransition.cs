/*
 * Links an input state to an output state, both set through serialized fields; subclasses define
 * the IsValid condition that TSMStateMachine tests when choosing a switch.
 */
using UnityEngine;

public abstract class TSMTransition : MonoBehaviour
{
	[SerializeField]
	private TSMState _inputState;

	[SerializeField]
	private TSMState _outputState;

	public TSMState InputState
	{
		get { return _inputState; }
		private set { _inputState = value; }
	}

	public TSMState OutputState
	{
		get { return _outputState; }
		private set { _outputState = value; }
	}

	public abstract bool IsValid { get; }
}
