using UnityEngine;

/// <summary>
/// Holds the camera at a stored position and rotation. It also sets the field of view when the
/// stored value is positive. FromCamera captures a camera's current pose into those fields.
/// </summary>
public class StaticCameraBehaviour : CameraBehaviour {
	[SerializeField] private Vector3 position;
	[SerializeField] private Quaternion rotation;
	[SerializeField] private float fieldOfView = -1;
	
	public override CameraPositioning GetPositionAndOrientation (CameraPositioning currentPositioning)
	{
		currentPositioning.position = position;
		currentPositioning.rotation = rotation;
		
		// Zero or negative, like the default -1, keeps the incoming field of view.
		if(fieldOfView > 0) {
			currentPositioning.fieldOfView = fieldOfView;
		}
		
		return currentPositioning;
	}

	protected override void FromCamera (Camera cam)
	{
		base.FromCamera(cam);
		this.position = cam.transform.position;
		this.rotation = cam.transform.rotation;
	}
}
