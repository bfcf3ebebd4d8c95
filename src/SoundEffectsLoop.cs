using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundEffectsLoop : MonoBehaviour {

	[System.Serializable]
	public class Effect
	{
		public AudioAsset[] assets;
		public float duration = 1.5f;
		public float variation = 0.3f;
	}

	[SerializeField]
	Effect[] effects;

	protected void OnEnable()
	{
		StopAllCoroutines();
		StartCoroutine(Play());
	}

	protected IEnumerator Play()
	{
		while(enabled) {
			// Blast at start so sound effects plays at time 0
			Vector3 pos = transform.position;

			// Which sound set to play
			Effect e = effects.Random();

			// Blast each sound in the set
			foreach(AudioAsset aa in e.assets) {
				AudioPlayer.Blast(aa, pos);
			}

			// Figure out the duration on which to play again
			float duration = e.duration + Random.value * e.variation;

			// Wait before playing next sound set
			yield return new WaitForSeconds(duration);
		}
	}

}
