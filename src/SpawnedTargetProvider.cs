/*
 * Targets the latest instance reported by the PrefabSpawner on the same GameObject, so GetTarget
 * returns null until the first spawn. Removing the handler before adding it avoids a double
 * subscription when the component is enabled again.
 */
using UnityEngine;


public class SpawnedTargetProvider : TargetProvider
{
    private Transform spawnedObject;
    private PrefabSpawner _spawner;
    private PrefabSpawner spawner => _spawner ?? (_spawner = GetComponent<PrefabSpawner>());

    private void OnEnable()
    {
        spawner.onInstanceSpawned -= Spawned;
        spawner.onInstanceSpawned += Spawned;
    }

    private void OnDestroy()
    {
        spawner.onInstanceSpawned -= Spawned;
    }

    private void Spawned(GameObject go)
    {
        spawnedObject = go.transform;
    }

    public override Transform GetTarget()
    {
        return spawnedObject;
    }
}
