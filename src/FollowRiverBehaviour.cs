/*
 * Places the camera behind the player along the smoothed river flow direction, held above the
 * water. The view tilts with the mouse position on screen. Horizontal tilt reaches up to 15
 * degrees at the screen edges and vertical tilt up to 5. The camera position itself does not move
 * with the mouse. Editor gizmos show the axes of the configured pose.
 */
using UnityEngine;

public class FollowRiverBehaviour : PlayerBehaviour {
	[SerializeField] private Vector3 offset = new Vector3(0, 5, -10);
	[SerializeField] private Vector3 lookOffset = new Vector3(0, 2.5f, 0);
	[SerializeField] private float directionLerpSpeed = 0.5f;
	/// <summary>
	/// Maps the mouse's distance from screen centre (0 to 1) to a tilt factor. The default curve is
	/// linear.
	/// </summary>
	[SerializeField] private AnimationCurve sensitivityCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
	
	private Vector3 currentForward;
	
	private bool firstTime = true;
	private float yaw;
	
	public override CameraPositioning GetPositionAndOrientation (CameraPositioning currentPositioning)
	{
		// When time is effectively stopped, the incoming positioning is returned unchanged, so the
		// camera freezes.
		if(player == null || Time.timeScale < 0.001f) return currentPositioning;
		
		var forward = player.riverDirection;
		// The first call snaps to the river direction. Later calls ease toward it at deltaTime *
		// directionLerpSpeed.
		currentForward = firstTime ? forward : Vector3.Lerp(currentForward, forward, Time.deltaTime * directionLerpSpeed);
		
		var system = new ReferenceSystem(player.transform.position, currentForward);
		currentPositioning.position = system.TransformPoint(offset);
		currentPositioning.position = ClampOnSurface(currentPositioning.position);
		var lookPoint = system.TransformPoint(lookOffset);
		
		// Maps the mouse position to the range -1 to 1 from the screen centre. A mouse at three
		// quarters of the width gives 0.5, which with the default curve tilts the view 7.5
		// degrees.
		var mouseX = Mathf.Clamp01(Input.mousePosition.x / Screen.width) * 2 - 1;
		var mouseY = Mathf.Clamp01(Input.mousePosition.y / Screen.height) * 2 - 1;
		var horizontalAngle = 15 * sensitivityCurve.Evaluate(Mathf.Abs(mouseX)) * Mathf.Sign(mouseX);
		var verticalAngle = 5 * sensitivityCurve.Evaluate(Mathf.Abs(mouseY)) * Mathf.Sign(mouseY);
		
		// Applies the mouse tilts around the frame's up and right axes on top of the base look at
		// lookPoint. Only the rotation changes.
		currentPositioning.rotation = Quaternion.AngleAxis(horizontalAngle, system.up) * Quaternion.AngleAxis(verticalAngle, system.right) * Quaternion.LookRotation(lookPoint - currentPositioning.position);
		currentPositioning.fieldOfView = 75;
		
		firstTime = false;
		
		return currentPositioning;
	}
	
	
	/// <summary>
	/// Uses the player's own forward rather than the river direction. The drawn axes show the
	/// configured pose, not the live one.
	/// </summary>
	protected void OnDrawGizmosSelected() {
		if(player == null) return;
		var t = player.transform;
		var system = new ReferenceSystem(t.position, t.forward);
		var posA = system.TransformPoint(offset);
		var posB = system.TransformPoint(lookOffset);
		var rot = Quaternion.LookRotation(posB - posA);
		
		Gizmos.color = Color.red;
		Gizmos.DrawRay(posA, rot * (Vector3.right * 1.0f));
		Gizmos.color = Color.green;
		Gizmos.DrawRay(posA, rot * (Vector3.up * 1.0f));
		Gizmos.color = Color.blue;
		Gizmos.DrawRay(posA, rot * (Vector3.forward * 1.0f));
		
		Gizmos.color = Color.red;
		Gizmos.DrawRay(posB, rot * (Vector3.right * 1.0f));
		Gizmos.color = Color.green;
		Gizmos.DrawRay(posB, rot * (Vector3.up * 1.0f));
		Gizmos.color = Color.blue;
		Gizmos.DrawRay(posB, rot * (Vector3.forward * 1.0f));
	}
	
	[ContextMenu("Configure from Scene Camera")]
	private void FromSceneCamera() {
	}
}
