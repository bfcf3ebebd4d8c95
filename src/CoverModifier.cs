/*
 * Hit modifier that, while any of coverStates is active, marks the hit blocked, halves collision
 * damage and zeroes projectile damage; other damage types keep their amount.
 */
using UnityEngine;

/**
 * Modifier to adapt damage when this player is in cover
 */
public class CoverModifier : HitModifier
{
	[SerializeField]
	private State[] coverStates;



	/** HitModifier methods ***********************************************************************/ 
	
	public override HitData Modify(HitData data)
	{
		if (InCover())
		{
			data.result = HitData.ResultType.BLOCKED;

			switch (data.type)
			{
				case DamageType.COLLISION: data.amount *= 0.5f; break;
				case DamageType.PROJECTILE: data.amount = 0; break;
			}
		}
		return data;
	}
	
	
	
	/** Helpers ***********************************************************************************/ 

	protected bool InCover()
	{
		// An empty array means never in cover.
		foreach(var cover in coverStates)
		{
			if (cover.isActive) return true;
		}
		return false;
	}
}
