/*
 * A trigger that, once per instance, reports the first player entity entering it, with this
 * object's name, the player's health and the collider position.
 */
using UnityEngine;

public class CheckpointAnalytics : MonoBehaviour {
    bool triggered;

    protected void OnTriggerEnter (Collider c) {
        if(triggered) return;

        Entity entity = c.GetComponentInParents<Entity>();
        if(entity != null && entity.type == Entity.Type.PLAYER) {
            float health = entity.GetComponent<Health>().health;
            HobbitAnalytics.TrackCheckpointReached(name, health, c.transform.position);
            triggered = true;
        }
    }

}
