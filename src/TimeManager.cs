using UnityEngine;
using System.Collections.Generic;

/**
 * Each owner sets one time scale modifier; Time.timeScale is their product, so removing one owner's
 * modifier leaves the others in force. An owner destroyed without removing its modifier (a pause
 * menu left by a level load) no longer counts; each level's StartFader sets the time scale back to 1
 * when it loads.
 */
public static class TimeManager
{
	private static Dictionary<Object, float> modifiers = new Dictionary<Object, float>();

	public static void AddTimeModifier(Object owner, float scale)
	{
		modifiers[owner] = scale;
		Apply();
	}

	public static void RemoveTimeModifier(Object owner)
	{
		modifiers.Remove(owner);
		Apply();
	}

	private static void Apply()
	{
		float scale = 1f;
		foreach (Object owner in new List<Object>(modifiers.Keys))
		{
			if (owner == null)
			{
				modifiers.Remove(owner);
			}
			else
			{
				scale *= modifiers[owner];
			}
		}
		Time.timeScale = scale;
	}
}
