/*
 * Turns two game events into AttackIndicator instances. A barrel fight against a companion spawns
 * one over the attacker after the jump delay, and aiming at a tree spawns one over the aiming root
 * at once. In both cases the indicator spawns only if the point lies in front of the camera.
 */
using System.Collections;
using UnityEngine;

public class AttackIndicatorSpawner : MonoBehaviour 
{
	[SerializeField]
	AttackIndicator AttackIndicatorPrefab;

	private void Start()
	{
		GameEvents.Subscribe<OnStartAiming>(DrawAimingIcon);
		GameEvents.Subscribe<BarrelFightStartEvent>(DoBarrelEvent);
	}

	private void OnDestroy()
	{
		GameEvents.Unsubscribe<OnStartAiming>(DrawAimingIcon);
		GameEvents.Unsubscribe<BarrelFightStartEvent>(DoBarrelEvent);
	}

	private void DoBarrelEvent(BarrelFightStartEvent evt)
	{
		if (evt.victim.GetComponentInParents<Entity>().type == Entity.Type.COMPANION)
		{
			Collider c = evt.attacker.GetComponentInChildren<Collider>();
			// The icon appears after evt.jumpDuration and lasts 10000 seconds, so it effectively
			// lives until its anchor transform is destroyed.
			StartCoroutine(SpawnImpl(c, Vector3.up * 2, 10000f, evt.jumpDuration));
		}
	}

	private IEnumerator SpawnImpl(Collider offenderCollider, Vector3 offset, float dur, float wait)
	{
		yield return new WaitForSeconds(wait);
		SpawnAt(offenderCollider, offset, dur);
	}

	private void SpawnAt(Collider offenderCollider, Vector3 offset, float dur)
	{
		// The visibility test uses the top centre of the collider bounds, but the indicator itself
		// anchors to the collider's transform plus offset.
		var targetPos = new Vector3(offenderCollider.bounds.center.x, offenderCollider.bounds.max.y, offenderCollider.bounds.center.z);
		var centeredDir = targetPos - Camera.main.transform.position;

		// The dot product of the unit direction with camera forward is positive only for points in
		// front of the camera, so anything behind the view gets no icon.
		float inViewRatio = Vector3.Dot(centeredDir.normalized, Camera.main.transform.forward);
		
		if (inViewRatio > 0)
		{
			var eventIndicator = Object.Instantiate(AttackIndicatorPrefab) as AttackIndicator;
			eventIndicator.Spawn(offenderCollider.transform, offset, dur);
		}
	}

	private void DrawAimingIcon(OnStartAiming evt)
	{
		if (evt.target.GetComponentInParents<Entity>().type ==  Entity.Type.TREE)
		{
			Collider c = evt.offenderRoot.GetComponentInChildren<Collider>();
			SpawnAt(c, Vector3.up * 2, evt.duration);
		}
	}
}
