/*
 * Base of every camera behaviour: given the positioning the camera has so far, a behaviour returns
 * where it wants the camera, marking which of position, rotation and field of view it set.
 */
using UnityEngine;

public abstract class CameraBehaviour : MonoBehaviour
{
	public class CameraPositioning
	{
		[System.Flags]
		public enum Type
		{
			None = 0,
			Position = 1,
			Rotation = 2,
			FieldOfView = 4,
		}

		private Vector3 _position;
		private Quaternion _rotation = Quaternion.identity;
		private float _fieldOfView = 60;

		public Type dirty { get; private set; }

		public CameraPositioning()
		{
		}

		public CameraPositioning(Camera cam)
		{
			_position = cam.transform.position;
			_rotation = cam.transform.rotation;
			_fieldOfView = cam.fieldOfView;
		}

		public CameraPositioning(CameraPositioning other)
		{
			_position = other._position;
			_rotation = other._rotation;
			_fieldOfView = other._fieldOfView;
		}

		public Vector3 position
		{
			get { return _position; }
			set { _position = value; MarkDirty(Type.Position); }
		}

		public Quaternion rotation
		{
			get { return _rotation; }
			set { _rotation = value; MarkDirty(Type.Rotation); }
		}

		public float fieldOfView
		{
			get { return _fieldOfView; }
			set { _fieldOfView = value; MarkDirty(Type.FieldOfView); }
		}

		public void MarkDirty(Type flags)
		{
			dirty |= flags;
		}

		public bool IsDirty(Type flag)
		{
			return (dirty & flag) != 0;
		}

		// Moves the parts that other set toward it by weight; the parts it left alone stay.
		public void BlendTowards(CameraPositioning other, float weight)
		{
			if (other.IsDirty(Type.Position))
				position = Vector3.Lerp(_position, other._position, weight);
			if (other.IsDirty(Type.Rotation))
				rotation = Quaternion.Slerp(_rotation, other._rotation, weight);
			if (other.IsDirty(Type.FieldOfView))
				fieldOfView = Mathf.Lerp(_fieldOfView, other._fieldOfView, weight);
		}
	}

	public abstract CameraPositioning GetPositionAndOrientation(CameraPositioning currentPositioning);

	protected virtual void FromCamera(Camera cam)
	{
	}
}
