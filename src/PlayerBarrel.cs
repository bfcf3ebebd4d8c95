/*
 * The player's barrel extends Barrel. Hits on the Surface layer cost health, and a death starts a
 * timed respawn. The R key requests a manual reset. Entering a segment with an unconnected exit
 * raises GameFinishedEvent. While dead, checkpoint tracking is paused, so a respawn returns to the
 * last checkpoint reached alive. Becoming stuck shows the respawn message.
 */
using System.Collections;
using UnityEngine;

public class PlayerBarrel : Barrel {

    [SerializeField]
    protected Health health;

    [SerializeField]
    private MonoBehaviour controls;

    private LayerMask damageLayers;

    private bool respawning;

    public const float RESPAWN_DURATION = 3f;

    protected void Awake() {
        base.Awake();
        damageLayers = new LayerMask().Add("Surface");
        // This handler is subscribed once in Awake and never removed.
        onBecameStuck += OnBecameStuck;
    }

    protected override void OnEnable() {
        base.OnEnable();
        health.onHit += OnHit;
        onSegmentChanged += OnSegmentChanged;
    }

    protected override void OnDisable() {
        base.OnDisable();
        health.onHit -= OnHit;
        onSegmentChanged -= OnSegmentChanged;
    }

    protected void Update() {
        base.Update();
        // Checkpoints stop updating while dead, so a respawn returns to the last checkpoint
        // reached alive.
        checkpointTracker.enabled = health.alive;
        if (PlayerInput.GetInput(PlayerInput.ButtonType.RESPAWN)) {
            ResetPlayer();
        }
    }

    protected override void OnBarrelHit(Collision c) {
        base.OnBarrelHit(c);
        if (damageLayers.Contains(c.gameObject.layer)) {
            GameEvents.Invoke(new PlayerHitObstacleEvent());
            float proj = Vector3.Project(c.relativeVelocity, rigidBody.velocity).magnitude;
            // Collision damage equals the impact speed along the barrel's own motion, with no
            // offender entity.
            health.Damage(DamageType.COLLISION, Entity.Type.NONE, proj);
        }
    }

    private void OnSegmentChanged(RiverSegment rs) {
        GameEvents.Invoke(new PlayerEnteredSegmentEvent(transform, rs));
        foreach (RiverConnectionPoint p in rs)
            if (p.type == RiverConnectionPoint.Type.OUT && p.connectedTo == null) GameEvents.Invoke(new GameFinishedEvent());
    }

    private void OnHit(HitData data) {
        if (data.result == HitData.ResultType.KILLED) {
            StartCoroutine(Respawn());
        }
    }

    private IEnumerator Respawn() {
        // The flag stops repeated KILLED hits from starting overlapping respawns.
        if (respawning) yield break;
        respawning = true;
        controls.enabled = false;
        // Controls stay disabled for the 3-second respawn delay.
        yield return new WaitForSeconds(RESPAWN_DURATION);
        ResetPlayer();
        health.Reset();
        controls.enabled = true;
        respawning = false;
    }

    private void OnBecameStuck() {
        Hierarchy.GetComponentWithTag<RespawnMessage>("RespawnMessage").show = true;
    }

    protected void ResetPlayer() {
        // A reset happens only with no blockers and while the barrel is flagged stuck; otherwise
        // this call does nothing.
        if (canRespawn && stuck) {
            Reset();
            GameEvents.Invoke(new PlayerRespawnedEvent(gameObject));
        }
    }

    /// <summary>
    /// Only the given object itself is checked, not its parents.
    /// </summary>
    public static bool IsPlayerRoot(GameObject go) {
        if (go == null) {
            return false;
        }
        return go.GetComponent<PlayerBarrel>() != null;
    }
}
