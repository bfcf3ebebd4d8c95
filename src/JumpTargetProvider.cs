/*
 * Narrows the triggered-entity search to an entity's JumpTarget children. The first unoccupied one
 * is returned, and null sends the base class on to the next entity.
 */
using UnityEngine;


public class JumpTargetProvider : TriggeredEntityTargetProvider
{
    protected override Transform SelectTarget(Entity e)
    {
        return GetEmptyJumpTarget(e);
    }

    public Transform GetEmptyJumpTarget(Entity e)
    {
        foreach (JumpTarget jt in e.GetComponentsInChildren<JumpTarget>())
        {
            if (!jt.Occupied)
            {
                return jt.transform;
            }
        }
        return null;
    }
}
