/*
 * Drives a ranged attack. Each Run turns moveTransform toward the target's collider centre and, if
 * no shot is in progress, starts the Shoot coroutine. That coroutine aims for a random time,
 * predicts where the target will be, spawns an arrow at the "Arrow" limb, then plays the reload
 * animation before another shot may start. The action is complete as soon as the target provider
 * returns no target.
 */
using UnityEngine;

public class ShootAction : AnimatedScriptedAction
{
	[SerializeField]
	private Transform moveTransform;
 
    [SerializeField]
    private WeaponSwitcher weaponSwitcher;

    [SerializeField]
    private GameObject arrowPrefab;

    [SerializeField]
    private LayerMask hitLayers;

    [SerializeField]
    private AnimationClip aimUpAnimationClip;

    [SerializeField]
    private AnimationClip reloadUpAnimationClip;

    [SerializeField]
    private AnimationClip aimDownAnimationClip;

    [SerializeField]
    private AnimationClip reloadDownAnimationClip;

    [SerializeField]
	private AudioAsset[] sounds;

    [SerializeField]
    private float rotationSpeed = 10f;

    [SerializeField]
    private float aimHeight = 0.6f;

    [SerializeField]
    private float damage = 5f;

    [SerializeField]
    private float minWaitTime = 0.5f;

    [SerializeField]
    private float maxWaitTime = 2f;

    [SerializeField]
    private float shootUpDegrees = 40f;

    [SerializeField]
    private float shootDownDegrees = -40f;

    [SerializeField]
    private float reloadArrowRespawnTime = 0.5f;

    [SerializeField]
    private float backToIdleFadeTime = 0.4f;

    private LimbLookup limbLookup;

    /// <summary>
    /// Calls GetTarget on every access, so providers that recompute on each call do so here too.
    /// </summary>
    private bool hasValidTarget => targetProvider != null && targetProvider.GetTarget() != null;

    private bool isShooting;

    private void Awake()
    {
        limbLookup = transform.GetComponentInParents<LimbLookup>();
    }

    public override bool IsValid()
    {
        return hasValidTarget;
    }

    public override void Run()
    {
        base.Run();

        Transform target = targetProvider.GetTarget();
        if (target != null)
        {
            Vector3 targetPosition = target.position;
            Vector3 colliderCenterOffset = Vector3.zero;
            // Adding the capsule centre makes rotation and aiming go for the body's middle rather
            // than its pivot; without a capsule the pivot is used.
            CapsuleCollider targetCollider = target.gameObject.GetComponentInChildren<CapsuleCollider>();
            if (targetCollider != null)
                colliderCenterOffset = targetCollider.center;
            RotateToTarget(targetPosition + colliderCenterOffset);

            if (!isShooting)
                StartCoroutine(Shoot(target, colliderCenterOffset));
        }
    }

    private void RotateToTarget(Vector3 targetPosition)
    {
		Vector3 dirvec = targetPosition - moveTransform.position;
		Vector3 normalizedDirvec =  dirvec.normalized;
		// Each frame moves the facing a fraction rotationSpeed * deltaTime of the way toward the
		// target. With 10 and a 0.02 s frame, that is 20% of the remaining difference, and
		// Vector3.Lerp caps the fraction at 1 on long frames.
		Vector3 newforward = Math.FlattenY(Vector3.Lerp(moveTransform.forward, normalizedDirvec, rotationSpeed * Time.deltaTime));
		moveTransform.rotation = Quaternion.LookRotation(newforward);
    }

    public override bool IsComplete()
    {
        if (!hasValidTarget)
        {
            // Clears the aim poses so the character does not stay drawn once the target is gone.
            animationPlayer.Blend(aimUpAnimationClip.name, 0f);
            animationPlayer.Blend(aimDownAnimationClip.name, 0f);
        }

        return !hasValidTarget;
    }

