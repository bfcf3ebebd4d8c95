using UnityEngine;

/**
 * Follows where the player aims: the main camera's forward ray. aimInfo is what that ray hits on
 * the aim layers, if anything; targetInfo is the valid target entity nearest the ray within
 * assistAngle degrees, with the direction to it from the camera and how well it is aimed at
 * (1 on the ray, 0 at the edge of the cone).
 */
public class PlayerTargeting : MonoBehaviour
{
	public struct TargetInfo
	{
		public Entity target;
		public Vector3 direction;
		public float accuracy;

		public bool HasTarget { get { return target != null; } }
	}

	[SerializeField]
	private LayerMask aimLayers = -1;

	[SerializeField]
	private float maxDistance = 200f;

	[SerializeField]
	private float assistAngle = 10f;

	[SerializeField]
	private Entity.Type[] targetTypes = { Entity.Type.ORC };

	public RaycastHit? aimInfo { get; private set; }

	public TargetInfo targetInfo { get; private set; }

	public Vector3 GetCurrentAimPosition()
	{
		if (aimInfo != null)
			return aimInfo.Value.point;

		Transform cam = Camera.main.transform;
		return cam.position + cam.forward * maxDistance;
	}

	protected void Update()
	{
		Transform cam = Camera.main.transform;

		RaycastHit hit;
		if (Physics.Raycast(cam.position, cam.forward, out hit, maxDistance, aimLayers))
			aimInfo = hit;
		else
			aimInfo = null;

		targetInfo = FindTarget(cam.position, cam.forward);
	}

	private TargetInfo FindTarget(Vector3 origin, Vector3 forward)
	{
		TargetInfo best = new TargetInfo();
		foreach (Entity.Type type in targetTypes)
		{
			foreach (Entity e in EntityManager.instance[type])
			{
				if (!e.IsValidTarget)
					continue;

				Vector3 toTarget = e.transform.position - origin;
				float angle = Vector3.Angle(forward, toTarget);
				if (toTarget.magnitude > maxDistance || angle > assistAngle)
					continue;

				float accuracy = 1f - angle / assistAngle;
				if (!best.HasTarget || accuracy > best.accuracy)
				{
					best.target = e;
					best.direction = toTarget.normalized;
					best.accuracy = accuracy;
				}
			}
		}
		return best;
	}
}
