/*
 * Chooses a target Transform among entities of one configured type whose IsValidTarget is true. It
 * tries three searches in order: the first entity inside a ground opposing this object's
 * BattleGround, then the first inside that BattleGround, then the nearest within maxRange. The
 * BattleGround is looked up from this object's position and kept once found.
 */
using UnityEngine;

public class EntityTypeTargetProvider : TargetProvider
{
    public Entity.Type EntityType;
    private BattleGround _battleGround;
    [SerializeField]
    private float maxRange = 50f;
    /// <summary>
    /// A null lookup result is not stored, so the lookup runs again on each later access until a
    /// ground is found.
    /// </summary>
    private BattleGround battleGround => _battleGround ?? (_battleGround = BattleGround.GetBattleGround(transform.position));
    private EntityManager manager => Singletons.GetInstance<EntityManager>();

    public override Transform GetTarget()
    {
        return GetOpposingTarget() ?? GetLocalTarget() ?? GetClosestTarget();
    }

    private Transform GetLocalTarget()
    {
        var targets = manager[EntityType];

        // Without a ground, this search and the opposing one both return null, which leaves only
        // the distance search.
        if (battleGround == null)
            return null;

        for (int i = 0; i < targets.Count; ++i)
        {
            if (!targets[i].IsValidTarget) continue;
            if (battleGround.WithinRadius(targets[i].transform.position))
                return targets[i].transform;
        }

        return null;
    }

    private Transform GetOpposingTarget()
    {
        var targets = manager[EntityType];

        if (battleGround != null)
            for (int i = 0; i < battleGround.opposingGrounds.Length; ++i)
            {
                BattleGround bg = battleGround.opposingGrounds[i];

                for (int j = 0; j < targets.Count; ++j)
                {
                    if (!targets[j].IsValidTarget) continue;
                    if (bg.WithinRadius(targets[j].transform.position))
                        return targets[j].transform;
                }
            }

        return null;
    }

    private Transform GetClosestTarget()
    {
        var targets = manager[EntityType];

        
        Transform closest = null;
        var minDistance = float.MaxValue;
        float distance;
        var myPos = transform.position;
        for (int i=0; i<targets.Count; ++i)
        {
            if (!targets[i].IsValidTarget) continue;
            distance = (myPos - targets[i].transform.position).magnitude;
            // Both comparisons are strict. With maxRange 50, targets at 30 and 45 give the one at
            // 30, and a target at exactly 50 is ignored. On equal distances the earlier one in the
            // list is kept.
            if (distance < minDistance && distance < maxRange)
            {
                closest = targets[i].transform;
                minDistance = distance;
            }
        }
        return closest;
    }

    protected void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.white;
        GizmosUtils.DrawCircleXZ(transform.position, maxRange);
    }
}
