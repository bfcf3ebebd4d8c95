/*
 * In the editor, draws the route a spawner's orders will take. It starts at the spawner, then for
 * each order whose TransformTargetProvider resolves a target, it draws a sphere at that target and
 * a line from the previous point. Outside the editor the component destroys itself in Awake.
 */
using UnityEngine;

// simple gizmo provider for NPC spawner.  this is meant to provide a basic visual representation about the script actions a prefab is configured to execute; use it like a library in Behavior Editor Mode to configure your spawners
[RequireComponent( typeof(NPCSpawner ) )]
public class NPCSpawnerGizmos : GizmosComponent {


    protected void Awake() {
	if( !Application.isEditor ) {
	    Destroy( this );
	}
    }
    
    protected override void DrawGizmos () {

	// grab reference to the spawner
	var spawner = base.GetComponent< NPCSpawner >();
	if( spawner != null ) {
	    
	    var currColor = Gizmos.color;

	    var spawnerPosition = transform.position;
	    Vector3 srcPos = spawnerPosition;
	    foreach( var order in spawner.orders ) {
		var provider = order.targetProvider as TransformTargetProvider;
		if( provider == null ) {
		    continue;
		}
		var target = provider.GetTarget();
		if( target == null ) {
		    continue;
		}

		Gizmos.color = currColor * Color.cyan;
		Vector3 targetPosition = target.position;
		Gizmos.DrawSphere( targetPosition, 0.2f * scale );
		Gizmos.DrawLine( srcPos, targetPosition );

		// Chaining from the last drawn target keeps the route in order even when orders are
		// skipped.
		srcPos = targetPosition;
	    }

	}
    }
}
