using UnityEngine;
using System.Collections.Generic;

/**
 * A spawner that keeps the instances it spawned while enabled, and destroys those still there on
 * Remove.
 */
public class RemovablePrefabSpawner : PrefabSpawner
{
	private List<GameObject> instances = new List<GameObject>();

	protected void OnEnable()
	{
		onInstanceSpawned += Keep;
	}

	protected void OnDisable()
	{
		onInstanceSpawned -= Keep;
	}

	private void Keep(GameObject instance)
	{
		instances.Add(instance);
	}

	public override void Remove()
	{
		foreach (GameObject instance in instances)
		{
			if (instance != null)
				Destroy(instance);
		}
		instances.Clear();
	}
}
