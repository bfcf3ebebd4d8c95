/*
 * Marks an IN or OUT end of a river segment and holds a two-way link to a point on another
 * segment. ConnectTo validates the pair, clears old links on both points, links them and can move
 * this point's segment onto the target, a move that then spreads through the other linked points.
 */
using UnityEngine;

public class RiverConnectionPoint : MonoBehaviour
{
	public enum Type
	{
		IN,
		OUT
	}
	
    [HideInInspector]
    [SerializeField]
    private RiverSegment _segment = null;

    [SerializeField, HideInInspector]
    private RiverConnectionPoint _connectedTo = null;

    [SerializeField]
    private Type _type;

    public RiverSegment segment
    {
        get { return _segment; }
        set { _segment = value; }
    }

    public RiverConnectionPoint connectedTo
    {
        get { return _connectedTo; }
        private set { _connectedTo = value; }
    }

    public Type type
    {
        get { return _type; }
        private set { _type = value; }
    }

    public Vector3 position { get { return transform.position; } }
    public Quaternion rotation { get { return transform.rotation; } }

    /// <summary>
    /// Passing null is allowed and only clears this point's current link; an invalid target throws
    /// ArgumentException and leaves links unchanged.
    /// </summary>
    public void ConnectTo(RiverConnectionPoint target, bool realign = true)
    {
    	if (CanConnectTo(target))
    	{
	        BreakConnection();
	        
	        if (target != null)
	        {
	            // Breaking the target first frees any third point it was linked to.
	            target.BreakConnection();
	            target.connectedTo = this;
	            connectedTo = target;
	            
	            if (realign)
	            	AlignWith(target, new System.Collections.Generic.List<RiverSegment>());
	        }
        }
        else
        {
        	throw new System.ArgumentException("Cannot connect to given connection point", "cp");
        }
    }

    public void BreakConnection()
    {
        if (connectedTo != null)
        {
            connectedTo.connectedTo = null;
        }

        connectedTo = null;
    }
    
    private void AlignWith(RiverConnectionPoint cp, System.Collections.Generic.List<RiverSegment> movedSegments)
    {
		Debug.Log("Align '" + segment.name + "' with '" + cp.segment.name + "'");

		// Returns early when this segment was already placed during this alignment, which stops
		// cycles of linked segments.
		if (movedSegments.Contains(segment))
			return;

		// Applies the rotation that turns this point's orientation into cp's to the whole segment,
		// then shifts it by the remaining gap so both points coincide.
		segment.transform.rotation = cp.rotation * Quaternion.Inverse(rotation) * segment.transform.rotation;
        segment.transform.position += (cp.position - position);
        movedSegments.Add(segment);
		
		foreach (RiverConnectionPoint other in segment)
   		{
			// Each other linked neighbour is moved to meet this segment's point, not the other way
			// round.
			if (other != this && other.connectedTo != null)
				other.connectedTo.AlignWith(other, movedSegments);
		}
	}

    protected void OnDrawGizmosSelected()
    {
        GizmosUtils.DrawTransform(transform);
    }

    public bool CanConnectTo(RiverConnectionPoint other)
    {
        // Connecting to nothing is always valid.
        if (other == null)
            return true;

        // Cannot connect points to themselves.
        if (other == this)
            return false;

        // Cannot connect points on segments to each other.
        if (other.segment == segment)
            return false;

        // Cannot connect points to each other that are of the same type.
        if (other.type == type)
            return false;

        return true;
    }
}
