using UnityEngine;

/// <summary>
/// Director for directing camera gameplay behaviours, like what view is shown depending on game situation etc.
/// </summary>



public class GameplayDirector : MonoBehaviour
{
	/// <summary>
	/// The camera layer the gameplay behaviours are faded on.
	/// </summary>
	[SerializeField]
	protected CameraLayer cameraLayer;

	[SerializeField]
	protected FollowRiverBehaviour navigationBehaviour;

	[SerializeField]
	protected AimingBehaviour shootingBehaviour;

	private CameraBehaviour currentBehaviour;

	/// <summary>
	/// LateUpdate is called every frame, if the Behaviour is enabled.
	/// </summary>
	protected void LateUpdate() 
	{
		DirectGameplayBehaviours();
	}

	/// <summary>
	/// Directs the gameplay behaviours.
	/// </summary>
	private void DirectGameplayBehaviours() 
	{
		// Get the player
		PlayerStateMonitor monitor = Hierarchy.GetComponentWithTag<PlayerStateMonitor>("Player");
		if (monitor == null)
			return;

		// Switch behaviours based upon the player state
		switch (monitor.currentState) 
		{
			// If the player is on combat mode, use the aiming behaviour
			case PlayerStateMonitor.PlayerState.COMBAT:
				SetBehaviour(shootingBehaviour);
				break;

			// If the player is on navigate mode, use the navigation behaviour
			case PlayerStateMonitor.PlayerState.NAVIGATION:
				SetBehaviour(navigationBehaviour);
				break;

		}
	}

	/// <summary>
	/// Sets the behaviour of the camera.
	/// </summary>
	/// <param name="behaviour">The camera behaviour to fade to.</param>
	private void SetBehaviour(CameraBehaviour behaviour) 
	{
		// Don't do anything if the same behaviour is already used
		if (behaviour == currentBehaviour)
			return;

		// Reset the aiming behaviour and the behaviour on the camera layer
		if (behaviour == shootingBehaviour) 
		{
			shootingBehaviour.ResetAim();
			cameraLayer.CrossFade(shootingBehaviour, 0.3f);
		}
		// Fade the behaviour of the camera layer
		else if (behaviour == navigationBehaviour) 
		{
			cameraLayer.CrossFade(navigationBehaviour, 0.6f);
		}
		// Update the current behaviour
		currentBehaviour = behaviour;
	}
};
