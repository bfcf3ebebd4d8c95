/*
 * Each PlayStep call plays one randomly chosen footstep clip at the assigned transform.
 */
using UnityEngine;

public class PlayFootstepSounds : MonoBehaviour {
	
	[SerializeField] AudioAsset[] footstep;
	[SerializeField] Transform trans;
	
	public void PlayStep() 
	{
		AudioPlayer.Blast(footstep[Random.Range(0,footstep.Length)], trans.position);
	}
}
