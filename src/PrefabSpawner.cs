using UnityEngine;

/**
 * Spawn instantiates the prefab at the spawner's position and rotation and reports the instance
 * through onInstanceSpawned. A plain spawner leaves what it spawned: Remove does nothing here
 * (RemovablePrefabSpawner takes its instances away).
 */
public class PrefabSpawner : MonoBehaviour
{
	[SerializeField]
	protected GameObject prefab;

	public event System.Action<GameObject> onInstanceSpawned = delegate { };

	public void Spawn()
	{
		GameObject instance = (GameObject)Instantiate(prefab, transform.position, transform.rotation);
		onInstanceSpawned(instance);
	}

	public virtual void Remove()
	{
	}
}
