/*
 * Keeps one table, shared by all trackers, giving each river segment's distance from the river's
 * entry to that segment's inlet. Every constructor rebuilds it. The entry is the segment with an
 * unconnected IN point, and FloodFill walks OUT connections from there, adding straight-line hop
 * lengths.
 */
using UnityEngine;
using System.Collections.Generic;

public class DistanceTracker {

	static Dictionary<RiverSegment, SecureFloat> distanceTable = new Dictionary<RiverSegment,SecureFloat>();


	public DistanceTracker() {
		BuildDistanceTable();
	}
	
	
	public float totalDistance {
		get {
			float total = 0f;
			foreach(RiverSegment seg in distanceTable.Keys) {
				// Each segment counts as the straight gap between its first two connection points,
				// whatever other points it has.
				total = total + (seg.connectionPoints[1].position - seg.connectionPoints[0].position).magnitude;
			}
			return total;
		}
	}


	public static void BuildDistanceTable() {
		River river = Hierarchy.GetComponentWithTag<River>("River");
		RiverSegment entry = null;
		distanceTable.Clear();

		foreach(RiverSegment seg in river.segments) {
			distanceTable.Add(seg,0f);
			foreach(RiverConnectionPoint p in seg.connectionPoints) {
				if (p.connectedTo == null && p.type == RiverConnectionPoint.Type.IN) {
					entry = seg;
				}
			}
		}

		// The entry segment keeps zero, and the segment after it starts at the entry's own length.
		float distance = (entry.connectionPoints[1].position - entry.connectionPoints[0].position).magnitude;

		FloodFill(entry.connectionPoints[1].connectedTo, distance);
	}


	static void FloodFill(RiverConnectionPoint inPoint, SecureFloat distance) {
		// Zero also means unvisited, so the first path to reach a segment fixes its distance and
		// any loop stops here.
		if(distanceTable[inPoint.segment] != 0f) {
			return;
		}

		distanceTable[inPoint.segment] = distance;

		foreach(RiverConnectionPoint p in inPoint.segment.connectionPoints) {
			if (p.connectedTo != null && p.type == RiverConnectionPoint.Type.OUT) {
				// E.g. an inlet at 0,0,0 and an outlet at 3,0,4 add 5.
				float dist = distance + (p.position - inPoint.position).magnitude;
				FloodFill(p.connectedTo, dist);
			}
		}
	}


	public static float DistanceInSegment(Vector3 position, RiverSegment segment) {
		foreach(RiverConnectionPoint p in segment) {
			if (p.type == RiverConnectionPoint.Type.IN) {
				Vector3 diff = position - p.position;
				return diff.magnitude;
			}
		}
		return 0f;
	}


	public static float GetSegmentDistance(RiverSegment seg) {
		return distanceTable[seg];
	}
}
