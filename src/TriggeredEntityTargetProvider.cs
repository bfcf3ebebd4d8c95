/*
 * Chooses a target from the entities currently inside the configured EntityTrigger, recomputing on
 * every GetTarget call. The entity chosen last time is kept while it is still inside and
 * SelectTarget gives it a Transform. Otherwise the first non-null insider with a non-null
 * selection wins, and null is returned when none qualifies.
 */
using UnityEngine;

using System.Linq;

public class TriggeredEntityTargetProvider : TargetProvider
{



    [SerializeField]
    private EntityTrigger trigger;
    private Target target;

    public sealed override Transform GetTarget()
    {
        target = FindTarget();
        return target.transform;
    }

    private Target FindTarget()
    {
        if (target.entity != null)
        {
            if (trigger.insiders.Contains(target.entity))
            {
                var firstClear = SelectTarget(target.entity);
                if (firstClear != null) return new Target(target.entity, firstClear);
            }
        }

        foreach (Entity e in trigger.insiders)
        {
            if (e != null)
            {
                var firstClear = SelectTarget(e);
                if (firstClear != null) return new Target(e, firstClear);
            }
        }

        return new Target(null, null);
    }

    /// <summary>
    /// Subclasses change only this step, since GetTarget is sealed; returning null skips the
    /// entity.
    /// </summary>
    protected virtual Transform SelectTarget(Entity e)
    {
        return e.transform;
    }

    private struct Target
    {
        public readonly Entity entity;
        public readonly Transform transform;

        public Target(Entity entity, Transform transform)
        {
            this.entity = entity;
            this.transform = transform;
        }
    }
}
