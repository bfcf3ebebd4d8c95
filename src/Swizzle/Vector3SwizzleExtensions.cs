/*
 * Extension methods that build a new Vector2 or Vector3 from chosen components of a Vector3, in
 * the order the method name lists them and with repeats allowed, so xzy swaps the last two
 * components and yyy fills every slot with y.
 */
using UnityEngine;

namespace Swizzle
{
	public static class Vector3SwizzleExtensions 
	{
		//// XX
		/// Swizzling a Vector3 to a Vector2 should be useful since both are 'local' coordinates
		public static Vector2 xy(this Vector3 orig)
		{
			// The z component is dropped, so (1, 2, 3) gives (1, 2).
			return new Vector2(orig.x, orig.y);
		}
		/// <summary>
		/// Picks x and z and skips y, so (1, 2, 3) becomes (1, 3). This projects a position onto
		/// the plane spanned by x and z.
		/// </summary>
		public static Vector2 xz(this Vector3 orig)
		{
			return new Vector2(orig.x, orig.z);
		}
		public static Vector2 yz(this Vector3 orig)
		{
			return new Vector2(orig.y, orig.z);
		}
		/// <summary>
		/// The repeated forms xx, yy and zz copy one component into both slots, so (1, 2, 3).yy()
		/// is (2, 2).
		/// </summary>
		public static Vector2 xx(this Vector3 orig)
		{
			return new Vector2(orig.x, orig.x);
		}
		public static Vector2 yy(this Vector3 orig)
		{
			return new Vector2(orig.y, orig.y);
		}
		public static Vector2 zz(this Vector3 orig)
		{
			return new Vector2(orig.z, orig.z);
		}

		//// XXX
		public static Vector3 xxx(this Vector3 orig)
		{
			// Every three-component form returns a new Vector3. Vector3 is a struct, so the vector
			// it is called on is never changed.
			return new Vector3(orig.x, orig.x, orig.x);
		}
		public static Vector3 xxy(this Vector3 orig)
		{
			return new Vector3(orig.x, orig.x, orig.y);
		}
		public static Vector3 xyx(this Vector3 orig)
		{
			return new Vector3(orig.x, orig.y, orig.x);
		}
		public static Vector3 xyy(this Vector3 orig)
		{
			return new Vector3(orig.x, orig.y, orig.y);
		}
		public static Vector3 xxz(this Vector3 orig)
		{
			return new Vector3(orig.x, orig.x, orig.z);
		}
		public static Vector3 xzx(this Vector3 orig)
		{
			return new Vector3(orig.x, orig.z, orig.x);
		}
		public static Vector3 xzz(this Vector3 orig)
		{
			return new Vector3(orig.x, orig.z, orig.z);
		}
		/// <summary>
		/// xyz keeps the original order, so it returns a copy equal to the input.
		/// </summary>
		public static Vector3 xyz(this Vector3 orig)
		{
			return new Vector3(orig.x, orig.y, orig.z);
		}
		public static Vector3 xzy(this Vector3 orig)
		{
			// For (1, 2, 3) this returns (1, 3, 2).
			return new Vector3(orig.x, orig.z, orig.y);
		}
		public static Vector3 yxx(this Vector3 orig)
		{
			return new Vector3(orig.y, orig.x, orig.x);
		}
		public static Vector3 yxy(this Vector3 orig)
		{
			return new Vector3(orig.y, orig.x, orig.y);
		}
		public static Vector3 yyx(this Vector3 orig)
		{
			return new Vector3(orig.y, orig.y, orig.x);
		}
		public static Vector3 yyy(this Vector3 orig)
		{
			return new Vector3(orig.y, orig.y, orig.y);
		}
		public static Vector3 yxz(this Vector3 orig)
		{
			return new Vector3(orig.y, orig.x, orig.z);
		}
		public static Vector3 yzx(this Vector3 orig)
		{
			return new Vector3(orig.y, orig.z, orig.x);
		}
		public static Vector3 yzz(this Vector3 orig)
		{
			return new Vector3(orig.y, orig.z, orig.z);
		}
		public static Vector3 yyz(this Vector3 orig)
		{
			return new Vector3(orig.y, orig.y, orig.z);
		}
		public static Vector3 yzy(this Vector3 orig)
		{
			return new Vector3(orig.y, orig.z, orig.y);
		}
		public static Vector3 zxx(this Vector3 orig)
		{
			return new Vector3(orig.z, orig.x, orig.x);
		}
		public static Vector3 zxy(this Vector3 orig)
		{
			return new Vector3(orig.z, orig.x, orig.y);
		}
		public static Vector3 zyx(this Vector3 orig)
		{
			// zyx reverses the order, so (1, 2, 3) becomes (3, 2, 1).
			return new Vector3(orig.z, orig.y, orig.x);
		}
		public static Vector3 zyy(this Vector3 orig)
		{
			return new Vector3(orig.z, orig.y, orig.y);
		}
		public static Vector3 zxz(this Vector3 orig)
		{
			return new Vector3(orig.z, orig.x, orig.z);
		}
		public static Vector3 zzx(this Vector3 orig)
		{
			return new Vector3(orig.z, orig.z, orig.x);
		}
		public static Vector3 zzz(this Vector3 orig)
		{
			return new Vector3(orig.z, orig.z, orig.z);
		}
		public static Vector3 zyz(this Vector3 orig)
		{
			return new Vector3(orig.z, orig.y, orig.z);
		}
		public static Vector3 zzy(this Vector3 orig)
		{
			return new Vector3(orig.z, orig.z, orig.y);
		}

	}

}
