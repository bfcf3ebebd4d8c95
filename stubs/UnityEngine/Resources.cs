// Stand-in of the Unity engine: Resources.Load, giving blank placeholders (a prefab that hands out any component asked of it, or a blank asset). Only what the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed partial class Resources
	{
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			bool prefab = systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject) || typeof(Component).IsAssignableFrom(systemTypeInstance);
			string key = prefab ? path : path + "|" + systemTypeInstance.FullName;
			Object found;
			if (!loaded.TryGetValue(key, out found) || !found)
			{
				string name = path.Substring(path.LastIndexOf('/') + 1);
				if (prefab)
				{
					GameObject go = new GameObject(name, false);
					go.isPlaceholder = true;
					found = go;
				}
				else
				{
					found = Placeholders.Blank(systemTypeInstance, 0) as Object;
					if (found == null)
						return null;
					found.name = name;
				}
				loaded[key] = found;
			}
			if (typeof(Component).IsAssignableFrom(systemTypeInstance))
				return ((GameObject)found).GetComponent(systemTypeInstance);
			return found;
		}

		internal static void Reset()
		{
			foreach (Object o in loaded.Values)
				o.destroyed = true;
			loaded.Clear();
		}
	}
}
