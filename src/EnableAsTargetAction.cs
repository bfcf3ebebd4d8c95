/*
 * Sets IsValidTarget on the Entity found in the provider's target or its children. It counts as
 * complete once that flag reads true. With no target or no Entity it does nothing and never
 * completes.
 */
using UnityEngine;

public class EnableAsTargetAction : ScriptedAction
{
    public override bool IsValid()
    {
        return base.IsValid ();
    }

    public override void Run ()
    {
        base.Run ();
        var e = GetEntity();
        if( e != null )
        {
            e.IsValidTarget = true;
        }
    }

    public override bool IsComplete ()
    {
        var e = GetEntity();
        if (e != null)
        {
            return (e.IsValidTarget);
        }
        return false;
    }

    private Entity GetEntity()
    {
        var t = targetProvider.GetTarget();
        if (t != null)
        {
            return t.GetComponentInChildren<Entity>();
        }
        return null;
    }

}
