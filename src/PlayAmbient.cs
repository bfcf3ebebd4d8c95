/*
 * Starts its audio player on the chosen asset when the object starts.
 */
using UnityEngine;

public class PlayAmbient : MonoBehaviour
{
	public AudioPlayer audioPlayer;
	public AudioAsset audioAsset;

	// Use this for initialization
	void Start ()
	{
		audioPlayer.PlayAsset(audioAsset);
	}

	public void FadeIn(float to, float duration)
	{
	}
}
