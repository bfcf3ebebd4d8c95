using System.Collections;
using UnityEngine;

// Plays an AudioAsset on the AudioSource of its object, at the asset's volume times the player's own
// (fadable) volume times the asset's channel volume. Blast plays a sound on an object of its own,
// which goes away once the sound has ended.
public class AudioPlayer : MonoBehaviour
{
	private AudioSource _source;

	private AudioAsset asset;

	private float volume = 1f;

	private bool blasted;

	public AudioSource source
	{
		get
		{
			if (_source == null)
			{
				_source = GetComponent<AudioSource>();

				if (_source == null)
					_source = gameObject.AddComponent<AudioSource>();
			}

			return _source;
		}
	}

	public bool isPlaying
	{
		get { return source.isPlaying; }
	}

	public static AudioPlayer Blast(AudioAsset asset)
	{
		return Blast(asset, Vector3.zero);
	}

	public static AudioPlayer Blast(AudioAsset asset, Vector3 position, float volume = 1f)
	{
		GameObject container = new GameObject("Audio: " + asset.name);
		container.transform.position = position;

		AudioPlayer player = container.AddComponent<AudioPlayer>();
		player.blasted = true;
		player.PlayAsset(asset, volume);

		return player;
	}

	public void PlayAsset(AudioAsset asset, float volume = 1f)
	{
		this.asset = asset;
		this.volume = volume;

		source.clip = asset.clip;
		source.pitch = asset.pitch;
		UpdateVolume();
		source.Play();
	}

	public void Stop()
	{
		source.Stop();
	}

	public Coroutine FadeVolume(float target, float duration)
	{
		StopAllCoroutines();
		return StartCoroutine(Fade(target, duration));
	}

	private IEnumerator Fade(float target, float duration)
	{
		float from = volume;
		Timer timer = new Timer(duration, true);
		while (timer)
		{
			yield return null;
			volume = Mathf.Lerp(from, target, timer.progress);
			UpdateVolume();
		}
		volume = target;
		UpdateVolume();
	}

	protected void Update()
	{
		if (asset == null)
			return;

		UpdateVolume();

		if (blasted && !source.isPlaying)
			Destroy(gameObject);
	}

	private void UpdateVolume()
	{
		source.volume = volume * asset.volume * Channel.GetChannel(asset.channel).Volume;
	}
}
