/*
 * One layer of the camera: its behaviours cross-fade, the new one in while all the others go out.
 */
using UnityEngine;

public class CameraLayer : CameraBehaviourGroup
{
	public void CrossFade(CameraBehaviour behaviour, float duration)
	{
		foreach (CameraState state in new System.Collections.Generic.List<CameraState>(cameraStates))
		{
			if (state.behaviour != behaviour)
				Blend(state.behaviour, 0, duration);
		}
		Blend(behaviour, 1, duration);
	}
}
