/*
 * Event data holding the attacker's entity type and the entity that dodged.
 */
using UnityEngine;

public struct AttackDodgedEvent
{
	public readonly Entity.Type attacker;
	public readonly Entity dodger;
	
	public AttackDodgedEvent(Entity.Type attacker, Entity dodger)
	{
		this.attacker = attacker;
		this.dodger = dodger;
	}
}
