// Stand-in of the Unity engine: Transform (hierarchy, local and world placement). Only what the game's scripts call.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{

	public partial class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		Vector3 lp = Vector3.zero;
		Quaternion lr = Quaternion.identity;
		Vector3 ls = Vector3.one;

		internal Transform()
		{
		}

		public Vector3 localPosition
		{
			get { return lp; }
			set { lp = value; }
		}

		public Quaternion localRotation
		{
			get { return lr; }
			set { lr = value; }
		}

		public Vector3 localScale
		{
			get { return ls; }
			set { ls = value; }
		}

		public Vector3 position
		{
			get { return parentT == null ? lp : parentT.localToWorldMatrix.MultiplyPoint3x4(lp); }
			set { lp = parentT == null ? value : parentT.worldToLocalMatrix.MultiplyPoint3x4(value); }
		}

		public Quaternion rotation
		{
			get { return parentT == null ? lr : parentT.rotation * lr; }
			set { lr = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			// Multiplies scales component by component and ignores rotation, whereas Unity derives
			// lossyScale from the world matrix, so the two differ once a child is rotated against
			// a scaled parent.
			get { return parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
			set { rotation = Quaternion.FromToRotation(Vector3.right, value); }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
			set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
		}

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 local = Matrix4x4.TRS(lp, lr, ls);
				return parentT == null ? local : parentT.localToWorldMatrix * local;
			}
		}

		public Matrix4x4 worldToLocalMatrix
		{
			get { return localToWorldMatrix.inverse; }
		}

		public Transform parent
		{
			get { return parentT; }
			set
			{
				if (value == parentT)
					return;
				for (Transform p = value; p != null; p = p.parentT)
					if (p == this)
					{
						Runtime.EngineError("Can't make " + name + " a child of itself or of its own children");
						return;
					}
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				Vector3 worldScale = lossyScale;
				bool before = go.activeInHierarchy;
				if (parentT != null)
					parentT.children.Remove(this);
				parentT = value;
				if (value != null)
					value.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
				if (value != null)
				{
					Vector3 s = value.lossyScale;
					ls = new Vector3(s.x != 0f ? worldScale.x / s.x : 0f, s.y != 0f ? worldScale.y / s.y : 0f, s.z != 0f ? worldScale.z / s.z : 0f);
				}
				else
					ls = worldScale;
				if (go.inScene && before != go.activeInHierarchy)
					Runtime.ActivationChanged(go, !before);
			}
		}

		public Transform root
		{
			get
			{
				Transform r = this;
				while (r.parentT != null)
					r = r.parentT;
				return r;
			}
		}

		public Transform Find(string name)
		{
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.children)
					if (child.name == part)
					{
						next = child;
						break;
					}
				if (next == null)
					return null;
				current = next;
			}
			return current;
		}

		public bool IsChildOf(Transform parent)
		{
			for (Transform p = this; p != null; p = p.parentT)
				if (p == parent)
					return true;
			return false;
		}

		public IEnumerator GetEnumerator()
		{
			// Walks a copy of the children, so reparenting children inside a foreach still visits
			// each one, whereas Unity's enumerator reads the live child list by index.
			return children.ToArray().GetEnumerator();
		}

		public Vector3 TransformPoint(Vector3 position)
		{
			return localToWorldMatrix.MultiplyPoint3x4(position);
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position, Vector3.up);
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 direction = worldPosition - position;
			if (direction != Vector3.zero)
				rotation = Quaternion.LookRotation(direction, worldUp);
		}
	}
}
