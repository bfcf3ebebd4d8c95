/*
 * Base for components that return a target Transform, or null when there is none.
 */
using UnityEngine;

public abstract class TargetProvider : MonoBehaviour
{
    public abstract Transform GetTarget();
}
