/*
 * Counts every projectile hit on the player, fatal or not, taken from entity hit events.
 */
using UnityEngine;

public class PlayerHitByArrowTracker {
	
	public SecureInt hitCount { get; private set; }

	public PlayerHitByArrowTracker() {
		GameEvents.Subscribe<EntityHitEvent>(OnEntityHit);
	}

	void OnEntityHit(EntityHitEvent evt)  {
		if(evt.hitData.type == DamageType.PROJECTILE && evt.hitData.victim.type == Entity.Type.PLAYER) {
			hitCount++;
		}
	}
}
