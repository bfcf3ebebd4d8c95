/*
 * Event data naming the aim target, the root of the aiming offender, and how long the aim lasts.
 */
using UnityEngine;

public struct OnStartAiming
{
	public readonly Transform target;
	public readonly Transform offenderRoot;
	public readonly float duration;
	
	public OnStartAiming(Transform target, Transform offenderRoot, float duration)
	{
		this.target = target;
		this.offenderRoot = offenderRoot;
		this.duration = duration;
	}
}
