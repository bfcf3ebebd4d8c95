/*
 * Gives each spawned character its own working copy of the configured orders. When the base
 * spawner raises onInstanceSpawned, each reference order is remapped onto the matching scripted
 * action component inside the new instance. The remapped order keeps the reference order's target
 * provider. The resulting list is handed to the instance's ScriptedActionSequence.
 */
using UnityEngine;
using System.Collections.Generic;

// handles simple spawning of a predetermined enemy on startup
// call spawn in order to generate that prefab 
public class NPCSpawner : RemovablePrefabSpawner {

    [SerializeField]
    public List<Order> orders = new List<Order>();

    protected void OnEnable() {
	base.OnEnable();
	onInstanceSpawned += OnSpawned;
    }

    protected void OnDisable() {
	base.OnDisable();
	onInstanceSpawned -= OnSpawned;
    }
    
    protected void OnSpawned( GameObject instance ) {
	List<Order> finalOrders = ConstructOrderList( instance, orders );
	ScriptedActionSequence seq = instance.GetComponentInChildren<ScriptedActionSequence>();
	if( seq != null ) {
	    seq.SetOrders( finalOrders );
	} else {
	    Debug.LogError( "Invalid prefab used", instance );
	}
    }

    // finds the corresponding script actions from the refOrders and creates a new order with that script action but with a different target provider.
    public List<Order> ConstructOrderList( GameObject targetObject, List<Order> refOrders ) {

	List<Order> mappedOrders = new List<Order>();
	
	// A null target yields an empty list.
	if( targetObject != null ) {
	    Transform t = targetObject.transform;
	    for( int i = 0; i < refOrders.Count; ++i ) {
		var o = refOrders[ i ];
		
		// Orders with no action, or whose action HasParent reports as already under the instance,
		// are skipped. Otherwise the first component of the action's type anywhere in the
		// instance, inactive children included, is used. Two orders of one action type therefore
		// map to the same component.
		if( o.action != null && !o.action.HasParent( t ) ) {
		    // only looking for script actions, which will implement action (otherwise, they don't serve a purpose.)
		    var action = targetObject.GetComponentInChildren( o.action.GetType(), true ) as ScriptedAction;
		    if( null != action ) {
			mappedOrders.Add( new Order( action, o.targetProvider ) );
		    }
		} 
	    }
	}
	return mappedOrders;
    }

}
