/*
 * On GameFinishedEvent, cross-fades the camera layer to the configured behaviour over
 * blendInDuration. It is subscribed only while enabled.
 */
using UnityEngine;

public class GameFinishedDirector : MonoBehaviour {
	[SerializeField] protected CameraLayer cameraLayer;
	[SerializeField] protected CameraBehaviour behaviour;
	
	[SerializeField] protected float blendInDuration = 1.4f;
	
	// Binding to events

	protected void OnEnable() {
		GameEvents.Subscribe<GameFinishedEvent>(OnGameFinished);
	}

	protected void OnDisable() {
		GameEvents.Unsubscribe<GameFinishedEvent>(OnGameFinished);
	}

	private void OnGameFinished(GameFinishedEvent evt) {
		cameraLayer.CrossFade(behaviour, blendInDuration);
	}
}
