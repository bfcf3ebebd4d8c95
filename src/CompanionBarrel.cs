/*
 * A Barrel that, while enabled, announces each river segment it enters as a
 * CompanionEnteredSegmentEvent with its transform; its collision handling is the base behaviour.
 */
using UnityEngine;

public class CompanionBarrel : Barrel {

    protected override void OnEnable() {
        base.OnEnable();
        onSegmentChanged += OnSegmentChanged;
    }

    protected override void OnDisable() {
        base.OnDisable();
        onSegmentChanged -= OnSegmentChanged;
    }

    protected override void OnBarrelHit(Collision c) {
        base.OnBarrelHit(c);
    }

    private void OnSegmentChanged(RiverSegment rs) {
        GameEvents.Invoke(new CompanionEnteredSegmentEvent(transform, rs));
    }
}
