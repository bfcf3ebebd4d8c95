/*
 * Records which attacker is currently fighting the entity this object belongs to. A barrel-fight
 * start event sets the attacker and the matching completion event clears it, both only when the
 * event's victim concerns this object. Occupied reports whether such an attacker is set.
 */
using UnityEngine;

public class JumpTarget : MonoBehaviour {

    [SerializeField]
    private Entity entity;

    protected void OnEnable() {
        GameEvents.Subscribe<BarrelFightStartEvent>(OnBarrelJumpStart);
        GameEvents.Subscribe<BarrelFightCompleteEvent>(OnBarrelFightComplete);
    }

    protected void OnDisable() {
        GameEvents.Unsubscribe<BarrelFightStartEvent>(OnBarrelJumpStart);
        GameEvents.Unsubscribe<BarrelFightCompleteEvent>(OnBarrelFightComplete);
    }

    protected void OnBarrelJumpStart(BarrelFightStartEvent evt) {
        if (ConcernsMe(evt.victim)) {
            currentAttacker = evt.attacker;
        }
    }

    protected void OnBarrelFightComplete(BarrelFightCompleteEvent evt) {
        if (ConcernsMe(evt.victim)) {
            // The attacker is cleared only by a completion event for the same victim, whoever the
            // attacker was.
            currentAttacker = null;
        }
    }

    public GameObject currentAttacker { get; private set; }

    public bool Occupied {
        get {
            return currentAttacker != null;
        }
    }

    private bool ConcernsMe(GameObject target) {
        // A null victim never concerns this object; otherwise HasParent decides from the victim's
        // transform.
        return target != null && transform.HasParent(target.transform);
    }
}
