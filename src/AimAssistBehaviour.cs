/*
 * A camera behaviour that turns the view toward the player's aim target. If no TSMAimState is
 * found under the player, it looks straight along referenceTransform's forward. Otherwise, on each
 * call it eases the current look direction toward a goal. The goal is the target direction,
 * weighted by aimBehaviour's weight in aimController, or the reference forward when there is no
 * active target.
 */
using UnityEngine;

public class AimAssistBehaviour : PlayerBehaviour 
{	
	const float easingTowards	= 0.5f;
	const float easingAway		= 0.85f;

	[SerializeField]
	Transform referenceTransform;

	[SerializeField]
	CameraBehaviour aimBehaviour;

	[SerializeField]
	CameraBehaviourGroup aimController;

	TSMAimState aimState {
		get {
			RiverObject p = player;
			if(p != null)
				return p.GetComponentInChildren<TSMAimState>();
			return null;
		}
	}

	override public CameraBehaviour.CameraPositioning GetPositionAndOrientation (CameraBehaviour.CameraPositioning currentPositioning)
	{
		TSMAimState aimState = this.aimState;

		if(aimState == null) {
			currentPositioning.rotation = Quaternion.LookRotation(referenceTransform.forward);
		} else {
			PlayerTargeting.TargetInfo targetInfo	= aimState.targeting.targetInfo;
			bool hasTarget = aimState.isActive && targetInfo.HasTarget;

			Vector3 lookDir	= currentPositioning.rotation * Vector3.forward;
			float weight	= aimController[aimBehaviour].weight;
			float easing	= hasTarget ? targetInfo.accuracy * easingTowards : easingAway;

			Vector3 lerpedDir	= hasTarget ? Vector3.Lerp(lookDir, targetInfo.direction, weight) : referenceTransform.forward;
			// The easing is scaled by frame time, so it gives the same speed at any frame rate.
			// For example, accuracy 1 at 60 fps gives 0.5/60, so about 0.8% of the gap closes in
			// that frame.
			lerpedDir			= Vector3.Lerp(lookDir, lerpedDir, Time.deltaTime * easing);

			currentPositioning.rotation	= Quaternion.LookRotation(lerpedDir);
		}

		return currentPositioning;
	}
}
