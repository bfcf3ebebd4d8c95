/*
 * Blends a behaviour in on its camera layer while the event named by its eventId is on, and out
 * again when it ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventDirector : MonoBehaviour
{
	[System.Serializable]
	public class EventBehaviour
	{
		public string eventId;
		public CameraBehaviour behaviour;
		public float blendInDuration = 0.4f;
		public float blendOutDuration = 0.4f;
	}

	[SerializeField]
	protected CameraLayer cameraLayer;

	[SerializeField]
	protected List<EventBehaviour> behaviours = new List<EventBehaviour>();

	public void ActivateBehaviour(string eventId)
	{
		foreach (EventBehaviour entry in behaviours)
		{
			if (entry.eventId == eventId)
				cameraLayer.Blend(entry.behaviour, 1, entry.blendInDuration);
		}
	}

	public void DeactivateBehaviour(string eventId)
	{
		foreach (EventBehaviour entry in behaviours)
		{
			if (entry.eventId == eventId)
				cameraLayer.Blend(entry.behaviour, 0, entry.blendOutDuration);
		}
	}
}
