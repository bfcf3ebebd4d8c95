using UnityEngine;

public struct CompanionEnteredSegmentEvent
{
	public readonly Transform companion;       // The transform of the Barrel entering the segment
	public readonly RiverSegment segment;       // The RiverSegment entered
	
	public CompanionEnteredSegmentEvent(Transform companion, RiverSegment segment)
	{
		this.companion = companion;
		this.segment = segment;
	}
}
