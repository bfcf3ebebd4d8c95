using UnityEngine;

/// <summary>
/// Directs the main camera pretty much all the time.
/// </summary>
public class MainCameraDirector : MonoBehaviour 
{
	[SerializeField]
	protected CameraController mainController;

	[SerializeField]
	protected CameraController subController;
	
	/// <summary>
	/// Copies the field of view between cameras.
	/// </summary>
	[SerializeField]
	protected CopyFieldOfView fieldOfViewCopy;

	/// <summary>
	/// LateUpdate is called every frame, if the Behaviour is enabled.
	/// </summary>
	protected void LateUpdate() 
	{
		mainController.UpdateCamera();
		subController.UpdateCamera();
		fieldOfViewCopy.UpdateCamera();
	}
}
