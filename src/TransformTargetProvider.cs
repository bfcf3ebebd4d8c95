/*
 * Offers this GameObject's own Transform as a fixed target.
 */
using UnityEngine;

public class TransformTargetProvider : TargetProvider
{
    public override Transform GetTarget()
    {
        return transform;
    }
}
