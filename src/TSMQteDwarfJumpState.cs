using UnityEngine;

/// <summary>
/// State for a dwarf jumping on to a barrel and fighting until victory
/// </summary>
public class TSMQteDwarfJumpState : TSMQteJumpState 
{
    [SerializeField]
    protected Transform rootTransform; // The root transform of the dwarf

    private BarrelFightStartEvent startEvent; // A reference to the start event, needed to get direction of the fight partner to jump over

    private Timer jumpTimer; // To time the jump

    private Vector3 startDir; // The direction the dwarf is facing when he starts forward jumping

    protected void OnEnable()
    {
        GameEvents.Subscribe<BarrelFightStartEvent>(OnJumpStart);
    }

    protected void OnDisable()
    {
        GameEvents.Unsubscribe<BarrelFightStartEvent>(OnJumpStart);
    }

    private void OnJumpStart(BarrelFightStartEvent evt)
    {
        // Only continue if the event is for us
        if (evt.victim.HasParent(rootTransform))
        {
            startEvent = evt;
            jumpTimer = new Timer(evt.jumpDuration);
        }
    }

    protected override void OnActivate()
    {
        base.OnActivate();
        startDir = Math.FlattenY(rootTransform.forward);
    }

    protected void FixedUpdate()
    {
        if (isActive)
        {
            RotateTowardsTarget();
        }
    }

    private void RotateTowardsTarget()
    {
        Vector3 targetDir = Math.FlattenY(startEvent.attacker.transform.position - rootTransform.position);
        Vector3 currentDir = Math.FlattenY(rootTransform.forward);

        Vector3 newDir = Vector3.Slerp(startDir, targetDir, jumpTimer.progress);
        Quaternion rot = Quaternion.FromToRotation(currentDir, newDir);
        Rigidbody rb = rootTransform.rigidbody;
        rb.rotation = rot * rb.rotation;
    }
};
