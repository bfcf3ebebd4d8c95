/*
 * Event data with the player's transform and the river segment it entered.
 */
using UnityEngine;

public struct PlayerEnteredSegmentEvent
{
	public readonly RiverSegment segment;
	public readonly Transform player;
	
	public PlayerEnteredSegmentEvent(Transform player, RiverSegment segment)
	{
		this.player = player;
		this.segment = segment;
	}
}
