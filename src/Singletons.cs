using UnityEngine;

/**
 * Keeps one object, tagged "Singletons" and kept across level loads, that holds one component of
 * each type asked for. GetInstance finds it by its tag, or creates it and the component when told
 * to create; otherwise a missing object or component gives null.
 */
public static class Singletons
{
	private const string TAG = "Singletons";

	private static GameObject holder;

	public static T GetInstance<T>(bool create = true) where T : Component
	{
		if (holder == null)
		{
			holder = GameObject.FindWithTag(TAG);
		}

		if (holder == null)
		{
			if (!create)
			{
				return null;
			}
			holder = new GameObject(TAG);
			holder.tag = TAG;
			Object.DontDestroyOnLoad(holder);
		}

		T instance = holder.GetComponent<T>();
		if (instance == null && create)
		{
			instance = holder.AddComponent<T>();
		}
		return instance;
	}
}
