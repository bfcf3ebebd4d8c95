/*
 * Pairs this actor with a target for a melee exchange. IsValid always passes and marks the action
 * ready. The first Run that finds a target switches to melee, picks a battle index, blends a clip
 * in, snaps to a set distance and sets IsFighting. After that, Run only faces the target. The
 * action completes once the target or its Entity is gone, and deactivation blends the clip out and
 * resets the flags.
 */
using UnityEngine;

public class MeleeCombatAction : AnimatedScriptedAction
{
    [SerializeField]
    private Transform moveTransform;

    [SerializeField]
    private float[] targetDistance;

    [SerializeField]
    private WeaponSwitcher weaponSwitcher;

    private Transform target;
    private Entity targetEntity;
    [HideInInspector]
    public bool ReadyForBattle = false;
    [HideInInspector]
    public bool IsFighting = false;
    public int BattleTypeIndex = 0;

    private string lastAnim = string.Empty;

    private EntityManager manager { get { return Singletons.GetInstance<EntityManager>(true); } }

    public override bool IsValid()
    {
        ReadyForBattle = true;
        return true;
    }

    protected override void OnDeactivate()
    {
        base.OnDeactivate();
        ReadyForBattle = false;
        IsFighting = false;
        if (!string.IsNullOrEmpty(lastAnim))
        {
            animationPlayer.Blend(lastAnim, 0f);
        }

        lastAnim = string.Empty;
    }

    public override void Run()
    {
        base.Run();

        if (ReadyForBattle && !IsFighting)
        {
            target = targetProvider.GetTarget();
            if (target != null)
            {
                weaponSwitcher.State = WeaponSwitcher.DisplayState.MELEE;

                MeleeCombatTargetProvider provider = targetProvider as MeleeCombatTargetProvider;
                if (provider != null)
                {
                    if (provider.PlayRandomAnimation)
                    {
                        this.BattleTypeIndex = Random.Range(0, animationClips.Length);
                    }
                    else
                    {
                        // Clamps the provider index into the clip range; with 3 clips, 5 becomes 2
                        // and -1 becomes 0.
                        this.BattleTypeIndex = Mathf.Min(animationClips.Length - 1, Mathf.Max(0, provider.AnimationIndex));
                    }
                }
                MeleeCombatAction targetAction = target.GetComponentInChildren<MeleeCombatAction>();
                // A target already fighting supplies its own index so both sides play the same
                // clip, while this actor's index still picks the distance below.
                this.lastAnim = animationClips[targetAction.IsFighting ? targetAction.BattleTypeIndex : this.BattleTypeIndex].name;
                animationPlayer.Blend(this.lastAnim, 1f);

                // Keeps the current direction away from the target but sets the gap from
                // targetDistance, clamping the index to the last entry when the array is shorter.
                moveTransform.position = target.position + (moveTransform.position - target.position).normalized * targetDistance[Mathf.Min(BattleTypeIndex, targetDistance.Length - 1)];
                targetEntity = target.GetComponentInParents<Entity>();
                IsFighting = true;
            }
            moveTransform.LookAt(target);
        }
    }

    public override bool IsComplete()
    {
        return IsFighting && (target == null || targetEntity == null);
    }
}
