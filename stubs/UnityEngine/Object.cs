// Stand-in of the Unity engine: Object (names, ids, fake null, Destroy, Instantiate, Find, DontDestroyOnLoad) and HideFlags. Only what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	[Flags]
	public enum HideFlags
	{
		None = 0,
		HideInHierarchy = 1,
		HideInInspector = 2,
		DontSave = 4,
		NotEditable = 8,
		HideAndDontSave = 13
	}

	public partial class Object
	{
		static int lastId;
		int id = ++lastId;
		string objectName = "";
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public HideFlags hideFlags { get; set; }

		public int GetInstanceID()
		{
			return id;
		}

		public override string ToString()
		{
			if (destroyed)
				return "null";
			return name + " (" + GetType().FullName + ")";
		}

		public override bool Equals(object other)
		{
			return this == (other as Object) && (other == null || other is Object);
		}

		public override int GetHashCode()
		{
			return id;
		}

		public static bool operator ==(Object x, Object y)
		{
			if ((object)x == null)
				return (object)y == null || y.destroyed;
			if ((object)y == null)
				return x.destroyed;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static implicit operator bool(Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (obj)
				Runtime.QueueDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj)
				Runtime.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component)
				go = ((Component)target).gameObject;
			if ((object)go != null)
				go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object original)
		{
			return Clone(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, true, position, rotation);
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static T FindObjectOfType<T>()
		{
			return (T)(object)FindObjectOfType(typeof(T));
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Runtime.objects)
			{
				if (go.destroyed || !go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					found.Add(go);
				foreach (Component c in go.components)
					if (!c.destroyed && type.IsInstanceOfType(c))
						found.Add(c);
			}
			return found.ToArray();
		}

		// A GameObject (or a component's GameObject) is copied with its children: new objects, each component a new instance
		// with its serialized fields copied and references into the copied tree pointing at the copies; then Awake and OnEnable.
		static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (!original)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject;
			if ((object)source == null && original is Component)
				source = ((Component)original).go;
			if ((object)source == null)
			{
				// Unlike Unity, which copies the serialized data of an object that is not a
				// GameObject or component, this copies it member by member, so arrays, lists and
				// other referenced objects stay shared with the original.
				Object copy = (Object)original.MemberwiseClone();
				copy.id = ++lastId;
				copy.destroyed = false;
				copy.objectName = original.objectName + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree(source, null, map);
			root.name = source.name + "(Clone)";
			root.t.localPosition = place ? position : source.t.position;
			root.t.localRotation = place ? rotation : source.t.rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, map, 0);
			if (root.activeInHierarchy)
				Runtime.ActivationChanged(root, true);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name, true);
			go.tag = source.tag;
			go.layer = source.layer;
			go.selfActive = source.selfActive;
			map[source] = go;
			map[source.t] = go.t;
			go.t.localPosition = source.t.localPosition;
			go.t.localRotation = source.t.localRotation;
			go.t.localScale = source.t.localScale;
			if (parent != null)
			{
				go.t.parentT = parent;
				parent.children.Add(go.t);
			}
			foreach (Component c in source.components)
			{
				if (c is Transform)
					continue;
				Component copy = Runtime.NewComponent(go, c.GetType());
				if (c is Behaviour)
					((Behaviour)copy).isEnabled = ((Behaviour)c).isEnabled;
				map[c] = copy;
			}
			foreach (Transform child in source.t.children)
				CopyTree(child.go, go.t, map);
			return go;
		}

		static Dictionary<Type, FieldInfo[]> copied = new Dictionary<Type, FieldInfo[]>();

		// The engine's own components keep all their state; the game's keep what is serialized.
		static FieldInfo[] CopiedFields(Type type)
		{
			FieldInfo[] found;
			if (copied.TryGetValue(type, out found))
				return found;
			List<FieldInfo> list = new List<FieldInfo>(Placeholders.Serialized(type));
			for (Type t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(ScriptableObject) && t != typeof(Object); t = t.BaseType)
				if (Placeholders.IsEngine(t))
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						list.Add(f);
			return copied[type] = list.ToArray();
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
		{
			foreach (FieldInfo f in CopiedFields(from.GetType()))
			{
				object value;
				if (CopyValue(f.GetValue(from), Placeholders.IsEngine(f.DeclaringType), map, depth, out value))
					f.SetValue(to, value);
			}
		}

		// False when the value is not one the engine would copy: the copy keeps its own.
		static bool CopyValue(object v, bool engine, Dictionary<Object, Object> map, int depth, out object result)
		{
			result = v;
			if (v == null || v is string || v.GetType().IsValueType)
				return true;
			Object o = v as Object;
			if ((object)o != null)
			{
				Object mapped;
				if (map.TryGetValue(o, out mapped))
					result = mapped;
				return true;
			}
			Type t = v.GetType();
			if (t.IsArray && t.GetArrayRank() == 1)
			{
				Array a = (Array)v;
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object item;
					if (CopyValue(a.GetValue(i), engine, map, depth, out item))
						copy.SetValue(item, i);
				}
				result = copy;
				return true;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object element in (IList)v)
				{
					object item;
					copy.Add(CopyValue(element, engine, map, depth, out item) ? item : null);
				}
				result = copy;
				return true;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && depth < 7 && (t.Namespace == null || !t.Namespace.StartsWith("System")))
			{
				object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				CopyFields(v, copy, map, depth + 1);
				result = copy;
				return true;
			}
			return engine;
		}
	}
}
