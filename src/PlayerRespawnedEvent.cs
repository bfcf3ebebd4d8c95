/*
 * Carries the respawned player object and writes a log line each time one is built.
 */
using UnityEngine;

public struct PlayerRespawnedEvent {

	public readonly GameObject player;

	public PlayerRespawnedEvent(GameObject player) {
		Debug.Log("Respawned!");
		this.player = player;
	}
	
	
}
