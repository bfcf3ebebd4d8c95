/*
 * Subscribes to gameplay events while enabled and turns those involving the player or companion
 * into HobbitAnalytics calls. Most are tagged with the distance fraction from a
 * PlayerDistanceTracker that is created anew on each enable. A barrel fight start stores a Timer
 * that the matching completion event reads, so completion expects a prior start for the player.
 */
using UnityEngine;

public class PlayerAnalytics : MonoBehaviour {
    Timer barrelFightTimer;

    PlayerDistanceTracker playerTracker;

    Entity _player;
    /// <summary>
    /// Looked up by the "Player" tag on first use and cached. It is queried again while no entity
    /// has been found.
    /// </summary>
    Entity player {
        get {
            if(_player == null) _player = Hierarchy.GetComponentWithTag<Entity>("Player");
            return _player;
        }
    }


    protected void OnEnable() {
        playerTracker = new PlayerDistanceTracker();

		GameEvents.Subscribe<ArrowFiredEvent>(OnArrowFired);
        GameEvents.Subscribe<EntityHitEvent>(OnEntityHit);
        GameEvents.Subscribe<BarrelFightStartEvent>(OnBarrelFightStart);
        GameEvents.Subscribe<BarrelFightCompleteEvent>(OnBarrelFightEnd);
		GameEvents.Subscribe<Pickup.CollectedEvent>(OnPickupCollected);
		GameEvents.Subscribe<Barrel.ResetEvent>(OnBarrelReset);
    }

    protected void OnDisable() {
		GameEvents.Unsubscribe<ArrowFiredEvent>(OnArrowFired);
        GameEvents.Unsubscribe<EntityHitEvent>(OnEntityHit);
        GameEvents.Unsubscribe<BarrelFightStartEvent>(OnBarrelFightStart);
        GameEvents.Unsubscribe<BarrelFightCompleteEvent>(OnBarrelFightEnd);
		GameEvents.Unsubscribe<Pickup.CollectedEvent>(OnPickupCollected);
        GameEvents.Unsubscribe<Barrel.ResetEvent>(OnBarrelReset);
    }

    void OnArrowFired(ArrowFiredEvent evt) {
        if(evt.arrow.ownerType == Entity.Type.PLAYER) {
            var gameplay = Hierarchy.GetComponentWithTag<GameplayBehaviour>("CameraControl");
			HobbitAnalytics.TrackArrowFired(gameplay.ZoomedIn, playerTracker.relativeDistanceTravelled, player.transform.position);
		}
	}

    /// <summary>
    /// The first branch covers player projectiles hitting elves or orcs; other victim types are
    /// ignored. Because of the else, the player-victim branch only runs for hits that are not
    /// player projectiles.
    /// </summary>
    void OnEntityHit(EntityHitEvent evt) {
        float progress = playerTracker.relativeDistanceTravelled;

        if(evt.hitData.offenderType == Entity.Type.PLAYER && evt.hitData.type == DamageType.PROJECTILE) {
            Vector3 pos = evt.hitData.victim.transform.position;
            switch(evt.hitData.victim.type) {
                case Entity.Type.ELF: HobbitAnalytics.TrackFriendlyHit(progress, pos); break;
                case Entity.Type.ORC: HobbitAnalytics.TrackEnemyHit(progress, pos); break;
            }
        } else
        if(evt.hitData.victim.type == Entity.Type.PLAYER) {
            Vector3 pos = player.transform.position;

            // A death is reported in addition to the damage-type event below, not instead of it.
            if(evt.hitData.result == HitData.ResultType.KILLED) {
				HobbitAnalytics.TrackPlayerDeath(progress, pos);
			}

			// Collisions send the damage amount as their value, while projectile hits send
			// progress.
			if(evt.hitData.type == DamageType.COLLISION) {
				HobbitAnalytics.TrackRockCollision(evt.hitData.amount, pos);
			} else if(evt.hitData.type == DamageType.PROJECTILE) {
				HobbitAnalytics.TrackPlayerHit(progress, pos);
			}
        }
    }

    void OnBarrelFightStart(BarrelFightStartEvent evt) {
        if(IsPlayer(evt.victim)) {
            barrelFightTimer = new Timer(evt.jumpDuration);
        }
    }

    void OnBarrelFightEnd(BarrelFightCompleteEvent evt) {
        if(IsPlayer(evt.victim)) {
            bool won = evt.type == BarrelFightCompleteEvent.Type.SUCCESSFULLY_DEFENDED;
            // Reports how far barrelFightTimer.time exceeds its duration, floored at 0. For
            // example, a duration of 0.5 and a time of 2.3 give 1.8.
            float duration = Mathf.Max(barrelFightTimer.time - barrelFightTimer.duration, 0f);
            HobbitAnalytics.TrackQuickTimeCompleted(won, duration, evt.victim.transform.position);
        }
    }

    void OnBarrelReset(Barrel.ResetEvent evt) {
        // Only companion barrels are reported, with their distance from the player at the moment
        // of reset.
        if(evt.barrel.GetComponent<Entity>().type == Entity.Type.COMPANION) {
            Vector3 barrelPos = evt.barrel.transform.position;
            float dist = Vector3.Magnitude(barrelPos - player.transform.position);
            HobbitAnalytics.TrackCompanionRespawn(dist, barrelPos);
        }
    }

    void OnPickupCollected(Pickup.CollectedEvent evt) {
        // Health is read after collection, so the value includes the pickup's effect if it has
        // already been applied.
        if(IsPlayer(evt.collector) && evt.pickup.pickupType == Pickup.PickupType.health) {
		    float health = player.GetComponentInChildren<Health>().health;
		    HobbitAnalytics.TrackPickupCollected(health, player.transform.position);
	    }
    }

    /// <summary>
    /// Searches the object and its parents, so a hit on a child collider of the player still
    /// counts.
    /// </summary>
    protected static bool IsPlayer(GameObject go) {
		Entity entity = go.GetComponentInParents<Entity>();
		return entity != null && entity.type == Entity.Type.PLAYER;
	}

}
