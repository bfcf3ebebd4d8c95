/**
 * One hit on an entity: what dealt it, who dealt it, who took it, how much, and how it ended.
 * Health builds it and passes it through its hit modifiers, which return it changed.
 */
public struct HitData
{
	public enum ResultType
	{
		HIT,
		BLOCKED,
		KILLED
	}

	public DamageType type;
	public Entity.Type offenderType;
	public Entity victim;
	public float amount;
	public ResultType result;

	public HitData(DamageType type, Entity.Type offenderType, Entity victim, float amount)
	{
		this.type = type;
		this.offenderType = offenderType;
		this.victim = victim;
		this.amount = amount;
		this.result = ResultType.HIT;
	}
}
