/**
 * What dealt a hit: a blade, an arrow or a knock against the scenery.
 */
public enum DamageType
{
	MELEE,
	PROJECTILE,
	COLLISION
}
