/*
 * Event data with a HUD disable flag and the component requesting it.
 */
using UnityEngine;

public struct DisableHudEvent
{
	public readonly bool state;
	public readonly MonoBehaviour caller;
	
	public DisableHudEvent(bool state, MonoBehaviour caller)
	{
		this.state = state;
		this.caller = caller;
	}
}
