/*
 * Listens to health only while enabled. After a killing hit it waits delay seconds, creates a
 * ragdoll aligned to the root and destroys the root.
 */
using UnityEngine;
using System.Collections;

public class RagdollOnDeath : MonoBehaviour {
	
	[SerializeField] Health health;
	[SerializeField] GameObject root;
	[SerializeField] GameObject ragdoll;
	[SerializeField] float delay = 1;
	
	protected void OnEnable() {
		health.onHit += OnHit;
	}
	
	protected void OnDisable() {
		health.onHit -= OnHit;
	}
	
	void OnHit(HitData data) {
		if (data.result == HitData.ResultType.KILLED) {
			StartCoroutine(Run());
		}
	}
	
	IEnumerator Run() {
		
		yield return new WaitForSeconds(delay);
		
		Ragdoll.CreateAlignedRagdoll(root,ragdoll);
		
		Destroy(root);
	}
}
