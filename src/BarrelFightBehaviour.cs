/*
 * Aims the camera during a barrel fight. When a target is set, the camera's frame turns smoothly
 * toward a point behind and above that target, relative to the player. Without a target it sits
 * behind the player in the last direction it faced. OnStart and OnStop create the timer that
 * drives the vertical shake, so one of them must run before the first GetPositionAndOrientation
 * call. FromCamera stores the current camera pose as the offset in the player's frame.
 */
using UnityEngine;

public class BarrelFightBehaviour : PlayerBehaviour {
	/// <summary>
	/// One vertical shake component. The curve is sampled at t scaled by speed, and the result is
	/// multiplied by strength. For example, speed 2, strength 0.5 and t 0.25 give curve(0.5) * 0.5.
	/// </summary>
	[System.Serializable]
	private class ShakeCurve {
		[SerializeField] private AnimationCurve curve;
		[SerializeField] private float speed = 1.0f;
		[SerializeField] private float strength = 1.0f;
		
		public float Evaluate(float t) {
			return curve.Evaluate(t * speed) * strength;
		}
	}
	
	
	[SerializeField] private CameraShaker shaker;
	/// <summary>
	/// Created by OnStart with the jump duration and replaced by a zero-length timer in OnStop. A
	/// zero duration turns the shake off.
	/// </summary>
	private Timer shakeTimer;
	
	[SerializeField] private Vector3 offset = new Vector3(0, 5, -10);
	[SerializeField] private float fieldOfView = 45;
	[SerializeField] private ShakeCurve[] shakeCurves = new ShakeCurve[0];
	
	private Transform currentTarget;
	/// <summary>
	/// Smoothed direction from the player toward the barrel point. It is kept after the target
	/// clears, so the untargeted camera keeps facing that way.
	/// </summary>
	private Vector3 currentDir;
	private Vector3 _playerPosition;
	
	/// <summary>
	/// Only updated while a target exists. With no target, the previous look direction is reused.
	/// </summary>
	private Vector3 lookDir = Vector3.forward;
	
	
	public Transform target { get; set; }
	
	/// <summary>
	/// Refreshes the cached position while a player exists. Otherwise it returns the last position
	/// it saw.
	/// </summary>
	private Vector3 playerPosition {
		get {
			if(player != null) {
				_playerPosition = player.transform.position;
			}
			
			return _playerPosition;
		}
	}
	
	
	public void OnStart(float jumpDuration) {
		shakeTimer = new Timer(jumpDuration);
	}
	
	public void OnStop() {
		shakeTimer = new Timer(0);
	}
	
	public override CameraPositioning GetPositionAndOrientation (CameraPositioning currentPositioning)
	{
		if(player != null) {
			var playerPos = playerPosition;
			
			if(target == null) {
				currentTarget = null;
				
				var system = new ReferenceSystem(playerPos, currentDir);
				currentPositioning.position = system.TransformPoint(offset);
				currentPositioning.position = ClampOnSurface(currentPositioning.position);
			
			}
			else {
				// Barrel point: 1.1 units above the target and 3 units behind it along the
				// target's forward.
				var barrelPos = target.position + Vector3.up * 1.1f - target.forward * 3;
				
				// On the first frame with a new target, the direction snaps straight to the barrel
				// so the camera does not sweep in from a stale heading.
				if(currentTarget == null) {
					currentTarget = target;
					currentDir = barrelPos - playerPos;
				}
				
				// Eases toward the barrel direction at a rate of deltaTime * 5. At 60 fps that
				// closes about 8% of the gap each frame.
				currentDir = Vector3.Lerp(currentDir, barrelPos - playerPos, Time.deltaTime * 5);
				var system = new ReferenceSystem(playerPos, currentDir);
				
				Debug.DrawLine(system.position, 0.4f * system.forward + system.position, Color.magenta, 10.0f);
				Debug.DrawLine(system.position, 0.4f * system.up + system.position, Color.yellow, 10.0f);
			
				currentPositioning.position = system.TransformPoint(offset);
				currentPositioning.position = ClampOnSurface(currentPositioning.position);
				
				// Aims at a point 1.1 above the target and 0.3 behind it, measured from the
				// already clamped camera position.
				lookDir = target.position + Vector3.up * 1.1f - target.forward * 0.3f - currentPositioning.position;
			}
			
			currentPositioning.rotation = Quaternion.LookRotation(lookDir);
			currentPositioning.fieldOfView = fieldOfView;
			
			// Shake is applied only when the timer has a positive duration and reports expired.
			// Every curve's offset is summed along the camera's own up axis.
			if(shakeTimer.duration > 0 && shakeTimer.expired) {
				var camUp = currentPositioning.rotation * Vector3.up;
				
				foreach(var curve in shakeCurves) {
					currentPositioning.position += camUp * curve.Evaluate(shakeTimer.time);
				}
			}
		}
		
		return currentPositioning;
	}
	
	protected override void FromCamera (Camera cam)
	{
		base.FromCamera (cam);
		
		var system = new ReferenceSystem(player.transform.position, player.transform.forward);
		offset = system.InverseTransformPoint(cam.transform.position);
	}
	
	private static bool IsPlayer(GameObject go) {
		if(go == null) return false;
		LayerMask mask = default(LayerMask).Add(new string[] { "Player" } );
		
		return mask.Contains(go.layer);
	}
}
