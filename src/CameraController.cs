/*
 * Puts what its behaviour returns on its camera, with the shake of a CameraShaker beside it.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
	[SerializeField]
	private CameraBehaviour behaviour;

	public void UpdateCamera()
	{
		Camera cam = camera;
		CameraBehaviour.CameraPositioning positioning = behaviour.GetPositionAndOrientation(new CameraBehaviour.CameraPositioning(cam));
		Vector3 position = positioning.position;
		Quaternion rotation = positioning.rotation;
		CameraShaker shaker = GetComponent<CameraShaker>();
		if (shaker != null)
			shaker.GetPositionAndRotation(ref position, ref rotation);
		cam.transform.position = position;
		cam.transform.rotation = rotation;
		cam.fieldOfView = positioning.fieldOfView;
	}
}
