using UnityEngine;

public class FloatingObject : MonoBehaviour {

    public float gravityMultiplier = 1f;

    public Vector3 centerOfBuoyancyOffset;
    public Vector3 centerOfMassOffset;

    public float floatHeight = 1f;
    public float bouyancy = 1f;
    public float bounceDamp = 1f;

    public float depth { get; private set; }

    private RaycastHit _surfaceInfo;
    public RaycastHit surfaceInfo { get { return _surfaceInfo; } private set { _surfaceInfo = value; } }

    private int layerMask;

    protected void Awake() {
        layerMask = new LayerMask().Add("Water");
    }

    protected void FixedUpdate() {

        // Move the center of mass to wherever it should be.
        Rigidbody r = rigidbody;
        r.useGravity = false;
        Vector3 gravity = Physics.gravity * gravityMultiplier;
        r.AddForce(gravity, ForceMode.Acceleration);
        r.centerOfMass = centerOfMassOffset;

        // Transform the center of buoyancy to world coordinates
        Vector3 cob = transform.TransformPoint(centerOfBuoyancyOffset);

        // Raycast from outside the water to the center of buoyancy
        if (!Physics.Raycast(cob + Vector3.up*100f, Vector3.down, out _surfaceInfo, float.PositiveInfinity, layerMask)) {
            _surfaceInfo = new RaycastHit();
        }
        
        // Calculate total magnitude of upwards force based on gravity magnitude and user setting
        Vector3 up = surfaceInfo.normal * -gravity.y * bouyancy;

        // Calculate how deep below surface we are
        depth = (1f - (cob.y - surfaceInfo.point.y)/floatHeight);

        if (depth > 0f) {
            // Add support force based on how deep we're below the surface
            Vector3 supportForce = up * (depth - r.velocity.y * bounceDamp);
            r.AddForceAtPosition(supportForce, cob, ForceMode.Acceleration);
        }
    }

    protected void OnDrawGizmosSelected() {
        Rigidbody b = rigidbody;
        b.centerOfMass = centerOfMassOffset;
        Transform t = transform;
        Vector3 cob = t.TransformPoint(centerOfBuoyancyOffset);
        Gizmos.color = new Color(0.1f,0.2f,1f,1f);
        Gizmos.DrawSphere(b.worldCenterOfMass, 0.1f);
        Gizmos.color = new Color(1f,0.4f,1f,1f);
        Gizmos.DrawSphere(cob, 0.1f);
        Gizmos.color = Color.red;
        Gizmos.DrawRay(cob, Vector3.down * floatHeight);
    }
}
