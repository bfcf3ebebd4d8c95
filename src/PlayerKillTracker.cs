/*
 * Counts orcs killed by the player and raises onOrcKilled with the hit event each time; kills by
 * anyone else are ignored.
 */
using UnityEngine;

public class PlayerKillTracker  {

	public SecureInt killCount { get; private set; }
	public event System.Action<EntityHitEvent> onOrcKilled = (EntityHitEvent a)=>{};

	public PlayerKillTracker() {
		GameEvents.Subscribe<EntityHitEvent>(OnEntityHit);
	}

	void OnEntityHit(EntityHitEvent evt)  {
		if (evt.hitData.victim.type == Entity.Type.ORC && evt.hitData.result == HitData.ResultType.KILLED) {

			if(evt.hitData.offenderType == Entity.Type.PLAYER) {
				killCount++;
				onOrcKilled(evt);
			}
		}
	}
}
