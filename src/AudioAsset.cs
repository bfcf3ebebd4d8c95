using UnityEngine;

// A sound as authored: its clip, its volume and pitch, and the channel whose volume it follows.
public class AudioAsset : ScriptableObject
{
	public AudioClip clip;
	public float volume = 1f;
	public float pitch = 1f;
	public Channel.Identifier channel = Channel.Identifier.SFX;
}
