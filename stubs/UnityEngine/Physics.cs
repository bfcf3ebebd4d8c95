// Stand-in of the Unity engine: ray and line casts against the colliders (meshes by their triangles, the rest by their bounds), bodies moved by their velocity (no collision response), Collision. Only what the game's scripts call.
using System;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

	public static partial class Physics
	{
		public const int DefaultRaycastLayers = -5;
		static readonly Vector3 defaultGravity = new Vector3(0f, -9.81f, 0f);

		public static Vector3 gravity { get; set; } = defaultGravity;

		// The nearest hit on an enabled collider of an active object whose layer is in the mask; a ray that starts inside a collider does not hit it.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			if (direction == Vector3.zero)
				return false;
			direction = direction.normalized;
			foreach (GameObject go in Runtime.objects)
			{
				if (go.destroyed || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
					continue;
				foreach (Component c in go.components)
				{
					Collider collider = c as Collider;
					RaycastHit hit;
					if (collider != null && collider.enabled && collider.Cast(origin, direction, out hit) && hit.distance <= distance && (!found || hit.distance < hitInfo.distance))
					{
						hitInfo = hit;
						found = true;
					}
				}
			}
			return found;
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(start, end - start, out hitInfo, Vector3.Distance(start, end), layerMask);
		}

		// One physics step (the frame loop runs one a frame, after FixedUpdate): each non-kinematic body falls if it uses gravity, loses speed by its drag and moves by its velocity.
		internal static void Simulate(float deltaTime)
		{
			foreach (GameObject go in Runtime.objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy)
					continue;
				foreach (Component c in go.components.ToArray())
				{
					Rigidbody body = c as Rigidbody;
					if (body == null || body.isKinematic)
						continue;
					if (body.useGravity)
						body.velocity += gravity * deltaTime;
					body.velocity *= Math.Max(0f, 1f - body.drag * deltaTime);
					go.transform.position += body.velocity * deltaTime;
				}
			}
		}

		internal static void Reset() { gravity = defaultGravity; }
	}

	public partial class Collider : Component
	{
		public bool enabled { get; set; } = true;

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		// A ray (unit direction) against the world bounds: where it enters them, with the normal of the face it enters by.
		internal virtual bool Cast(Vector3 origin, Vector3 direction, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Bounds b = bounds;
			float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
			int axis = 0;
			for (int a = 0; a < 3; a++) {
				if (direction[a] == 0f) {
					if (origin[a] < b.min[a] || origin[a] > b.max[a])
						return false;
					continue;
				}
				float t1 = (b.min[a] - origin[a]) / direction[a], t2 = (b.max[a] - origin[a]) / direction[a];
				if (Math.Min(t1, t2) > enter) {
					enter = Math.Min(t1, t2);
					axis = a;
				}
				exit = Math.Min(exit, Math.Max(t1, t2));
			}
			if (enter < 0f || enter > exit)
				return false;
			Vector3 normal = Vector3.zero;
			normal[axis] = direction[axis] > 0f ? -1f : 1f;
			hit.point = origin + direction * enter;
			hit.normal = normal;
			hit.distance = enter;
			hit.collider = this;
			return true;
		}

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

		// A ray (unit direction) against the mesh's front faces in world space: the nearest, with its triangle and barycentric coordinate.
		internal override bool Cast(Vector3 origin, Vector3 direction, out RaycastHit hit)
		{
			hit = new RaycastHit();
			if (sharedMesh == null)
				return false;
			Vector3[] v = sharedMesh.vertices;
			int[] tris = sharedMesh.triangles;
			for (int i = 0; i < v.Length; i++)
				v[i] = transform.TransformPoint(v[i]);
			bool found = false;
			for (int i = 0; i + 2 < tris.Length; i += 3) {
				Vector3 a = v[tris[i]], e1 = v[tris[i + 1]] - a, e2 = v[tris[i + 2]] - a;
				Vector3 p = Vector3.Cross(direction, e2);
				float det = Vector3.Dot(e1, p);
				if (det <= 1e-8f)
					continue;
				Vector3 s = origin - a;
				float u = Vector3.Dot(s, p) / det;
				Vector3 q = Vector3.Cross(s, e1);
				float w = Vector3.Dot(direction, q) / det;
				float t = Vector3.Dot(e2, q) / det;
				if (u < 0f || w < 0f || u + w > 1f || t < 0f || (found && t >= hit.distance))
					continue;
				found = true;
				hit.point = origin + direction * t;
				hit.normal = Vector3.Cross(e1, e2).normalized;
				hit.distance = t;
				hit.triangleIndex = i / 3;
				hit.barycentricCoordinate = new Vector3(1f - u - w, u, w);
				hit.collider = this;
			}
			return found;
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

		// forces change the velocity over one step (the frame loop runs one physics step a frame)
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
	}

	public partial class Collision
	{
		public Collider collider { get; set; }
		public Vector3 relativeVelocity { get; set; }
		public ContactPoint[] contacts { get; set; } = new ContactPoint[0];

		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
	}
}
