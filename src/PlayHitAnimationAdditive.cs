/*
 * On projectile or melee hits that don't kill, plays a random hit sound and blends the hit
 * animation in additively, layering it over whatever animation is already playing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class PlayHitAnimationAdditive : MonoBehaviour {

	const string HIT_ANIMATION = "NonCombatHit_Single";

	Animation anim;

	[SerializeField] List<AudioAsset> hitAudio;

	void Awake () {
		anim = GetComponent<AnimationProperties>().anim;
		GetComponent<Health>().onHit += OnHit;

		anim[HIT_ANIMATION].blendMode = AnimationBlendMode.Additive;
	}

	void OnHit(HitData d) {
		if(d.type == DamageType.PROJECTILE || d.type == DamageType.MELEE) {
			if(d.result != HitData.ResultType.KILLED) {
				PlayAnimation();
			}
		}
	}

	void PlayAnimation() {
		AudioPlayer.Blast(Collections.PickRandom<AudioAsset>(hitAudio),transform.position);
		StartCoroutine("BlendAnim");
	}

	IEnumerator BlendAnim() {
		anim.Blend(HIT_ANIMATION, 0.5f, 0.1f);
		// The blend holds until 90% of the clip has played, then fades back to zero weight over
		// 0.1 seconds.
		while(anim[HIT_ANIMATION].normalizedTime < 0.9f) {
			yield return null;
		}
		anim.Blend(HIT_ANIMATION, 0, 0.1f);
	}
}
