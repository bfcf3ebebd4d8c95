/*
 * Tracks what share of the player's fired arrows hit, counting fire events and impact events
 * separately.
 */
using UnityEngine;

public class PlayerAccuracyTracker {

	public float accuracy {
		get { 
			if (firedCount == 0) {
				return 0f;
			} else {
				// E.g. 3 hits from 4 shots gives 0.75; with no shots fired the result is 0 instead
				// of a division by zero.
				return ((float)hitCount)/((float)firedCount);
			}
		}
	}

	SecureInt hitCount = 0;
	SecureInt firedCount = 0;

	public PlayerAccuracyTracker() {
		GameEvents.Subscribe<ArrowImpactEvent>(OnArrowHit);
		GameEvents.Subscribe<ArrowFiredEvent>(OnArrowFired);
	}

	void OnArrowHit(ArrowImpactEvent evt) {
		if (evt.arrow.ownerType == Entity.Type.PLAYER) {
			hitCount++;
		}
	}

	void OnArrowFired(ArrowFiredEvent evt) {
		if (evt.arrow.ownerType == Entity.Type.PLAYER) {
			firedCount++;
		}
	}
}
