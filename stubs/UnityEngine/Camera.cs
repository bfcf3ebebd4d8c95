// Stand-in of the Unity engine: Camera (perspective projection from its transform, field of view and the screen size; renders nothing). Only what the game's scripts call.
using System;

namespace UnityEngine
{
	public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2 }

	public partial class Camera : Behaviour
	{
		float _aspect = -1f;

		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public int cullingMask { get; set; } = -1;
		public DepthTextureMode depthTextureMode { get; set; }

		public float aspect {
			get { return _aspect > 0f ? _aspect : (float)Screen.width / Screen.height; }
			set { _aspect = value; }
		}

		public static Camera main {
			get {
				foreach (Camera c in FindObjectsOfType(typeof(Camera)))
					if (c.enabled && c.gameObject.activeInHierarchy && c.tag == "MainCamera")
						return c;
				return null;
			}
		}

		// the camera rendering at the moment: nothing renders here
		public static Camera current { get { return null; } }

		public bool RenderToCubemap(RenderTexture cubemap, int faceMask) { return true; }

		float TanHalfFov { get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float t = TanHalfFov;
			return new Vector3((v.x / (v.z * t * aspect) + 1f) * 0.5f, (v.y / (v.z * t) + 1f) * 0.5f, v.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
	}
}
