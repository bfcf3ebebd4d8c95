using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/**
 * Special version of the spawner that delays the actual spawn to create a riverbend effect on the entrance
 */
public class CompanionSpawner : StartSpawner
{
	[SerializeField] 
	private GameObject graphicPrefab;

	[SerializeField] 
	private float minSpawnDelay;

	[SerializeField] 
	private float maxSpawnDelay;
	
	

	/** Private Methods ***************************************************************************/ 

	protected override void Spawn()
	{
		float spawnDelay = Random.Range(minSpawnDelay, maxSpawnDelay);
		StartCoroutine(SpawnDelayed(spawnDelay));
	}

	protected IEnumerator SpawnDelayed(float delay)
	{
		yield return new WaitForSeconds(delay);
		var root = (GameObject) Instantiate(playerPrefab, transform.position, transform.rotation);
		var graphic = (GameObject) Instantiate(graphicPrefab, transform.position, transform.rotation);
		graphic.transform.parent = root.transform;
	}
}
