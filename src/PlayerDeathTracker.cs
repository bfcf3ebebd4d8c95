/*
 * Counts hits that kill the player and passes the new total to onPlayerDeath after each one.
 */
using UnityEngine;

public class PlayerDeathTracker  {

	public SecureInt deathCount  { get; private set; }
	public event System.Action<int> onPlayerDeath = (int i) => {};

	public PlayerDeathTracker() {
		GameEvents.Subscribe<EntityHitEvent>(OnEntityHit);
	}

	void OnEntityHit(EntityHitEvent evt)  {
		if(evt.hitData.result == HitData.ResultType.KILLED && evt.hitData.victim.type == Entity.Type.PLAYER) {
			deathCount++;
			onPlayerDeath(deathCount);
		}

	}
}
