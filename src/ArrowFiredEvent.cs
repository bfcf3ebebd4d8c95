using UnityEngine;

/**
 * GameEvent that is broadcast when the player shoots
 */
public struct ArrowFiredEvent
{
	public readonly Arrow arrow;
	public readonly Transform target;
	
	public ArrowFiredEvent(Arrow arrow, Transform target)
	{
		this.arrow = arrow;
		this.target = target;
	}
}
