/*
 * Two event payloads bracket a barrel fight: the start event carries attacker, victim and jump
 * time, and the complete event carries the same pair plus how it ended.
 */
using UnityEngine;

public struct BarrelFightStartEvent
{
	public readonly GameObject attacker;
	public readonly GameObject victim;
	/// <summary>
	/// Seconds the attacker's jump lasts; JumpToLandTransition builds its landing timer from it.
	/// </summary>
	public readonly float jumpDuration;
	
	public BarrelFightStartEvent(GameObject attacker, GameObject victim, float jumpDuration)
	{
		this.attacker = attacker;
		this.victim = victim;
		this.jumpDuration = jumpDuration;
	}
}

public struct BarrelFightCompleteEvent
{
	public enum Type
	{
		ATTACKER_KILLED,
		SUCCESSFULLY_DEFENDED
	}

	public readonly GameObject attacker;
	public readonly GameObject victim;
	public readonly Type type;
	
	public BarrelFightCompleteEvent(GameObject attacker, GameObject victim, Type type)
	{
		this.attacker = attacker;
		this.victim = victim;
		this.type = type;
	}
}
