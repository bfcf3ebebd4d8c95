using UnityEngine;

/**
 * A floating object carried by the river. Besides floating, it reads the water under it: the
 * flow painted in the segment's mesh pushes it towards the flow times its speed (the river's speed
 * times speedMultiplier), riverDirection follows the river's course, and onSegmentChanged reports
 * each new segment it floats onto. Without water under it, it keeps the last direction.
 */
public class RiverObject : FloatingObject
{
	public float speedMultiplier = 1f;

	// How fast the velocity is brought to the flow's, per second.
	public float flowAdaptation = 1f;

	public System.Action<RiverSegment> onSegmentChanged = delegate { };

	public Rigidbody rigidBody { get; private set; }

	public Vector3 riverDirection { get; private set; }

	private River river;
	private RiverSegment segment;

	public float speed
	{
		get { return river == null ? 0f : river.speed * speedMultiplier; }
	}

	protected new void Awake()
	{
		base.Awake();
		rigidBody = rigidbody;
		riverDirection = transform.forward;
		river = Hierarchy.GetComponentWithTag<River>("River");
	}

	protected new void FixedUpdate()
	{
		base.FixedUpdate();

		Vector3? direction = River.RaycastHitToRiverDirection(surfaceInfo);
		if (direction != null)
			riverDirection = direction.Value;

		Vector3? flow = depth > 0f ? River.RaycastHitToFlowDirection(surfaceInfo) : null;
		if (flow != null)
		{
			Vector3 difference = flow.Value * speed - rigidBody.velocity;
			difference.y = 0f;
			rigidBody.AddForce(difference * flowAdaptation, ForceMode.Acceleration);
		}

		RiverSegment current = surfaceInfo.collider == null ? null : surfaceInfo.collider.GetComponentInParents<RiverSegment>();
		if (current != null && current != segment)
		{
			segment = current;
			onSegmentChanged(current);
		}
	}
}
