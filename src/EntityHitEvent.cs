/*
 * Event payload that carries a single HitData for an entity hit.
 */
using UnityEngine;

public struct EntityHitEvent
{
	public readonly HitData hitData;
	
	public EntityHitEvent(HitData hitData)
	{
		this.hitData = hitData;
	}
}
