/*
 * Each frame, compares the companion's and the player's travelled distances and sets the barrel's
 * speed multiplier, raising it when the companion trails a lead of neutralBandingDistance and
 * lowering it when ahead.
 */
using UnityEngine;

/**
 * This script modifies the companion's speed based on how far it is
 * from the player's position.
 */
public class CompanionRubberBanding : MonoBehaviour 
{
	private PlayerDistanceTracker playerDistance;
	private CompanionDistanceTracker companionDistance;
	private Barrel barrel;
	
	[SerializeField]
	private float minBanding = 0f;
	[SerializeField]
	private float maxBanding = 3f;
	[SerializeField]
	private float neutralBandingDistance = 10f;
	[SerializeField]
	private float bandingRange = 120f;

	private void Start ()
	{
		playerDistance = new PlayerDistanceTracker ();
		companionDistance = new CompanionDistanceTracker ( transform );
		barrel = GetComponent <Barrel>();
	}

	private void Update ()
	{
		// Example: companion 50, player 30 and neutral 10 give 10; 10 / 120 is about 0.083, so the
		// multiplier is Lerp(1, 0, 0.083), about 0.92.
		float distanceDifference = companionDistance.distanceTravelled - ( playerDistance.distanceTravelled + neutralBandingDistance );
		if ( distanceDifference < 0f )
		{
			// A gap beyond bandingRange clamps to 1, giving exactly maxBanding.
			float normalizedDistance = Mathf.Clamp01( -distanceDifference / bandingRange );
			barrel.speedMultiplier = Mathf.Lerp( 1f, maxBanding, normalizedDistance );
		}
		else
		{
			float normalizedDistance = Mathf.Clamp01( distanceDifference / bandingRange );
			barrel.speedMultiplier = Mathf.Lerp( 1f, minBanding, normalizedDistance );
		}
	}
}
