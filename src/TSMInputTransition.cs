/*
 * Subclasses supply HasInput; PRESS mode is valid while input is present, RELEASE while it's
 * absent.
 */
using UnityEngine;

//Base class that provides InputTriggerMode
public abstract class TSMInputTransition : TSMTransition
{
	public enum Mode
	{
		PRESS,
		RELEASE
	}
	
	[SerializeField] 
	private Mode mode;
	public abstract bool HasInput { get; }

	public sealed override bool IsValid 
	{ 
		get
		{ 
			return mode == Mode.PRESS ? HasInput : !HasInput;
		}
	}
}
