using UnityEngine;
using System.Collections.Generic;

/**
 * Finds components on the objects that carry a tag. Objects are tagged after the class they hold,
 * so the form without a tag looks for the tag named after the type.
 */
public static class Hierarchy
{
	public static T GetComponentWithTag<T>() where T : Component
	{
		return GetComponentWithTag<T>(typeof(T).Name);
	}

	public static T GetComponentWithTag<T>(string tag) where T : Component
	{
		foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag))
		{
			T component = go.GetComponent<T>();
			if (component != null)
			{
				return component;
			}
		}
		return null;
	}

	public static List<T> GetComponentsWithTag<T>(string tag) where T : Component
	{
		List<T> components = new List<T>();
		foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag))
		{
			components.AddRange(go.GetComponents<T>());
		}
		return components;
	}

	public static void SafeDestroy(Object obj)
	{
		if (obj != null)
		{
			Object.Destroy(obj);
		}
	}
}
