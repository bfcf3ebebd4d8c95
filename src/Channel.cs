using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// The volume of one kind of sound. Every AudioPlayer playing an asset of the channel multiplies its
// own volume by the channel's.
public class Channel : MonoBehaviour
{
	public enum Identifier
	{
		MUSIC,
		SFX,
		VOICES
	}

	private static Dictionary<Identifier, Channel> channels = new Dictionary<Identifier, Channel>();

	private float volume = 1f;

	public static Channel GetChannel(Identifier id)
	{
		Channel channel;

		if (!channels.TryGetValue(id, out channel) || channel == null)
		{
			GameObject container = new GameObject("Audio Channel: " + id);
			DontDestroyOnLoad(container);
			channel = container.AddComponent<Channel>();
			channels[id] = channel;
		}

		return channel;
	}

	// Setting the volume ends a fade under way.
	public float Volume
	{
		get { return volume; }
		set
		{
			StopAllCoroutines();
			volume = value;
		}
	}

	public void FadeVolume(float target, float seconds)
	{
		StopAllCoroutines();
		StartCoroutine(Fade(target, seconds));
	}

	// In real time: the result screen fades the channels while the game's time stands still.
	private IEnumerator Fade(float target, float seconds)
	{
		float from = volume;
		Timer timer = new Timer(seconds, true);
		while (timer)
		{
			yield return null;
			volume = Mathf.Lerp(from, target, timer.progress);
		}
		volume = target;
	}
}
