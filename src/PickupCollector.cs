/*
 * When something on the pickup layers enters the trigger, collects that pickup if it is not yet
 * collected. It broadcasts a CollectedEvent, starts health regeneration for health pickups and
 * plays the pickup's sequence.
 */
using UnityEngine;
using System.Collections;

public class PickupCollector : MonoBehaviour {
	
	[SerializeField] LayerMask pickupLayerMask;
	[SerializeField] Health health;
	[SerializeField] float regenTime;

	protected void OnTriggerEnter(Collider c) 
	{
		if (pickupLayerMask.Contains(c.gameObject.layer)) {
			var pickup = c.GetComponent<Pickup>();
			if(!pickup.pickedUp) {
				GameEvents.Invoke(new Pickup.CollectedEvent(pickup, gameObject));
				if(pickup.pickupType == Pickup.PickupType.health) {
					// Restarting by name drops any unfinished earlier regeneration, along with its
					// remaining health.
					StopCoroutine("HealthPickupSequence");
					StartCoroutine("HealthPickupSequence", pickup.pickupValue);
				}
				pickup.OnPickedUp();
				pickup.pickedUp = true;
			}
		}
	}

	IEnumerator HealthPickupSequence(float pickupValue) {
		Timer t = new Timer(regenTime);
		while(t) {
			// E.g. a value of 30 with regenTime 2 adds about 15 health per second.
			health.AddHealth(pickupValue*Time.deltaTime/regenTime);
			yield return null;
		}
	}
}
