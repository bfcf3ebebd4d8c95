/*
 * Counts barrel fights that end with the attacker killed while the victim is not on the Player
 * layer, and raises onCompanionAssisted for each.
 */
using UnityEngine;

public class PlayerAssistCompanionTracker {
	
	public SecureInt assistCount { get; private set; }

	public event System.Action<BarrelFightCompleteEvent> onCompanionAssisted = (BarrelFightCompleteEvent a)=>{};

	public PlayerAssistCompanionTracker() {
		GameEvents.Subscribe<BarrelFightCompleteEvent>(OnBarrelFightCompleted);
	}

	void OnBarrelFightCompleted(BarrelFightCompleteEvent evt)  {
		// The mask is rebuilt for each event and holds only the Player layer.
		LayerMask playerMask = new LayerMask().Add("Player");
		bool isPlayerVictim = playerMask.Contains(evt.victim.layer);

		if(!isPlayerVictim && evt.type == BarrelFightCompleteEvent.Type.ATTACKER_KILLED) {
			assistCount++;
			onCompanionAssisted(evt);
		}
	}
}
