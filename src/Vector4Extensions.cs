/*
 * Normalizes a Vector4's xyz part to unit length and keeps w unchanged.
 */
using UnityEngine;

public static class Vector4Extensions
{
	public static Vector4 NormalizeAsVector3(this Vector4 orig)
	{
		Vector3 r = orig;
		r.Normalize();
		return new Vector4(r.x,r.y,r.z, orig.w);
	}
}
