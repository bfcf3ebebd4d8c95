using UnityEngine;

/**
 * Gizmo shapes drawn from lines: a transform's axes, bounds, a flat circle, an arrow shading
 * between two colours.
 */
public static class GizmosUtils
{
	private const int SEGMENTS = 32;

	public static void DrawTransform(Transform t)
	{
		Color color = Gizmos.color;
		Gizmos.color = Color.red;
		Gizmos.DrawRay(t.position, t.right);
		Gizmos.color = Color.green;
		Gizmos.DrawRay(t.position, t.up);
		Gizmos.color = Color.blue;
		Gizmos.DrawRay(t.position, t.forward);
		Gizmos.color = color;
	}

	public static void DrawBounds(Bounds bounds)
	{
		Gizmos.DrawWireCube(bounds.center, bounds.size);
	}

	// A circle in the horizontal plane around center.
	public static void DrawCircleXZ(Vector3 center, float radius)
	{
		Vector3 last = center + new Vector3(radius, 0f, 0f);
		for (int i = 1; i <= SEGMENTS; i++)
		{
			float angle = i * 2f * Mathf.PI / SEGMENTS;
			Vector3 next = center + new Vector3(Mathf.Cos(angle) * radius, 0f, Mathf.Sin(angle) * radius);
			Gizmos.DrawLine(last, next);
			last = next;
		}
	}

	// An arrow from origin along direction, its shaft shading from one colour to the other and its
	// head, in the end colour, spread across the plane that up and the direction span.
	public static void DrawGradientArrow(Vector3 origin, Vector3 direction, float headWidth, float headLength, Vector3 up, Color from, Color to)
	{
		Color color = Gizmos.color;
		for (int i = 0; i < SEGMENTS; i++)
		{
			Gizmos.color = Color.Lerp(from, to, (i + 0.5f) / SEGMENTS);
			Gizmos.DrawLine(origin + direction * i / SEGMENTS, origin + direction * (i + 1) / SEGMENTS);
		}

		Vector3 tip = origin + direction;
		Vector3 back = -direction.normalized * headLength;
		Vector3 side = Vector3.Cross(direction, up).normalized * headWidth * 0.5f;
		Gizmos.color = to;
		Gizmos.DrawLine(tip, tip + back + side);
		Gizmos.DrawLine(tip, tip + back - side);
		Gizmos.color = color;
	}
}
