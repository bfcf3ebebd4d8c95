/*
 * Hands the collider's bounds to GizmosUtils.DrawBounds when gizmos are drawn.
 */
using UnityEngine;

public class BoundsGizmos : GizmosComponent {
    protected override void DrawGizmos() {
        GizmosUtils.DrawBounds(collider.bounds);
    }
}
