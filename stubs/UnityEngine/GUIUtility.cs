// Stand-in of the Unity engine: GUIUtility (rotating and scaling GUI.matrix around a pivot). Only what the game's scripts call.
namespace UnityEngine
{
	public partial class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			AroundPivot(pivotPoint, Quaternion.Euler(0f, 0f, angle), Vector3.one);
		}

		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint)
		{
			AroundPivot(pivotPoint, Quaternion.identity, new Vector3(scale.x, scale.y, 1f));
		}

		// The pivot, taken out of the groups, is in the space GUI.matrix maps to; the new transform applies after the old matrix.
		static void AroundPivot(Vector2 pivotPoint, Quaternion rotation, Vector3 scale)
		{
			Vector3 p = new Vector3(pivotPoint.x + GUI.offset.x, pivotPoint.y + GUI.offset.y, 0f);
			GUI.matrix = Matrix4x4.TRS(p, rotation, scale) * Matrix4x4.TRS(-p, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}
}
