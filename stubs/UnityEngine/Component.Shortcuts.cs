// Stand-in of the Unity engine: the legacy shortcut properties of Component and GameObject (each the GetComponent of its type). Only what the game's scripts call.

namespace UnityEngine
{
	public partial class Component
	{
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
	}

	public partial class GameObject
	{
		public Camera camera { get { return GetComponent<Camera>(); } }
	}
}
