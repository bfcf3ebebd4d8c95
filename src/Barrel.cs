/*
 * Handles a floating barrel's collisions, respawning and stuck detection. A 0.5 s cooldown
 * throttles collision handling, which picks light or heavy effects and sounds by impact speed.
 * Reset moves the barrel to its checkpoint, blinks it and clears stuck arrows, but only while no
 * respawn blockers are registered. The barrel blocks itself during cutscenes through events it
 * subscribes to while enabled. Every few seconds Update compares the current position with the
 * last sample; too little movement marks it stuck and may trigger a reset.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Barrel : RiverObject {

    /// <summary>
    /// Minimum seconds between two handled collisions.
    /// </summary>
    private const float COOLDOWN_TIME = 0.5f;
    private Timer cooldown;

    [SerializeField]
    private AudioAsset[] characterImpactSounds;

    [SerializeField]
    private AudioAsset[] barrelImpactSounds;

    [SerializeField]
    private AudioAsset[] characterHeavyImpactSounds;

    [SerializeField]
    private AudioAsset[] barrelHeavyImpactSounds;

    [SerializeField]
    private GameObject barrelImpactEffect;

    [SerializeField]
    private GameObject barrelSubtleImpactEffect;

    /// <summary>
    /// Raised before the barrel is moved, carrying the position and rotation it is about to take.
    /// </summary>
    public struct ResetEvent {
        public readonly Barrel barrel;
        public readonly Vector3 respawnPosition;
        public readonly Quaternion respawnRotation;
        public ResetEvent(Barrel barrel, Vector3 respawnPosition, Quaternion respawnRotation) {
            this.barrel = barrel;
            this.respawnPosition = respawnPosition;
            this.respawnRotation = respawnRotation;
        }
    }

    private LayerMask hitLayers = -1;

    protected CheckpointTracker checkpointTracker;

    [SerializeField]
    private bool respawnWhenStuck = true;

    private Timer stuckTimer;

    [SerializeField]
    private float stuckThreshold = 0.7f;

    [SerializeField]
    private float stuckSampleInterval = 3f;

    public System.Action onBecameStuck = delegate { };

    /// <summary>
    /// Components that veto respawning; AddRespawnBlocker ignores duplicates, so one
    /// RemoveRespawnBlocker call clears each blocker.
    /// </summary>
    private List<MonoBehaviour> respawnBlockers = new List<MonoBehaviour>();

    public bool canRespawn { get { return respawnBlockers.Count == 0; } }

    protected void Awake() {
        base.Awake();
        checkpointTracker = GetComponent<CheckpointTracker>();
    }

    protected virtual void OnEnable() {
        GameEvents.Subscribe<EnterCutsceneEvent>(OnEnterCutscene);
        GameEvents.Subscribe<ExitCutsceneEvent>(OnExitCutscene);
    }

    protected virtual void OnDisable() {
        GameEvents.Unsubscribe<EnterCutsceneEvent>(OnEnterCutscene);
        GameEvents.Unsubscribe<ExitCutsceneEvent>(OnExitCutscene);
    }

    private void OnEnterCutscene(EnterCutsceneEvent evt) {
        AddRespawnBlocker(this);
    }

    private void OnExitCutscene(ExitCutsceneEvent evt) {
        RemoveRespawnBlocker(this);
    }

    protected void OnCollisionEnter(Collision c) {
        // A handled hit restarts the cooldown, so contacts within 0.5 s of the last handled one
        // produce no effects.
        if (hitLayers.Contains(c.gameObject.layer) && cooldown.expired) {
            OnBarrelHit(c);
            cooldown = new Timer(COOLDOWN_TIME);
        }
    }

    protected virtual void OnBarrelHit(Collision c) {
        Vector3 pos = transform.position;
        // Squared relative speed from 0 to 5 maps to volume 0.3 to 1; e.g. speed 1.5 gives 2.25, t
        // = 0.45, volume 0.3 + 0.7 * 0.45 = 0.615.
        float volume = Mathf.Lerp(0.3f, 1.0f, Mathf.InverseLerp(0f, 5f, c.relativeVelocity.sqrMagnitude));
        // Only the part of the relative velocity along the barrel's own motion counts; below 2.5
        // the impact is treated as light.
        float proj = Vector3.Project(c.relativeVelocity, rigidBody.velocity).magnitude;
        if (proj < 2.5f) {
            Instantiate(barrelSubtleImpactEffect, c.contacts[0].point, Quaternion.LookRotation(rigidBody.velocity, c.contacts[0].normal));
            PlaySound(characterImpactSounds, pos, volume);
            PlaySound(barrelImpactSounds, pos, volume);
        }
        else {
            Instantiate(barrelImpactEffect, c.contacts[0].point, Quaternion.LookRotation(rigidBody.velocity, c.contacts[0].normal));
            PlaySound(characterHeavyImpactSounds, pos, volume);
            PlaySound(barrelHeavyImpactSounds, pos, volume);
        }
    }

    private void PlaySound(AudioAsset[] assets, Vector3 pos, float volume) {
        // Empty arrays and null entries play nothing; PickRandom's result is cast back to
        // AudioAsset.
        if (assets.Length > 0) {
            AudioAsset aa = (AudioAsset)assets.PickRandom();
            if (aa != null) {
                AudioPlayer.Blast(aa, pos, volume);
            }
        }
    }

    protected void Reset() {
        // Without a checkpoint tracker, or while any blocker is registered, Reset does nothing.
        if (checkpointTracker != null && canRespawn) {
            Vector3 pos = checkpointTracker.checkpoint.position;
            Quaternion rot = checkpointTracker.checkpoint.rotation;
            // Listeners receive the event before velocities and transform are changed.
            GameEvents.Invoke(new ResetEvent(this, pos, rot));
            rigidBody.velocity = Vector3.zero;
            rigidBody.angularVelocity = Vector3.zero;
            transform.position = pos;
            transform.rotation = rot;
            StartCoroutine(Flash());
            // Arrows stuck in the barrel are destroyed so they do not travel with it to the
            // checkpoint.
            RemoveArrows();
        }
    }

    private void RemoveArrows() {
        foreach (Arrow e in GetComponentsInChildren<Arrow>()) {
            Destroy(e.gameObject);
        }
    }

    private IEnumerator Flash() {
        Timer t = new Timer(1.5f);
        // With the 1.5 s timer, each blink interval is 0.15 s; the barrel is hidden whenever the
        // rounded interval index is odd.
        float interval = t.duration / 10f;
        while (t) {
            bool visible = Mathf.Round(t.time / interval) % 2 != 1;
            SetVisible(visible);
            // Renewing the cooldown every frame keeps impact effects silent while the barrel
            // blinks.
            cooldown = new Timer(COOLDOWN_TIME);
            yield return null;
        }
        SetVisible(true);
    }

    private void SetVisible(bool state) {
        foreach (Renderer r in GetComponentsInChildren<Renderer>()) {
            // Particle renderers are skipped so attached effects stay visible during the blink.
            if (r is ParticleSystemRenderer || r is ParticleRenderer) continue;
            r.enabled = state;
        }
    }

    public bool stuck { get; private set; }

    Vector3 lastTestPosition;

    protected void Update() {
        CheckStuck();
    }

    private void CheckStuck() {
        // A zero duration means sampling has not begun; the else branch records a start position
        // and arms the timer.
        if (stuckTimer.duration > 0f) {
            if (stuckTimer.expired) {
                Vector3 pos = transform.position;
                float dist = Vector3.SqrMagnitude(pos - lastTestPosition);
                // Squared distances are compared, so a threshold of 0.7 means moving less than
                // 0.49 squared units counts as stuck.
                bool testStuck = dist < stuckThreshold * stuckThreshold;
                if (testStuck && canRespawn && respawnWhenStuck) {
                    Reset();
                }
                // onBecameStuck fires only on the change from not stuck to stuck, not on each
                // stuck sample.
                if (stuck != testStuck) {
                    stuck = testStuck;
                    if (stuck) {
                        onBecameStuck();
                    }
                }
                lastTestPosition = pos;
                // The timer is re-armed with its own duration, so a stuckSampleInterval changed
                // later takes no effect.
                stuckTimer = new Timer(stuckTimer.duration);
            }
        }
        else {
            lastTestPosition = transform.position;
            stuckTimer = new Timer(stuckSampleInterval);
        }
    }

    public void AddRespawnBlocker(MonoBehaviour blocker) {
        if (!respawnBlockers.Contains(blocker)) {
            respawnBlockers.Add(blocker);
        }
    }

    public void RemoveRespawnBlocker(MonoBehaviour blocker) {
        // Removing a blocker that was never added changes nothing.
        respawnBlockers.Remove(blocker);
    }
}
