using UnityEngine;
using System.Collections;

/**
 * Counts from the moment it is made: game time (Time.time, slowed and stopped by the time scale),
 * or real time (Time.realtimeSinceStartup) when made with realtime. The timer is true while it
 * runs and false once expired; a default Timer has a zero duration and counts as expired.
 */
public struct Timer
{
	public readonly float duration;

	private readonly float start;
	private readonly bool realtime;

	public Timer(float duration, bool realtime = false)
	{
		this.duration = duration;
		this.realtime = realtime;
		start = Now(realtime);
	}

	// Seconds since the timer was made; goes on past the duration.
	public float time
	{
		get { return Now(realtime) - start; }
	}

	public float remaining
	{
		get { return duration - time; }
	}

	// From 0 to 1 over the duration.
	public float progress
	{
		get { return duration > 0f ? Mathf.Clamp01(time / duration) : 1f; }
	}

	public bool expired
	{
		get { return time >= duration; }
	}

	public Coroutine Wait()
	{
		return Coroutines.Run(WaitImpl(this));
	}

	public static implicit operator bool(Timer timer)
	{
		return !timer.expired;
	}

	private static IEnumerator WaitImpl(Timer timer)
	{
		while (timer)
		{
			yield return null;
		}
	}

	private static float Now(bool realtime)
	{
		return realtime ? Time.realtimeSinceStartup : Time.time;
	}
}
