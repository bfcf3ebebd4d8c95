/*
 * The game's own math helpers: angles, flattening onto the ground plane, rectangles, intercepts,
 * and the vector, plane and rectangle extensions the scripts call.
 */
using UnityEngine;

public static class Math
{
	// Wraps value into [min, max).
	public static float Cycle(float value, float min, float max)
	{
		return min + Mathf.Repeat(value - min, max - min);
	}

	// Plus one in the first half of each unit period, minus one in the second.
	public static float SquareWave(float x)
	{
		return Mathf.Repeat(x, 1) < 0.5f ? 1 : -1;
	}

	public static Vector3 FlattenY(this Vector3 v)
	{
		return new Vector3(v.x, 0, v.z);
	}

	public static bool IsNormalizable(this Vector3 v)
	{
		return v.sqrMagnitude > 1e-10f;
	}

	public static bool IsNormalizable(this Vector2 v)
	{
		return v.sqrMagnitude > 1e-10f;
	}

	// The angle from one direction to the other, positive when turning clockwise around axis.
	public static float SignedAngle(Vector3 from, Vector3 to, Vector3 axis)
	{
		float angle = Vector3.Angle(from, to);
		return Vector3.Dot(Vector3.Cross(from, to), axis) < 0 ? -angle : angle;
	}

	public static Vector3 RotateVectorAroundPoint(Vector3 vector, Vector3 point, Quaternion rotation)
	{
		return point + rotation * (vector - point);
	}

	// Where to aim from shooterPosition, with a shot of shotSpeed, to meet a target moving at
	// targetVelocity; the target's position when no interception is possible.
	public static Vector3 FirstOrderIntercept(Vector3 shooterPosition, Vector3 shooterVelocity, float shotSpeed, Vector3 targetPosition, Vector3 targetVelocity)
	{
		Vector3 relativePosition = targetPosition - shooterPosition;
		Vector3 relativeVelocity = targetVelocity - shooterVelocity;
		float a = relativeVelocity.sqrMagnitude - shotSpeed * shotSpeed;
		float b = 2 * Vector3.Dot(relativeVelocity, relativePosition);
		float c = relativePosition.sqrMagnitude;
		float t;
		if (Mathf.Abs(a) < 1e-6f)
		{
			t = b < 0 ? -c / b : 0;
		}
		else
		{
			float discriminant = b * b - 4 * a * c;
			if (discriminant < 0)
				return targetPosition;
			float root = Mathf.Sqrt(discriminant);
			float t1 = (-b + root) / (2 * a);
			float t2 = (-b - root) / (2 * a);
			t = t1 > 0 && t2 > 0 ? Mathf.Min(t1, t2) : Mathf.Max(t1, t2);
		}
		return targetPosition + relativeVelocity * Mathf.Max(t, 0);
	}

	public static Rect MoveRect(Rect rect, Vector2 offset)
	{
		return new Rect(rect.x + offset.x, rect.y + offset.y, rect.width, rect.height);
	}

	// Scales a rectangle around its centre.
	public static Rect ScaleRect(Rect rect, Vector2 scale)
	{
		float width = rect.width * scale.x, height = rect.height * scale.y;
		return new Rect(rect.center.x - width / 2, rect.center.y - height / 2, width, height);
	}

	public static void Round(this ref Rect rect)
	{
		rect = new Rect(Mathf.Round(rect.x), Mathf.Round(rect.y), Mathf.Round(rect.width), Mathf.Round(rect.height));
	}

	// The largest rectangle of this one's aspect that fits in bounds, centred in it.
	public static Rect Fit(this Rect rect, Rect bounds)
	{
		float scale = Mathf.Min(bounds.width / rect.width, bounds.height / rect.height);
		float width = rect.width * scale, height = rect.height * scale;
		return new Rect(bounds.x + (bounds.width - width) / 2, bounds.y + (bounds.height - height) / 2, width, height);
	}

	// A point as a fraction of the rectangle's extent, (0, 0) at its corner and (1, 1) at the opposite one.
	public static Vector2 TransformToBoundsSpace(this Vector2 point, Rect bounds)
	{
		return new Vector2((point.x - bounds.x) / bounds.width, (point.y - bounds.y) / bounds.height);
	}

	public static Vector3 ProjectDirection(this Plane plane, Vector3 direction)
	{
		return direction - plane.normal * Vector3.Dot(direction, plane.normal);
	}

	public static LayerMask Add(this LayerMask mask, params string[] layerNames)
	{
		int value = mask.value;
		foreach (string layerName in layerNames)
			value |= 1 << LayerMask.NameToLayer(layerName);
		return value;
	}

	public static LayerMask Remove(this LayerMask mask, params string[] layerNames)
	{
		int value = mask.value;
		foreach (string layerName in layerNames)
			value &= ~(1 << LayerMask.NameToLayer(layerName));
		return value;
	}

	public static bool Contains(this LayerMask mask, int layer)
	{
		return (mask.value & (1 << layer)) != 0;
	}
}
