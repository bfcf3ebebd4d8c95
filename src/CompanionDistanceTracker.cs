/*
 * Reports how far one companion has come down the river, using the latest segment-entry event that
 * names this companion.
 */
using UnityEngine;

public class CompanionDistanceTracker : DistanceTracker {

	Transform companion;

	CompanionEnteredSegmentEvent? lastEvent;

	public float distanceTravelled {
		get {
			// This is the distance before the segment plus the companion's current straight-line
			// offset from its inlet, or zero until a matching event arrives.
			return (lastEvent == null) ? 0f :
				GetSegmentDistance(lastEvent.Value.segment) +
				DistanceInSegment(lastEvent.Value.companion.position, lastEvent.Value.segment);
		}
	}


	public CompanionDistanceTracker(Transform companion) {
		this.companion = companion;

		GameEvents.Subscribe<CompanionEnteredSegmentEvent>(OnCompanionEnteredSegment);
	}

	private void OnCompanionEnteredSegment(CompanionEnteredSegmentEvent evt) {
		if(evt.companion == companion) {
			lastEvent = evt;
		}
	}
}
