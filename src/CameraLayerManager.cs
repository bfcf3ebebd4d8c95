/*
 * Weights each layer by its summed sub-state weights, in list order, keeping all the layers' total
 * at most one.
 */
using UnityEngine;

public class CameraLayerManager : CameraBehaviourGroup {

	protected override void ProcessChanges ()
	{
		base.ProcessChanges ();

		float remainder = 1.0f;

		foreach(CameraState state in cameraStates)
		{
			CameraLayer layer = (CameraLayer)state.behaviour;

			state.weight = 0.0f;

			if(remainder > 0)
			{
				foreach(CameraState subState in layer)
				{
					state.weight += subState.weight;
				}

				remainder -= state.weight;

				if(remainder < 0)
				{
					// E.g. 0.3 left and a sum of 0.5 gives a weight of 0.3.
					state.weight += remainder;
				}
			}
		}
	}
}
