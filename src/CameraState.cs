/*
 * Links a camera behaviour to a serialized weight kept between zero and one on every read and
 * write.
 */
using UnityEngine;

[System.Serializable]
public class CameraState
{
	public CameraBehaviour behaviour;
	
	[SerializeField]
	private float _weight=0.0f;

	internal CameraState(CameraBehaviour behaviour)
	{
		this.behaviour = behaviour;
	}
	public float weight
	{
		get{
			return Mathf.Clamp01(_weight);
		}
		set{
			_weight = Mathf.Clamp01(value);
		}
	}
}
