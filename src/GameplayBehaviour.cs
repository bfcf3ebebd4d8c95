/*
 * The main player camera. It follows the river flow direction and orbits with mouse input inside
 * angle limits. It blends between regular and zoomed configs using the zoom level, which a
 * coroutine animates whenever the zoom button state changes. Every blended setting is a property
 * read fresh on each frame. Recalibrate carries angles over from another instance, and editor
 * context menus copy, paste and swap configs.
 */
using UnityEngine;
using System.Collections;

public class GameplayBehaviour : PlayerBehaviour {
	[System.Serializable]
	private class Config {
		public Vector3 offset = new Vector3(0, 5, -10);
		public Vector3 lookOffset = new Vector3(0, 2.5f, 0);
		public float minWaterDistance = 0.2f;
		public float flowDirectionLerpSpeed = 0.5f;
		public float horizontalSensitivity = 2;
		public float verticalSensitivity = 1;
		public float horizontalAngleLimit = 360;
		public float lowVerticleAngleLimit = -30;
		public float highVerticleAngleLimit = 60;
		public float fieldOfView = 45;
		
		/// <summary>
		/// Copies every field, so a pasted config is separate from the one on the clipboard.
		/// </summary>
		public Config(Config reference) {
			offset = reference.offset;
			lookOffset = reference.lookOffset;
			minWaterDistance = reference.minWaterDistance;
			flowDirectionLerpSpeed = reference.flowDirectionLerpSpeed;
			horizontalSensitivity = reference.horizontalSensitivity;
			verticalSensitivity = reference.verticalSensitivity;
			horizontalAngleLimit = reference.horizontalAngleLimit;
			lowVerticleAngleLimit = reference.lowVerticleAngleLimit;
			highVerticleAngleLimit = reference.highVerticleAngleLimit;
			fieldOfView = reference.fieldOfView;
		}
	}
	
	[SerializeField] private Config regularSettings;
	[SerializeField] private Config zoomedSettings;
	
	[SerializeField] private float zoomInDuration = 0.3f;
	[SerializeField] private float zoomOutDuration = 0.3f;
	[SerializeField] private AnimationCurve zoomCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
	
	private Vector3 currentForward;
	
	private float vAngle;
	private float hAngle;
	
	private bool zEnabled;
	private float zLevel;
	
	private bool firstTime = true;
	
	/// <summary>
	/// The zoom level shaped by zoomCurve. Each setting below interpolates between its regular
	/// value at 0 and its zoomed value at 1.
	/// </summary>
	private float blendLevel {
		get { return zoomCurve.Evaluate(zoomLevel); }
	}
	
	private Vector3 offset {
		get { return Vector3.Lerp(regularSettings.offset, zoomedSettings.offset, blendLevel); }
	}
	
	private Vector3 lookOffset {
		get { return Vector3.Lerp(regularSettings.lookOffset, zoomedSettings.lookOffset, blendLevel); }
	}
	
	private float waterDistance {
		get { return Mathf.Lerp(regularSettings.minWaterDistance, zoomedSettings.minWaterDistance, blendLevel); }
	}
	
	private float flowDirectionLerpSpeed {
		get { return Mathf.Lerp(regularSettings.flowDirectionLerpSpeed, zoomedSettings.flowDirectionLerpSpeed, blendLevel); }
	}
	
	private float horizontalSensitivity {
		get { return Mathf.Lerp(regularSettings.horizontalSensitivity, zoomedSettings.horizontalSensitivity, blendLevel); }
	}
	
	private float verticalSensitivity {
		get { return Mathf.Lerp(regularSettings.verticalSensitivity, zoomedSettings.verticalSensitivity, blendLevel); }
	}
	
	private float horizontalAngleLimit {
		get { return Mathf.Lerp(regularSettings.horizontalAngleLimit, zoomedSettings.horizontalAngleLimit, blendLevel); }
	}
	
	private float lowVerticleAngleLimit {
		get { return Mathf.Lerp(regularSettings.lowVerticleAngleLimit, zoomedSettings.lowVerticleAngleLimit, blendLevel); }
	}
	
	private float highVerticleAngleLimit {
		get { return Mathf.Lerp(regularSettings.highVerticleAngleLimit, zoomedSettings.highVerticleAngleLimit, blendLevel); }
	}
	
	private float fieldOfView {
		get { return Mathf.Lerp(regularSettings.fieldOfView, zoomedSettings.fieldOfView, blendLevel); }
	}
	
	public float verticalAngle {
		get { return vAngle; }
		
		// The value is passed through Math.Cycle over -180 to 180, then clamped to the current low
		// and high limits. The limits move with zoom.
		protected set {
			value = Math.Cycle(value, -180, 180);
			vAngle = Mathf.Clamp(value, lowVerticleAngleLimit, highVerticleAngleLimit);
		}
	}
	
	public float horizontalAngle {
		get { return hAngle; }
		
		protected set {
			// The limit is split evenly to each side. The default 360 allows up to ±180, which
			// covers the whole cycled range.
			var limit = horizontalAngleLimit / 2;
			value = Math.Cycle(value, -180, 180);
			hAngle = Mathf.Clamp(value, - limit, limit);
		}
	}
	
