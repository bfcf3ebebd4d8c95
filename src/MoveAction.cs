/*
 * Moves a transform to the target provider's transform, then matches its rotation, looping the
 * inherited animation from a random start while active. The action stays valid and incomplete
 * while position or rotation is outside its threshold.
 */
using UnityEngine;

public class MoveAction : AnimatedScriptedAction
{
    /// <summary>
    /// Position tolerance in world units, compared in squared form against sqrMagnitude.
    /// </summary>
    const float DISTANCE_THRESHOLD = 0.01f;
    /// <summary>
    /// Rotation tolerance in degrees, as returned by Quaternion.Angle.
    /// </summary>
    const float ANGLE_THRESHOLD = 0.1f;

    [SerializeField]
    private Transform moveTransform;

	[SerializeField]
	float moveSpeed = 3f;

    [SerializeField]
    float rotationSpeed = 10f;

    public override bool IsValid()
    {
        if (!base.IsValid())
            return false;

        Transform target = targetProvider.GetTarget();
        return !AtTarget(target) || !AtRotation(target);
    }

    bool AtTarget(Transform target)
    {
        return target != null && moveTransform != null
                && (moveTransform.position - target.position).sqrMagnitude <= DISTANCE_THRESHOLD * DISTANCE_THRESHOLD;
    }

    bool AtRotation(Transform target)
    {
        return target != null && Quaternion.Angle(moveTransform.rotation, target.rotation) <= ANGLE_THRESHOLD;
    }

    public override void Run()
    {
        base.Run();

        Transform target = targetProvider.GetTarget();
        if (!AtTarget(target))
        {
            Vector3 translation = target.position - moveTransform.position;
            Vector3 normalizedTranslation = translation.normalized;

            Vector3 scaledTranslation = normalizedTranslation * moveSpeed * Time.deltaTime;
            // The step is clamped to the remaining offset so the final frame lands exactly on
            // target; at speed 3 and 0.02 seconds the step is 0.06, but with 0.04 left it moves
            // 0.04.
            moveTransform.position += (scaledTranslation.sqrMagnitude > translation.sqrMagnitude) ? translation : scaledTranslation;

            // Forward is blended towards the travel direction by rotationSpeed times deltaTime
            // each frame, so the turn is gradual rather than instant.
            Vector3 flatForward = Math.FlattenY(Vector3.Lerp(moveTransform.forward, normalizedTranslation, rotationSpeed * Time.deltaTime));
            moveTransform.rotation = Quaternion.LookRotation(flatForward);
        }
        else if (!AtRotation(target))
        {
            // Rotation snaps to the target only after the position is within threshold.
            moveTransform.rotation = target.rotation;
        }
    }

	public override bool IsComplete()
	{
		Transform target = targetProvider.GetTarget();
        return target == null || AtTarget(target) && AtRotation(target);
	}

    protected override void OnActivate()
    {
        base.OnActivate();

        PlayAnimation();
        SetAnimationToRandomTime();
    }

    protected override void OnDeactivate()
    {
        base.OnDeactivate();

        StopAnimation();
    }
}
