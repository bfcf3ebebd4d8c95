/*
 * Reports the player's distance down the river from the latest segment-entry event, and also as a
 * fraction of all segment lengths summed.
 */
using UnityEngine;

public class PlayerDistanceTracker : DistanceTracker {

	private PlayerEnteredSegmentEvent? lastEvent;

	public float distanceTravelled {
		get {
			return (lastEvent == null) ? 0f :
				GetSegmentDistance(lastEvent.Value.segment) +
				DistanceInSegment(lastEvent.Value.player.position, lastEvent.Value.segment);
		}
	}

	public float relativeDistanceTravelled {
		get {
			// E.g. 50 travelled out of a 200 total gives 0.25.
			return distanceTravelled / totalDistance;
		}
	}


	public PlayerDistanceTracker() {
		GameEvents.Subscribe<PlayerEnteredSegmentEvent>(OnPlayerEnteredSegment);
	}

	void OnPlayerEnteredSegment(PlayerEnteredSegmentEvent evt) {
		lastEvent = evt;
	}
}
