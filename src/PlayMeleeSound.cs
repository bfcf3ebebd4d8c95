/*
 * PlaySword and PlayBash each play one random clip from their own list through the assigned
 * AudioPlayer.
 */
using UnityEngine;

public class PlayMeleeSound : MonoBehaviour {
	
	[SerializeField] AudioAsset[] swordSounds;
	[SerializeField] AudioAsset[] bashSounds;
	[SerializeField] AudioPlayer player;
	
	public void PlaySword() {
		player.PlayAsset(swordSounds[Random.Range(0,swordSounds.Length)]);
	}
	
	public void PlayBash() {
		player.PlayAsset(bashSounds[Random.Range(0,bashSounds.Length)]);
	}
	
}
