/*
 * Moves a projectile along its forward axis every physics step. It linecasts from the current
 * position to the next one, so a fast arrow cannot skip past a thin collider between steps. On a
 * hit it stops and announces the impact. It then damages any Health above the hit collider unless
 * that collider's object is a player barrel, and pushes a non-kinematic rigidbody. Finally it
 * either sticks into the collider or removes itself. A named AutoDestruct coroutine cleans up
 * arrows that linger, and Remove guards against running twice.
 */
using UnityEngine;
using System.Collections;

public class Arrow : MonoBehaviour {

    public LayerMask hitLayers;
    public LayerMask stickLayers = -1;

    public float speed = 200f;
    public float impactStrength = 5f;

    /// <summary>
    /// An arrow sticks only while fewer than this many Arrow components sit under the hit collider;
    /// with 10 already there, the new one is removed instead.
    /// </summary>
    protected int MAX_STUCK_ARROWS = 10;

    [SerializeField]
    private Transform unparentOnHit;

    public Transform trans { get; private set; }

    public Entity.Type ownerType { get; set; }

    public float damage { get; set; }

    private bool removing;

    protected void Awake() {
        trans = transform;
        // An arrow that never hits anything is removed after 10 seconds; starting it by name lets
        // HandleImpact and Remove stop it by that name.
        StartCoroutine("AutoDestruct", 10f);
    }

    protected void FixedUpdate() {
        Move();
    }

    private void Move() {
        // Step length is speed times the step time, e.g. 200 * 0.02 = 4 units per physics step.
        Vector3 pos = trans.position + trans.forward * speed * Time.deltaTime;
        RaycastHit hit;
        if (Physics.Linecast(trans.position, pos, out hit, hitLayers.value)) {
            HandleImpact(hit);
        }
        else {
            transform.position = pos;
        }
    }

    private void HandleImpact(RaycastHit hit) {
        // Disabling the component stops FixedUpdate, so the arrow stops moving; coroutines started
        // on it keep running.
        enabled = false;
        trans.position = hit.point;
        UnparentEffects();
        GameEvents.Invoke(new ArrowImpactEvent(this, hit.collider));
        Health health = hit.collider.GetComponentInParents<Health>();
        if (health != null && !PlayerBarrel.IsPlayerRoot(hit.collider.gameObject)) {
            health.Damage(DamageType.PROJECTILE, ownerType, damage);
        }
        Rigidbody rb = hit.collider.GetComponentInParents<Rigidbody>();
        if (rb != null && !rb.isKinematic) {
            rb.AddForceAtPosition(trans.forward * impactStrength, hit.point, ForceMode.VelocityChange);
        }
        if (stickLayers.Contains(hit.collider.gameObject.layer) && hit.collider.GetComponentsInChildren<Arrow>().Length < MAX_STUCK_ARROWS) {
            trans.parent = hit.collider.transform;
            // Blends only 20% toward facing into the surface, so the stuck arrow keeps most of its
            // flight angle.
            trans.rotation = Quaternion.Lerp(trans.rotation, Quaternion.LookRotation(-hit.normal), 0.2f);
            // Rigidbodies and colliders are destroyed so the stuck arrow simply follows its new
            // parent.
            DestroyPhysics();
            StopCoroutine("AutoDestruct");
            // Stuck arrows last 20 seconds from the moment of impact.
            StartCoroutine("AutoDestruct", 20f);
        }
        else {
            Remove();
        }
    }

    private IEnumerator AutoDestruct(float cleanupAfter) {
        yield return new WaitForSeconds(cleanupAfter);
        Remove();
    }

    public void Remove() {
        if (!removing) {
            removing = true;
            StopCoroutine("AutoDestruct");
            StartCoroutine(FadeAndDestroy());
        }
    }

    /// <summary>
    /// Effects are detached first so they survive when the arrow object is destroyed.
    /// </summary>
    private IEnumerator FadeAndDestroy() {
        UnparentEffects();
        Destroy(gameObject);
        yield break;
    }

    private void DestroyPhysics() {
        foreach (Rigidbody rb in GetComponentsInChildren<Rigidbody>()) {
            Destroy(rb);
        }
        foreach (Collider c in GetComponentsInChildren<Collider>()) {
            Destroy(c);
        }
    }

    private void UnparentEffects() {
        if (unparentOnHit != null && unparentOnHit.HasParent(trans)) {
            unparentOnHit.parent = null;
        }
    }
}
