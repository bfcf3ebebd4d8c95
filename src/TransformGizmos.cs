/*
 * Draws the object's X, Y and Z axes as red, green and blue rays from its origin, tinted by the
 * current gizmo color.
 */
using UnityEngine;

public class TransformGizmos : GizmosComponent
{
  protected override void DrawGizmos()
  {
    var originalColor = Gizmos.color;

    // Drawing in local space makes the rays follow the object's position, rotation and scale.
    Gizmos.matrix = transform.localToWorldMatrix;

    Gizmos.color = originalColor * Color.red;
    Gizmos.DrawRay(Vector3.zero, Vector3.right * scale);

    Gizmos.color = originalColor * Color.green;
    Gizmos.DrawRay(Vector3.zero, Vector3.up * scale);

    Gizmos.color = originalColor * Color.blue;
    Gizmos.DrawRay(Vector3.zero, Vector3.forward * scale);

    Gizmos.color = originalColor;
  }
}
