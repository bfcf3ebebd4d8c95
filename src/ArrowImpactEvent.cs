using UnityEngine;

/**
 * GameEvent that is broadcast when an arrow has hit a target
 */
public struct ArrowImpactEvent
{
	public readonly Arrow arrow;
	public readonly Collider collider;

	public ArrowImpactEvent(Arrow arrow, Collider collider)
	{
		this.arrow = arrow;
		this.collider = collider;
	}
}
