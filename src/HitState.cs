/*
 * Plays a reaction animation each time the linked Health reports a hit, and reports itself valid
 * only while that animation runs. The offender type in the hit data decides between a dodge clip
 * and a hit clip. Dodges also raise an AttackDodgedEvent. The clip is picked at random from the
 * matching array.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HitState : State
{
    [SerializeField]
    protected Animation animationPlayer;
    [SerializeField]
    protected AnimationClip[] hitAnimationClips;
    [SerializeField]
    protected AnimationClip[] dodgeAnimationClips;
    [SerializeField]
    protected List<Entity.Type> dodgeHitsFromTypes;

    [SerializeField]
    private Health health;

    /// <summary>
    /// Set true when a reaction starts and false once its clip length has passed; IsValid returns
    /// it directly.
    /// </summary>
    private bool playing;

    #region Unity Methods
    private void OnEnable()
    {
        health.onHit += GotHit;
    }

    private void OnDisable()
    {
        health.onHit -= GotHit;
    }
    #endregion

    private void GotHit(HitData data) {
        StopCoroutine("PlayHitAnimation");
        StartCoroutine("PlayHitAnimation", data);
    }

    private IEnumerator PlayHitAnimation(HitData data) {
        playing = true;

        bool isDodging = dodgeHitsFromTypes.Contains(data.offenderType);

        if (isDodging) {
            GameEvents.Invoke(new AttackDodgedEvent(data.offenderType, transform.GetComponentInParents<Entity>()));
        }

        AnimationClip[] animationClips = isDodging ? dodgeAnimationClips : hitAnimationClips;
        // The integer Range excludes its maximum, so with 3 clips the index is 0, 1 or 2; an empty
        // array gives index 0 and fails on access.
        int index = UnityEngine.Random.Range(0, animationClips.Length);
        AnimationClip clip = animationClips[index];

        animationPlayer.CrossFade(clip.name);

        yield return new WaitForSeconds(clip.length);

        playing = false;
    }

    public override bool IsValid()
    {
        return playing;
    }
}
