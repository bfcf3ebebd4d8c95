/*
 * Puts the camera exactly at the pose of the transform found by a configured tag. It also sets the
 * field of view when a positive value is configured.
 */
using UnityEngine;

public class FollowTransformWithTagBehaviour : CameraBehaviour {
	[SerializeField] private string targetTransformTag;
	
	private Transform _trans;
	private Transform trans {
		get {
			if(_trans == null) {
				// Found by tag on first use and cached. If the object is missing, the lookup runs
				// again on later calls.
				_trans = Hierarchy.GetComponentWithTag<Transform>(targetTransformTag);
			}
			
			return _trans;
		}
	}
	
	[SerializeField] private float fieldOfView = -1;
	
	public override CameraPositioning GetPositionAndOrientation (CameraPositioning currentPositioning)
	{
		currentPositioning.position = trans.position;
		currentPositioning.rotation = trans.rotation;
		
		// Zero or negative, like the default -1, keeps the incoming field of view.
		if(fieldOfView > 0) {
			currentPositioning.fieldOfView = fieldOfView;
		}
		
		return currentPositioning;
	}
}
