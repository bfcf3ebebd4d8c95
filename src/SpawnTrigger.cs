/*
 * On entity entry, calls either Spawn or Remove, chosen by mode, on each connected spawner.
 */
using UnityEngine;
using System.Linq;

public class SpawnTrigger : EntityTrigger
{
	private enum Mode { SPAWN, REMOVE };

	[SerializeField] PrefabSpawner[] connectedSpawners = new PrefabSpawner[0];
	[SerializeField] Mode mode;
	
	protected void OnEnable()
	{
		onEntityEnter += OnEntityEnter;
	}

	protected void OnDisable()
	{
		onEntityEnter -= OnEntityEnter;
	}

	protected void OnEntityEnter(Entity e)
	{
		// Acts only when the entering entity is the first one in insiders; any other entity
		// entering does nothing.
		if (e == insiders.FirstOrDefault())
		{
			foreach(PrefabSpawner ps in connectedSpawners)
			{
				switch (mode)
				{
					case Mode.SPAWN:
						ps.Spawn();
						break;
					case Mode.REMOVE:
						ps.Remove();
						break;
				}
			}
		}
	}
}
