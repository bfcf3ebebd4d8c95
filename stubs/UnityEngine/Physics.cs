// Stand-in of the Unity engine: Physics queries (they find nothing), colliders with their bounds, Rigidbody keeping its values, Collision. Only what the game's scripts call.
using System;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

	public static partial class Physics
	{
		public const int DefaultRaycastLayers = -5;
		static readonly Vector3 defaultGravity = new Vector3(0f, -9.81f, 0f);

		public static Vector3 gravity { get; set; } = defaultGravity;

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			return false;
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			return false;
		}

		internal static void Reset() { gravity = defaultGravity; }
	}

	public partial class Collider : Component
	{
		public bool enabled { get; set; } = true;

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		// the world box around a local box, through the transform
		internal Bounds WorldBounds(Vector3 localCenter, Vector3 localSize)
		{
			Vector3 h = localSize * 0.5f;
			Vector3[] corners = new Vector3[8];
			for (int i = 0; i < 8; i++)
				corners[i] = localCenter + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z);
			return WorldBounds(corners);
		}

		internal Bounds WorldBounds(Vector3[] localPoints)
		{
			Vector3 lo = transform.TransformPoint(localPoints[0]), hi = lo;
			foreach (Vector3 local in localPoints) {
				Vector3 p = transform.TransformPoint(local);
				for (int a = 0; a < 3; a++) {
					lo[a] = Math.Min(lo[a], p[a]);
					hi[a] = Math.Max(hi[a], p[a]);
				}
			}
			return new Bounds((lo + hi) * 0.5f, hi - lo);
		}
	}

	public partial class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		public override Bounds bounds { get { return WorldBounds(center, size); } }
	}

	public partial class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;

		public override Bounds bounds {
			get {
				Vector3 s = transform.lossyScale;
				float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
				return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * r));
			}
		}
	}

	public partial class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public int direction { get; set; } = 1;

		public override Bounds bounds {
			get {
				Vector3 size = Vector3.one * (2f * radius);
				size[direction] = Math.Max(height, 2f * radius);
				return WorldBounds(center, size);
			}
		}
	}

	public partial class MeshCollider : Collider
	{
		public Mesh sharedMesh { get; set; }

		public override Bounds bounds {
			get {
				Vector3[] v = sharedMesh == null ? new Vector3[0] : sharedMesh.vertices;
				return v.Length == 0 ? base.bounds : WorldBounds(v);
			}
		}
	}

	public partial class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public Vector3 centerOfMass { get; set; }

		public Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		// forces change the velocity over one step (the frame loop runs one physics step a frame); nothing moves the body
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic) return;
			switch (mode) {
				case ForceMode.Force: velocity += force / mass * Time.deltaTime; break;
				case ForceMode.Acceleration: velocity += force * Time.deltaTime; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}

		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
		{
			AddForce(force, mode);
		}
	}

	public partial struct ContactPoint
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public Collider thisCollider { get; set; }
		public Collider otherCollider { get; set; }
	}

	public partial class Collision
	{
		public Collider collider { get; set; }
		public Vector3 relativeVelocity { get; set; }
		public ContactPoint[] contacts { get; set; } = new ContactPoint[0];

		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
	}
}