    private System.Collections.IEnumerator Shoot(Transform target, Vector3 targetPositionOffset)
    {
        isShooting = true;
        weaponSwitcher.State = WeaponSwitcher.DisplayState.RANGED;

        // Wait to shoot
        Timer t = new Timer(Random.Range(minWaitTime, maxWaitTime));
        GameEvents.Invoke(new OnStartAiming(target, moveTransform, t.duration));
        System.Func<Vector3> targetingFunction = () =>
        {
            // Unity's null check also catches a destroyed target, which then yields Vector3.zero.
            return target == null ? Vector3.zero : target.position + targetPositionOffset;
        };
        Vector3 targetStartPos = targetingFunction();


        // Elevation to the target sets the mix: 1 plays only the aim-up clip and 0 only the
        // aim-down clip.
        float blend = GetBlendFactor(transform.position, targetStartPos, shootDownDegrees, shootUpDegrees);
        animationPlayer.Blend(aimUpAnimationClip.name, blend);
        animationPlayer.Blend(aimDownAnimationClip.name, 1 - blend);
        if (sounds.Length > 0)
        {
            AudioPlayer.Blast(sounds.Random(), transform.position);
        }
        while (t)
        {
            yield return null;
        }

        // Take final position to shoot at:
        Vector3 targetEndPos = targetingFunction();

        // Shoot arrow
        if (target != null)
        {
            // The same reduced speed feeds the intercept and is written to the new arrow, so the
            // prediction matches its flight.
            float arrowSpeed = arrowPrefab.GetComponent<Arrow>().speed*0.2f;
            // Average target velocity over the aiming time. For example, moving 3 units during a
            // 1.5 s wait gives 2 units per second.
            Vector3 targetSpeed = (targetEndPos - targetStartPos) / t.duration;
            Vector3 aimPos = Math.FirstOrderIntercept(
                limbLookup.GetLimb("Arrow").position,
                Vector3.zero,
                arrowSpeed,
                targetEndPos,
                targetSpeed)
                + Vector3.up * aimHeight * Random.value;

            GameObject go = (GameObject)GameObject.Instantiate(
                arrowPrefab,
                limbLookup.GetLimb("Arrow").position,
                Quaternion.LookRotation(aimPos - limbLookup.GetLimb("Arrow").position)
            );

            Arrow arrow = go.GetComponent<Arrow>();
            arrow.damage = damage;
            arrow.hitLayers = hitLayers;
            var ownerEntity = this.gameObject.GetComponentInParents<Entity>();
            // Without an owning Entity, the type field gets -1 cast to Entity.Type.
            arrow.ownerType = ownerEntity == null ? (Entity.Type) (-1) : ownerEntity.type;
            arrow.speed = arrowSpeed;
            GameEvents.Invoke(new ArrowFiredEvent(arrow, target));
            
            weaponSwitcher.State = WeaponSwitcher.DisplayState.RANGEDNOPROJECTILE;
        }

        animationPlayer.Blend(aimUpAnimationClip.name, 0);
        animationPlayer.Blend(aimDownAnimationClip.name, 0);

        // The reload clips reuse the target position measured at the start of aiming.
        blend = GetBlendFactor(transform.position, targetStartPos, shootDownDegrees, shootUpDegrees);
        animationPlayer.Blend(reloadUpAnimationClip.name, blend);
        animationPlayer.Blend(reloadDownAnimationClip.name, 1 - blend);


        bool blendToIdle = false;
        // The reload phase lasts as long as the aim-up reload clip. Near its end the weapon shows
        // its projectile again, and the aim poses are blended back in once.
        t = new Timer(reloadUpAnimationClip.length);
        while (t)
        {
            if (t.remaining < reloadArrowRespawnTime)
            {
                weaponSwitcher.State = WeaponSwitcher.DisplayState.RANGED;
            }
            if (t.remaining < backToIdleFadeTime && !blendToIdle)
            {
                blend = GetBlendFactor(transform.position, targetStartPos, shootDownDegrees, shootUpDegrees);
                animationPlayer.Blend(aimUpAnimationClip.name, blend);
                animationPlayer.Blend(aimDownAnimationClip.name, 1 - blend);
                blendToIdle = true;
            }
            yield return null;
        }
        // Cleared only after the reload, so Run cannot start a second shot earlier.
        isShooting = false;
    }

    /// <summary>
    /// Returns where the elevation angle from origin to target falls between minAngle and maxAngle,
    /// as 0 to 1. With -40 and 40, a target 10 up and 10 away is 45°, clamped to 40, giving 1. A
    /// level target gives 0°, giving 0.5.
    /// </summary>
    private float GetBlendFactor(Vector3 origin, Vector3 target, float minAngle, float maxAngle)
    {
        Vector3 direction = target - origin;
        float y = direction.y;
        direction.y = 0; float x = direction.magnitude;
        float angle = Mathf.Rad2Deg * Mathf.Atan2(y, x);
        angle = Mathf.Clamp(angle, minAngle, maxAngle);
        float range = maxAngle - minAngle;
        return Mathf.Clamp01((angle - minAngle) / range);
    }
}
