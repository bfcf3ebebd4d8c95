/*
 * Base for camera behaviours that work relative to the tagged player. The player is found once by
 * tag and cached. ReferenceSystem turns offsets into world positions in a frame with a flat
 * forward and world up. ClampOnSurface raises a point that sits too close above the water.
 */
using UnityEngine;

public abstract class PlayerBehaviour : CameraBehaviour {
	/// <summary>
	/// A horizontal frame. forward has its Y removed and is normalized, up is world up, and right
	/// is perpendicular to both. For a forward of (0,0,1), right is (1,0,0).
	/// </summary>
	protected struct ReferenceSystem {
		public Vector3 position;
		public Vector3 forward;
		public Vector3 up;
		public Vector3 right;
		
		public ReferenceSystem(Vector3 position, Vector3 forward) {
			this.position = position;
			
			this.forward = forward.FlattenY().normalized;
			this.up = Vector3.up;
			this.right = Vector3.Cross(this.up, forward).normalized;
		}
		
		public Vector3 TransformPoint(Vector3 point) {
			// x, y and z are measured along right, up and forward. The common offset (0,5,-10)
			// places a point 5 above the origin and 10 behind it.
			return position + point.x * right + point.y * up + point.z * forward;
		}
		
		/// <summary>
		/// Projects the point onto each axis and restores the sign from the dot product, giving the
		/// inverse of TransformPoint.
		/// </summary>
		public Vector3 InverseTransformPoint(Vector3 point) {
			var newPoint = point - position;
			var projectedZ = Vector3.Project(newPoint, forward);
			var projectedY = Vector3.Project(newPoint, up);
			var projectedX = Vector3.Project(newPoint, right);
			
			var signedX = projectedX.magnitude * Mathf.Sign(Vector3.Dot(projectedX, right));
			var signedY = projectedY.magnitude * Mathf.Sign(Vector3.Dot(projectedY, up));
			var signedZ = projectedZ.magnitude * Mathf.Sign(Vector3.Dot(projectedZ, forward));
			
			return new Vector3(signedX, signedY, signedZ);
		}
	}
	
	private RiverObject _player;
	protected RiverObject player { get { return _player ?? (_player = Hierarchy.GetComponentWithTag<RiverObject>("Player")); } }
	
	[SerializeField] protected float minWaterDistance = 1;
	
	protected Vector3 ClampOnSurface(Vector3 pos, int layerMask = -1) {
		// A negative layerMask, the default, means the Water layer only.
		var mask = layerMask < 0 ? (int)default(LayerMask).Add(new string[] { "Water" }) : layerMask;
		
		RaycastHit hit;
		
		// Casts straight down from 10 units above pos. Water more than 10 units above the point is
		// not found.
		if(Physics.Raycast(pos + Vector3.up * 10, Vector3.down, out hit, Mathf.Infinity, mask)) {
			var water = hit.point.y + minWaterDistance;
			// For example, a hit at y = 0 with minWaterDistance 1 lifts a point at y = 0.5 to y =
			// 1. Points already high enough, or with no water below, return unchanged.
			if(pos.y < water) {
				return new Vector3(hit.point.x, water, hit.point.z);
			}else {
				return pos;
			}
		}else {
			return pos;
		}
	}
}
