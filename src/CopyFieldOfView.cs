/*
 * Copies another camera's field of view onto this object's camera each time UpdateCamera is
 * called.
 */
using UnityEngine;

public class CopyFieldOfView : MonoBehaviour {
	private Camera _cam;
	private Camera cam {
		get {
			if(_cam == null) {
				_cam = camera;			
			}
			
			return _cam;
		}
	}
	
	[SerializeField] private Camera originCam;
	
	public void UpdateCamera() {
		cam.fieldOfView = originCam.fieldOfView;
	}
}
