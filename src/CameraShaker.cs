/*
 * Offsets a caller's camera position along its rotated up axis by shakeMagnitude, which each Shake
 * coroutine rewrites every frame until its timer ends and then zeroes; overlapping shakes share
 * that field.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CameraShaker : MonoBehaviour 
{
	public const float shakeAmplitude = .7f;

	public const float shakeDuration = 0.4f;

	private float shakeMagnitude;

	public int shocks = 5;

	public void Shake(float power)
	{
		Shake(power, shocks, shakeDuration);
	}

	public void Shake(float power, int shocks)
	{
		Shake(power, shocks, shakeDuration);
	}

	public void Shake(float power, int shocks, float shakeDuration)
	{
		StartCoroutine(ShakeIt(power, shocks, shakeDuration));
	}

	IEnumerator ShakeIt(float power, int shocks, float shakeDuration)
	{
		var timer = new Timer(shakeDuration);

		while(timer)
		{
			// The last factor fades the shake out: with power 1 at half progress this is 0.35
			// times the square wave.
			shakeMagnitude = shakeAmplitude * power * Math.SquareWave(timer.progress * shocks) * (1 - timer.progress);
			yield return null;
		}

		shakeMagnitude = 0;
	}

	public void GetPositionAndRotation(ref Vector3 position, ref Quaternion rotation)
	{
		var up = rotation * Vector3.up;
		position = position + up * shakeMagnitude;
	}
}
