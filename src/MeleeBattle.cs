/*
 * On enable, starts every combatant's animation from one shared random point, shifted by each
 * combatant's own offset, so their attacks are out of step by fixed amounts.
 */
using System;
using UnityEngine;

public class MeleeBattle : MonoBehaviour
{
    [SerializeField]
    private CharacterAnimation[] combatants = new CharacterAnimation[0];

    protected void OnEnable()
    {
        var t = UnityEngine.Random.value;
        foreach(var c in combatants)
        {
            c.Play(t);
        }
    }

    [Serializable]
    public class CharacterAnimation
    {
        [SerializeField]
        private Animation animator;
        [SerializeField]
        private string animationName = "Attack_01_Single";
        [SerializeField]
        private WrapMode wrapMode = WrapMode.Loop;
        [SerializeField]
        private float animationOffset = .5f;

        public void Play(float normalizedTime)
        {
            animator[animationName].wrapMode = wrapMode;
            // The sum wraps into 0 to 1: a random 0.8 with the default 0.5 offset starts the clip
            // at 0.3.
            animator[animationName].normalizedTime = (normalizedTime + animationOffset) % 1.0f;
            animator.CrossFade(animationName);
        }
    }
}
