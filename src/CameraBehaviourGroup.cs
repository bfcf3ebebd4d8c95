/*
 * A camera behaviour made of weighted behaviours. Each frame the weights move toward their targets
 * and the group's positioning is the weighted mean of what its weighted behaviours return; while
 * the weights add up to less than one, the camera's positioning so far keeps the rest.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraBehaviourGroup : CameraBehaviour, IEnumerable<CameraState>
{
	[SerializeField]
	protected List<CameraState> cameraStates = new List<CameraState>();

	private class Fade
	{
		public float from, to, duration;
		public Timer timer;
	}

	private Dictionary<CameraState, Fade> fades = new Dictionary<CameraState, Fade>();

	public CameraState this[CameraBehaviour behaviour]
	{
		get
		{
			foreach (CameraState state in cameraStates)
			{
				if (state.behaviour == behaviour)
					return state;
			}
			CameraState added = new CameraState(behaviour);
			cameraStates.Add(added);
			return added;
		}
	}

	public void Blend(CameraBehaviour behaviour, float weight, float duration)
	{
		CameraState state = this[behaviour];
		if (duration <= 0)
		{
			fades.Remove(state);
			state.weight = weight;
			return;
		}
		fades[state] = new Fade { from = state.weight, to = weight, duration = duration, timer = new Timer(duration) };
	}

	protected virtual void Update()
	{
		foreach (KeyValuePair<CameraState, Fade> pair in new List<KeyValuePair<CameraState, Fade>>(fades))
		{
			Fade fade = pair.Value;
			pair.Key.weight = Mathf.Lerp(fade.from, fade.to, fade.timer.progress);
			if (fade.timer.expired)
				fades.Remove(pair.Key);
		}
		ProcessChanges();
	}

	protected virtual void ProcessChanges()
	{
	}

	public override CameraPositioning GetPositionAndOrientation(CameraPositioning currentPositioning)
	{
		CameraPositioning mean = null;
		float total = 0;
		foreach (CameraState state in cameraStates)
		{
			if (state.weight <= 0 || state.behaviour == null)
				continue;
			CameraPositioning result = state.behaviour.GetPositionAndOrientation(new CameraPositioning(currentPositioning));
			total += state.weight;
			if (mean == null)
				mean = result;
			else
				mean.BlendTowards(result, state.weight / total);
		}
		if (mean != null)
			currentPositioning.BlendTowards(mean, Mathf.Clamp01(total));
		return currentPositioning;
	}

	public IEnumerator<CameraState> GetEnumerator()
	{
		return cameraStates.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}
}
