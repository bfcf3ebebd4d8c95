/*
 * Picks a target Transform among the EntityManager's entities of one configured type, using the
 * BattleGround on the same GameObject. Entities inside any opposing ground are preferred; only
 * when none is found does it fall back to entities inside its own ground. The first match in list
 * order wins, not the nearest, and null means no entity is in either.
 */
using UnityEngine;

[RequireComponent(typeof(BattleGround))]
public class BattleGroundTargetProvider : TargetProvider
{
    [HideInInspector]
    public Entity.Type EntityType;
    private BattleGround _battleGround;
    private BattleGround battleGround => _battleGround ?? (_battleGround = GetComponent<BattleGround>());
    private EntityManager manager => Singletons.GetInstance<EntityManager>();

    public override Transform GetTarget()
    {
        return GetOpposingTarget() ?? GetLocalTarget();
    }

    private Transform GetLocalTarget()
    {
        var targets = manager[EntityType];

        for (int i = 0; i < targets.Count; ++i)
        {
            if (battleGround.WithinRadius(targets[i].transform.position))
                return targets[i].transform;
        }

        return null;
    }

    private Transform GetOpposingTarget()
    {
        var targets = manager[EntityType];

        // Opposing grounds are checked in array order, so a match in an earlier ground beats one
        // in a later ground.
        for (int i = 0; i < battleGround.opposingGrounds.Length; ++i)
        {
            BattleGround bg = battleGround.opposingGrounds[i];

            for (int j = 0; j < targets.Count; ++j)
            {
                if (bg.WithinRadius(targets[j].transform.position))
                    return targets[j].transform;
            }
        }

        return null;
    }
}
