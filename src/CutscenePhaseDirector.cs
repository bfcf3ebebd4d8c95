/*
 * Keeps event behaviours in step with the interface screens. It listens for screens activating and
 * deactivating and passes each screen's name as the event id. On enable it also activates
 * behaviours whose screens are already active. On disable it unsubscribes and deactivates every
 * behaviour.
 */
using UnityEngine;

public class CutscenePhaseDirector : EventDirector {
	private InterfaceManager _interfaceManager;
	
	private InterfaceManager interfaceManager {
		get {
			if(_interfaceManager == null) {
				// Resolved lazily from the object tagged "Singletons" and cached on first use.
				_interfaceManager = Hierarchy.GetComponentWithTag<InterfaceManager>("Singletons");
			}
			
			return _interfaceManager;
		}
	}

	protected void OnEnable() {
		interfaceManager.onScreenActivated += OnScreenActivated;
		interfaceManager.onScreenDeactivated += OnScreenDeactivated;
		
		// Catches up on screens that became active before this director was enabled, since those
		// events were missed.
		foreach(var behaviour in behaviours) {
			if(interfaceManager.IsActive(behaviour.eventId)) {
				ActivateBehaviour(behaviour.eventId);
			}
		}
	}
	
	protected void OnDisable() {
		// Reads the backing field so disabling never triggers a lookup. If no manager was ever
		// resolved, nothing was subscribed.
		if(_interfaceManager == null) { return; }
		interfaceManager.onScreenActivated -= OnScreenActivated;
		interfaceManager.onScreenDeactivated -= OnScreenDeactivated;
		
		foreach(var behaviour in behaviours) {
			DeactivateBehaviour(behaviour.eventId);
		}
	}
	
	public void OnScreenActivated(InterfaceScreen screen) {
		ActivateBehaviour(screen.name);
	}
	
	public void OnScreenDeactivated(InterfaceScreen screen) {
		DeactivateBehaviour(screen.name);
	}
}
