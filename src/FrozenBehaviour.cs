/*
 * Returns the incoming positioning with its position and rotation flags marked and no other
 * changes.
 */
using UnityEngine;

public class FrozenBehaviour : PlayerBehaviour {
	public override CameraPositioning GetPositionAndOrientation (CameraPositioning currentPositioning) {
		currentPositioning.MarkDirty(CameraPositioning.Type.Position | CameraPositioning.Type.Rotation);
		return currentPositioning;
	}
}
