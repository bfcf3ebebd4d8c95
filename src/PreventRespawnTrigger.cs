/*
 * Registers this trigger as a respawn blocker on any Barrel found under an entity inside it, and
 * removes the registration when that entity leaves.
 */
using UnityEngine;

public class PreventRespawnTrigger : EntityTrigger {
	protected void OnEnable ()
    {
		onEntityEnter += OnEnter;
		onEntityExit += OnExit;
	}
	
	protected void OnDisable ()
    {
		onEntityEnter -= OnEnter;
		onEntityExit -= OnExit;
	}
	
	void OnEnter (Entity e)
    {
		var barrel = e.GetComponentInChildren<Barrel>();
		if (barrel != null)
			barrel.AddRespawnBlocker (this);
	}
	
	void OnExit (Entity e)
    {
		var barrel = e.GetComponentInChildren<Barrel>();
		if (barrel != null)
			barrel.RemoveRespawnBlocker (this);
	}
}
