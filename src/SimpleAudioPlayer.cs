/*
 * Plays its serialized asset at the set volume while enabled and stops when disabled.
 */
using UnityEngine;

public class SimpleAudioPlayer : AudioPlayer {

    [SerializeField]
	AudioAsset asset;

    [SerializeField]
	float volume = 1.0f;

	protected void OnEnable()
	{
		PlayAsset(asset,volume);
	}

	protected void OnDisable()
	{
		Stop();
	}
}
