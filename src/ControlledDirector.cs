/*
 * Each LateUpdate, picks the camera behaviour that matches the tagged player's state. COMBAT
 * selects shooting and NAVIGATION selects navigation. Any other state leaves the current choice in
 * place. A switch carries the view angles over and cross-fades over 0.4 seconds.
 */
using UnityEngine;

public class ControlledDirector : MonoBehaviour {
	[SerializeField] protected CameraLayer cameraLayer;
	[SerializeField] protected GameplayBehaviour navigationBehaviour;
	[SerializeField] protected GameplayBehaviour shootingBehaviour;

	private GameplayBehaviour currentBehaviour;
	
	protected void LateUpdate() {
		DirectGameplayBehaviours();
	}

	private void DirectGameplayBehaviours() {
		var playerController = Hierarchy.GetComponentWithTag<PlayerStateMonitor>("Player");
		// With no tagged player there is no state to follow, so the current behaviour stays as it
		// is.
		if(playerController == null) {
			return;
		}
		
		switch(playerController.currentState) {
			case PlayerStateMonitor.PlayerState.COMBAT: {
				SetBehaviour(shootingBehaviour);
				break;
			}
			case PlayerStateMonitor.PlayerState.NAVIGATION: {
				SetBehaviour(navigationBehaviour);
				break;
			}
		}
	}
	
	private void SetBehaviour(GameplayBehaviour behaviour)
	{
		// Runs every frame, so this early return stops repeated cross-fades to a behaviour that is
		// already active.
		if(behaviour == currentBehaviour)
		{
			return;
		}
		
		// Copies the old behaviour's angles into the new one so the view does not jump. A null
		// current behaviour, as on the first switch, resets both angles to 0.
		behaviour.Recalibrate(currentBehaviour);
		currentBehaviour = behaviour;
		cameraLayer.CrossFade(currentBehaviour, 0.4f);
	}
}
