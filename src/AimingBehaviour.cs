/*
 * Computes an orbiting follow-camera pose around the player. The base position and look point come
 * from offsets in a frame built from the player position and a smoothed river direction.
 * Accumulated mouse angles then rotate the camera around the player and tilt its view. Finally the
 * position is clamped on the surface. ResetAim sets the angles from the mouse's horizontal screen
 * position.
 */
using UnityEngine;

public class AimingBehaviour : PlayerBehaviour 
{
    // Public variables
    public float verticleAngle { get; private set; }
    public float horizontalAngle { get; private set; }

    [SerializeField]
    private Vector3 offset = new Vector3(0f, 5f, -10f);

    [SerializeField]
    private Vector3 lookOffset = new Vector3(0f, 2.5f, 0f);

    [SerializeField]
    private float flowDirectionLerpSpeed = 0.5f;

    [SerializeField]
    private float verticalSensitivity = 1f;

    private Vector3 currentForward;
    private bool    firstTime = true;

    private float   yaw;

    public override CameraBehaviour.CameraPositioning GetPositionAndOrientation(CameraBehaviour.CameraPositioning currentPositioning)
    {
        if (player == null)
            return currentPositioning;

        Transform t = player.transform;
        Vector3 f   = player.riverDirection;
        // On the first call the forward snaps straight to the river direction. After that it lerps
        // slowly, so sudden flow changes don't jerk the camera.
        currentForward = !firstTime ? Vector3.Lerp(currentForward, f, Time.deltaTime*flowDirectionLerpSpeed) : f;

        ReferenceSystem sys = new ReferenceSystem(t.position, currentForward);

        currentPositioning.position = sys.TransformPoint(offset);

        Vector3 lookPoint = sys.TransformPoint(lookOffset);
        Vector3 lookDir = lookPoint - currentPositioning.position;

        // Input is multiplied by Time.timeScale, so mouse movement is ignored while time is
        // stopped. Pitch stays within -30 to 45 degrees, while yaw on the next line is unbounded
        // and uses a fixed factor of 2.
        verticleAngle   = Mathf.Clamp(verticleAngle + Input.GetAxis("Mouse Y") * Time.timeScale * verticalSensitivity, -30f, 45f);
        horizontalAngle += Input.GetAxis("Mouse X") * Time.timeScale * 2f;

        Quaternion q = Quaternion.AngleAxis(horizontalAngle, sys.up);
        // Orbits the offset position around the player position by the accumulated yaw about the
        // frame's up axis.
        currentPositioning.position = Math.RotateVectorAroundPoint(currentPositioning.position, sys.position, q);

        // Applied right to left: first the base look direction, then the pitch about the frame's
        // right axis, then the same yaw used for the position. This keeps the view consistent with
        // the orbit.
        currentPositioning.rotation = q*Quaternion.AngleAxis(verticleAngle,sys.right)*Quaternion.LookRotation(lookDir);
        currentPositioning.fieldOfView = 45f;// Close-up hack!

        // Clamp on surface
        currentPositioning.position = ClampOnSurface(currentPositioning.position);

        // Cleared only after a full pose has been computed, so currentForward holds a real value
        // before any lerp uses it.
        firstTime = false;
        return currentPositioning;
    }

    /// <summary>
    /// Maps the mouse x linearly across the screen to a yaw of -55 to 55 degrees. For example, a
    /// mouse at the centre gives a = 0.5 and a yaw of 0; at the right edge it gives 55.
    /// </summary>
    public void ResetAim() {
        float a = Input.mousePosition.x / Screen.width;
        horizontalAngle = Mathf.Lerp(-55f, 55f, a);
        verticleAngle = 0f;
    }

    /// <summary>
    /// Draws the axes of the unrotated look frame at the base camera point and at the look point.
    /// The mouse angles and surface clamp are not included.
    /// </summary>
    protected void OnDrawGizmosSelected()
    {
        if(player == null) return;

        Transform t = player.transform;
        PlayerBehaviour.ReferenceSystem sys = new PlayerBehaviour.ReferenceSystem(t.position, player.riverDirection);

        #region Forward angle gizmos

        Vector3 basePos     = sys.TransformPoint(offset);
        Vector3 lookPoint   = sys.TransformPoint(lookOffset);
        Vector3 lookDir = lookPoint - basePos;
        Quaternion lookRot = Quaternion.LookRotation(lookDir);

        Gizmos.color        = Color.red;            // X
        Gizmos.DrawRay(basePos, lookRot*(Vector3.right * 1f));

        Gizmos.color        = Color.green;          // Y
        Gizmos.DrawRay(basePos, lookRot*(Vector3.up * 1f));

        Gizmos.color        = Color.blue;           // Z
        Gizmos.DrawRay(basePos, lookRot*(Vector3.forward * 1f));

        Gizmos.color        = Color.red;            // X
        Gizmos.DrawRay(lookPoint, lookRot*(Vector3.right * 1f));

        Gizmos.color        = Color.green;          // Y
        Gizmos.DrawRay(lookPoint, lookRot*(Vector3.up * 1f));

        Gizmos.color        = Color.blue;           // Z
        Gizmos.DrawRay(lookPoint, lookRot*(Vector3.forward * 1f));

        #endregion
    }

    [ContextMenu("Configure from Scene Camera")]
    void FromSceneCamera() {

    }

}