	public override CameraPositioning GetPositionAndOrientation (CameraPositioning currentPositioning)
	{
		if(player == null) { return currentPositioning; }
		
		// Pushed into the inherited field before ClampOnSurface reads it, so the water clearance
		// follows the zoom blend.
		minWaterDistance = waterDistance;
		
		var playerTransform = player.transform;
		
		var forward = player.riverDirection;
		// Snaps to the flow direction on the first call. Afterwards it eases at deltaTime *
		// flowDirectionLerpSpeed.
		currentForward = firstTime ? forward : Vector3.Lerp(currentForward, forward, Time.deltaTime * flowDirectionLerpSpeed);
		
		var system = new ReferenceSystem(playerTransform.position, currentForward);
		currentPositioning.position = system.TransformPoint(offset);
		
		var lookPoint = system.TransformPoint(lookOffset);
		var lookDir = (lookPoint - currentPositioning.position);
		
		var mouseOffset = PlayerInput.GetDirectionalMouseInput(false);
		
		// Scaling by Time.timeScale stops mouse orbiting while time is paused and slows it during
		// slow motion.
		verticalAngle += mouseOffset.y * Time.timeScale * verticalSensitivity;
		horizontalAngle += mouseOffset.x * Time.timeScale * horizontalSensitivity;
		
		var horizontalRotation = Quaternion.AngleAxis(horizontalAngle, system.up);
		// Orbits the camera position around the player by the horizontal angle. The vertical angle
		// only tilts the view.
		currentPositioning.position = Math.RotateVectorAroundPoint(currentPositioning.position, system.position, horizontalRotation);
		
		currentPositioning.rotation = horizontalRotation * Quaternion.AngleAxis(verticalAngle, system.right) * Quaternion.LookRotation(lookDir);
		currentPositioning.fieldOfView = fieldOfView;
		
		// Clamped last, so the water clearance also applies to the orbited position.
		currentPositioning.position = ClampOnSurface(currentPositioning.position);
		
		firstTime = false;
		
		return currentPositioning;
	}
	
	public bool ZoomedIn {
		get { return zEnabled; }
		
		// Restarts the zoom coroutine only when the state flips. Update sets this every frame, so
		// without the check the animation would restart each frame.
		protected set {
			if(zEnabled != value) {
				zEnabled = value;
				// Started and stopped by name so the running zoom can be cancelled before a new
				// one starts.
				StopCoroutine("Zoom");
				StartCoroutine("Zoom", zEnabled);
			}
		}
	}
	
	public float zoomLevel {
		get { return zLevel; }
		
		protected set {
			zLevel = Mathf.Clamp01(value);
		}
	}
	
	private IEnumerator Zoom(bool active) {
		var start = zoomLevel;
		var target = active ? 1.0f : 0.0f;
		// Scales the duration by the distance left. Zooming in from level 0.5 with zoomInDuration
		// 0.3 takes 0.15 seconds.
		var duration = Mathf.Abs(target - start) * (active ? zoomInDuration : zoomOutDuration);
		var t = new Timer(duration);
		
		while(t) {
			zoomLevel = Mathf.Lerp(start, target, t.progress);
			yield return null;
		}
		
		// Lands exactly on the target, since the loop may end before progress reaches 1.
		zoomLevel = target;
	}
	
	protected void Update() {
		ZoomedIn = PlayerInput.GetInput(PlayerInput.ButtonType.ZOOM);
	}
	
	public void Recalibrate(GameplayBehaviour reference) {
		// Uses the setters, so the copied angles are clamped to this behaviour's own limits.
		horizontalAngle = reference == null ? 0 : reference.horizontalAngle;
		verticalAngle = reference == null ? 0 : reference.verticalAngle;
	}
	
	protected override void FromCamera (Camera cam)
	{
		base.FromCamera(cam);
		
		var target = player;
		if(target == null) {
			Debug.LogError("Unable to calibrate camera because there was no player in the scene", this);
			return;
		}
		
		var camTransform = cam.transform;
		
		var refTransform = target.transform;
		var system = new ReferenceSystem(refTransform.position, refTransform.forward);
		regularSettings.offset = system.InverseTransformPoint(camTransform.position);
		// The look offset is the point 3 units ahead along the camera's forward, in the player's
		// frame.
		regularSettings.lookOffset = system.InverseTransformPoint(camTransform.position + camTransform.forward * 3);
		Debug.Log("Calibrated camera from " + cam.name, this);
	}
	
	/// <summary>
	/// Static, so it is shared by every instance. Copy stores a reference, so edits to the source
	/// before pasting still appear in the paste.
	/// </summary>
	private static Config configClipboard;
	
	[ContextMenu("Copy regular config")]
	protected void CopyRegularConfig() {
		configClipboard = regularSettings;
	}
	
	[ContextMenu("Paste regular config")]
	protected void PasteRegularConfig() {
		regularSettings = new Config(configClipboard);
	}
	
	[ContextMenu("Swap configs")]
	protected void SwapConfigs() {
		var reg = regularSettings;
		regularSettings = zoomedSettings;
		zoomedSettings = reg;
	}
}
