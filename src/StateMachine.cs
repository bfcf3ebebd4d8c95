/*
 * Root state collection driven by Unity: enabling it activates it, disabling it deactivates it,
 * and each Update picks a valid substate and runs it.
 */
using UnityEngine;

public class StateMachine : StateCollection
{
    public StateMachine() { }

    protected void OnEnable()
    {
        Activate();
    }

    protected void OnDisable()
    {
        Deactivate();
    }

    protected void Update()
    {
        if (IsValid())
            Run();
    }
}
