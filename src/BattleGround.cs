/*
 * Groups fighters into circular zones on the XZ plane and picks targets from them. Every enabled
 * zone adds itself to a shared static list and removes itself when disabled. The static lookup
 * scans that list to find a zone covering a position, or else the nearest one. Callers add and
 * remove members as plain game objects. When a zone has no members, picking a target falls back to
 * the zones it opposes.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleGround : MonoBehaviour {

    [SerializeField] private float _radius;

    private static List<BattleGround> grounds = new List<BattleGround>();
    
    // set of other grounds this ground interacts with
    public BattleGround[] opposingGrounds = new BattleGround[0];

    private List<GameObject> members = new List<GameObject>();

    public float radius {
	get { return _radius; }
	private set { _radius = value; }
    }

    public bool hasMembers {
	get { return members.Count > 0; }
    }

    /// <summary>
    /// Returns the first registered zone whose radius covers pos, in registration order rather than
    /// the closest. Failing that, it returns the zone with the nearest centre by squared XZ
    /// distance, or null when no zone is enabled.
    /// </summary>
    public static BattleGround GetBattleGround( Vector3 pos ) {
	BattleGround closestGround = null;
	
	// really dumb, O(n)
	float closestDist = float.PositiveInfinity;
	foreach( var g in grounds ) {
	    if( g.WithinRadius( pos ) ) {
		return g;
	    }
	    float d = (g.transform.position - pos).FlattenY().sqrMagnitude;
	    if( d < closestDist ) {
		closestGround = g;
		closestDist = d;
	    }
	}
	return closestGround;

    }

    protected void OnEnable() {
	grounds.Add( this );
    }

    protected void OnDisable() {
	grounds.Remove( this );
    }
    
    protected void OnDrawGizmos() {
	Gizmos.color = Color.blue;
	GizmosUtils.DrawCircleXZ( transform.position, radius ); 	

	Gizmos.color = Color.red;	
	Vector3 srcPos = transform.position;
	foreach( var ground in opposingGrounds ) {
	    GizmosUtils.DrawGradientArrow( srcPos, ground.transform.position - srcPos, (1.0f/5.0f) * ground.radius, (1.0f/2.0f)* ground.radius, Vector3.up, Color.blue, Color.red );
	}
    }

    public bool WithinRadius( Vector3 point ) {
	return (this.transform.position - point).FlattenY().sqrMagnitude <= radius * radius;
    }

    public void AddMember( GameObject go ) {
	members.Add( go );
    }

    public bool RemoveMember( GameObject go ) {
	return members.Remove( go );
    }
    
    public void RemoveAllMembers() {
	members.Clear();
    }

    public GameObject GetMember() {
	// An empty zone scans opposingGrounds in array order and picks from the first one that has
	// members, returning null if none has any.
	if( members.Count == 0 ) {
	    // search out to the opposing grounds
	    for( int i = 0; i < opposingGrounds.Length; ++i ) {
		if( opposingGrounds[ i ].hasMembers ) {
		    return opposingGrounds[i].members.PickRandom();
		}
	    }
	    return null;
	}
	
	return members.PickRandom();
    }

}
