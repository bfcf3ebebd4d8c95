// Stand-in of the Unity engine: blank assets for serialized fields that a scene would have filled (textures, materials, clips, styles, asset objects, serializable classes). Only what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Placeholders
	{
		/// <summary>
		/// Nesting limit for blank game classes: Unity's serializer allows ten levels, while this
		/// stub builds a Serializable game type only while depth is at most 7.
		/// </summary>
		const int MaxDepth = 7;
		static Dictionary<Type, FieldInfo[]> serialized = new Dictionary<Type, FieldInfo[]>();

		internal static bool IsEngine(Type t)
		{
			return t.Assembly == typeof(Object).Assembly;
		}

		static bool IsGame(Type t)
		{
			return t.Namespace == null || !t.Namespace.StartsWith("System");
		}

		// The fields scene loading sets in the game's own types: public or [SerializeField], not static, readonly or [NonSerialized].
		internal static FieldInfo[] Serialized(Type type)
		{
			FieldInfo[] found;
			if (serialized.TryGetValue(type, out found))
				return found;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object) && !IsEngine(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0 && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
						list.Add(f);
			return serialized[type] = list.ToArray();
		}

		internal static void Fill(object target, int depth)
		{
			foreach (FieldInfo f in Serialized(target.GetType()))
				if (f.GetValue(target) == null)
				{
					object blank = Blank(f.FieldType, depth + 1);
					if (blank != null)
						f.SetValue(target, blank);
				}
		}

		internal static object Blank(Type t, int depth)
		{
			if (t == typeof(string))
				return "";
			if (t.IsArray)
				return Array.CreateInstance(t.GetElementType(), new int[t.GetArrayRank()]);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return Activator.CreateInstance(t);
			if (t.IsValueType || t.IsInterface || t.IsAbstract || t == typeof(Object) || t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
				return null;
			if (t == typeof(Texture))
				t = typeof(Texture2D);
			if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null && t != typeof(Texture2D))
				return null;
			// Unity keeps an unassigned asset field null, but this stub fills it with a new asset
			// named placeholder.
			if (typeof(ScriptableObject).IsAssignableFrom(t))
			{
				ScriptableObject so = ScriptableObject.CreateInstance(t);
				so.name = "placeholder";
				return so;
			}
			if (typeof(Object).IsAssignableFrom(t))
			{
				Object asset = t == typeof(Texture2D) ? new Texture2D(1, 1) : (Object)Activator.CreateInstance(t, true);
				asset.name = "placeholder";
				return asset;
			}
			if (t == typeof(GUIStyle) || t == typeof(AnimationCurve) || (t.IsDefined(typeof(SerializableAttribute), false) && (IsEngine(t) || IsGame(t) && depth <= MaxDepth)))
			{
				object o = Activator.CreateInstance(t, true);
				if (!IsEngine(t))
					Fill(o, depth);
				return o;
			}
			return null;
		}
	}
}
