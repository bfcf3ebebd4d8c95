// Stand-in of the Unity engine: GameObject (components, activation, tags, Find, messages). Only what the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed partial class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal Transform t;
		internal bool inScene;
		internal bool isPlaceholder;
		internal bool keepOnLoad;
		internal bool selfActive = true;
		string objectTag = "Untagged";

		public GameObject(string name) : this(name, true)
		{
		}

		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (Type type in components)
				AddComponent(type);
		}

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			this.inScene = inScene;
			t = new Transform();
			t.go = this;
			components.Add(t);
			if (inScene)
				Runtime.objects.Add(this);
		}

		public Transform transform
		{
			get { return t; }
		}

		public string tag
		{
			get { return objectTag; }
			set { objectTag = value ?? "Untagged"; }
		}

		/// <summary>
		/// A plain value with no range check, unlike Unity, which accepts only layers 0 to 31 and
		/// logs an error for any other value.
		/// </summary>
		public int layer { get; set; }

		public bool activeSelf
		{
			get { return selfActive; }
		}

		public bool activeInHierarchy
		{
			get
			{
				for (Transform p = t; p != null; p = p.parentT)
					if (!p.go.selfActive)
						return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (selfActive == value)
				return;
			bool before = activeInHierarchy;
			selfActive = value;
			if (inScene && before != activeInHierarchy)
				Runtime.ActivationChanged(this, !before);
		}

		public T AddComponent<T>()
		{
			return (T)(object)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform))
				return t;
			// Only the first type of each RequireComponent is added here, unlike Unity, which also
			// adds the second and third types the attribute can name.
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null)
					AddComponent(r.m_Type0);
			Component c = Runtime.NewComponent(this, componentType);
			Placeholders.Fill(c, 0);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && inScene && activeInHierarchy)
				Runtime.Wake(mb);
			return c;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c))
					return c;
			// On a placeholder object, a missing concrete component is added and returned here,
			// unlike Unity, which returns null when the object has no such component.
			if (isPlaceholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
				return AddComponent(type);
			return null;
		}

		public T[] GetComponents<T>()
		{
			return Cast<T>(GetComponents(typeof(T)));
		}

		public Component[] GetComponents(Type type)
		{
			List<Component> found = new List<Component>();
			foreach (Component c in components)
				if (type.IsInstanceOfType(c))
					found.Add(c);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			return (T)(object)GetComponentInChildren(typeof(T));
		}

		public Component GetComponentInChildren(Type type)
		{
			if (!activeInHierarchy)
				return null;
			Component c = GetComponent(type);
			if (c != null)
				return c;
			foreach (Transform child in t.children)
			{
				c = child.go.GetComponentInChildren(type);
				if (c != null)
					return c;
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return Cast<T>(GetComponentsInChildren(typeof(T), includeInactive));
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			List<Component> found = new List<Component>();
			Collect(type, includeInactive, found);
			return found.ToArray();
		}

		void Collect(Type type, bool includeInactive, List<Component> found)
		{
			if (!includeInactive && !activeInHierarchy)
				return;
			foreach (Component c in components)
				if (type.IsInstanceOfType(c))
					found.Add(c);
			foreach (Transform child in t.children)
				child.go.Collect(type, includeInactive, found);
		}

		static T[] Cast<T>(Component[] list)
		{
			T[] result = new T[list.Length];
			for (int i = 0; i < list.Length; i++)
				result[i] = (T)(object)list[i];
			return result;
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!Runtime.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Runtime.EngineError("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public static GameObject Find(string name)
		{
			if (name == null)
				return null;
			bool rooted = name.StartsWith("/");
			string path = rooted ? name.Substring(1) : name;
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			foreach (GameObject go in Runtime.objects)
			{
				if (go.destroyed || go.name != first || (rooted && go.t.parentT != null) || !go.activeInHierarchy)
					continue;
				if (slash < 0)
					return go;
				Transform found = go.t.Find(path.Substring(slash + 1));
				if (found != null && found.go.activeInHierarchy)
					return found.go;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			return FindGameObjectWithTag(tag);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Runtime.objects)
				if (!go.destroyed && go.objectTag == tag && go.activeInHierarchy)
					found.Add(go);
			return found.ToArray();
		}
	}
}
