using UnityEngine;

/**
 * 	Script to emit water droplets as the player delves into the bosom of a river
*/

public class BarrelParticles : MonoBehaviour 
{	
	private class DynamicParticles {

		public readonly ParticleSystem particles;

		public readonly float emissionRate;

		public DynamicParticles (ParticleSystem particles) 
		{
			this.particles		= particles;
			this.emissionRate	= particles.emissionRate;
		}

		public void SetStrength (float amount)
		{
			particles.emissionRate = Mathf.Lerp(0f, emissionRate, amount);
		}
	}

	[SerializeField]
	private Barrel barrel;

    [SerializeField]
    private ParticleSystem particles;

	private DynamicParticles dp;

	protected void Start ()
	{	
		dp = new DynamicParticles(particles);
	}
	
	protected void Update () 
	{	
		float t 						= 0f; 
		Quaternion surfaceOrientation	= Quaternion.Euler(-90f, 0f, 0f);

		Vector3? flow = barrel.depth > 0f ? River.RaycastHitToFlowDirection(barrel.surfaceInfo) : null;

		if(flow != null) {

			Vector3 desired = flow.Value * barrel.speed;
			Vector3 actual	= barrel.rigidbody.velocity;
			Vector3 diff	= actual - desired;

			Vector3 impedingDiff	= Vector3.Project(diff, desired);
			float dist				= impedingDiff.magnitude;
			float desiredSpeed		= desired.magnitude;

			t = (0.5f * dist / desiredSpeed) * -Mathf.Sign(Vector3.Dot(impedingDiff, desired));
			t = Mathf.Clamp01(t);


			// This stuff does foam "dragging" so the particles emit a surfaceInfo tail

			float angle						= (t - 0.35f) * 270f; // 180+ is already "trailing", slightly less to smooth the transition
			Vector3 normalizedFlow			= flow.Value.normalized;
			Vector3 flowTangent				= Vector3.Cross(normalizedFlow, Vector3.up).normalized;

			surfaceOrientation = Quaternion.AngleAxis(angle, flowTangent) * surfaceOrientation;
		}

		// Set particle emission
		dp.SetStrength(t);

		// Set particle emitter pos
		transform.position = barrel.surfaceInfo.point;

		transform.rotation = surfaceOrientation;
	}
}
