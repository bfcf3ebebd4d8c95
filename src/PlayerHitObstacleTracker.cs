/*
 * Counts every obstacle-hit event raised, without looking at what the event contains.
 */
using UnityEngine;

public class PlayerHitObstacleTracker {

	public SecureInt hitObstacleCount  { get; private set; }

	public PlayerHitObstacleTracker() {
		GameEvents.Subscribe<PlayerHitObstacleEvent>(OnPlayerHitObstacle);
	}

	void OnPlayerHitObstacle(PlayerHitObstacleEvent evt)  {
		hitObstacleCount++;
	}
}
