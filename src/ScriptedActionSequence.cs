/*
 * A state that runs its orders one after another. IsValid advances past a completed order, assigns
 * the next order's provider, and reports whether that order's action is valid. Run then makes it
 * the current order, which deactivates the previous action, activates the new one and runs it. The
 * sequence stops after the last order instead of looping. Deactivating the state deactivates the
 * current action.
 */
using UnityEngine;
using System.Collections.Generic;


//! Runs and manages scripted actions. 
public class ScriptedActionSequence : State {

    //! List of initial actions to be loaded upon startup.
    [SerializeField]
    private List<Order> initialOrderList = new List<Order>();

    //! Ordered list of scripted actions that this object should activate
    private LinkedList<Order> orders = new LinkedList<Order>();
    //! Next action in the execution list to run
    private LinkedListNode<Order> executionOrder;
    
    //! The current order
    private LinkedListNode<Order> _currentOrder;
    
    //! Currently executing action
    public LinkedListNode<Order> currentOrder {
	get { return _currentOrder; }
	set {
	    if( value != _currentOrder ) {
		if( _currentOrder != null ) {
		    _currentOrder.Value.action.Deactivate();
		}
		if( value != null ) {
		    value.Value.action.Activate();
		}
		_currentOrder = value;
	    }
	}
    }

    protected void Awake() {
	SetOrders( initialOrderList );
    }
    
    //! Is the state valid?  Attempts to always run the next valid command.
    public override bool IsValid() {
	// update the next command to execute
	executionOrder = GetExecutionEntry();
	// Run uses the entry stored here, so IsValid has to be called before each Run.
	return executionOrder != null && executionOrder.Value.action.IsValid();
    }

    protected override void OnDeactivate() {
	currentOrder = null;
	base.OnDeactivate();
    }
    
    // makes sure that the current order is set to something valid
    public override void Run ()
    {
	currentOrder = executionOrder;
	if (currentOrder != null) {
	    currentOrder.Value.action.Run ();
	}
    }
        

    
    //! Return the next order to execute
    private LinkedListNode<Order> GetExecutionEntry() {
	// Advances at most one step per call, so a following order that is already complete is passed
	// over on the next call.
	if( executionOrder != null && executionOrder.Value.action.IsComplete() ) {
	    //move to next order
	    var next = executionOrder.Next;
	    if( next == null ) {
		//! don't loop (someone else can, if they want)
		return null;
	    }
	    next.Value.AssignTargetProvider();
	    return next;
	}
	return executionOrder;
    }

    //! Copy the given list of orders into our own
    public void SetOrders( List<Order> orders ) {
	this.orders = new LinkedList<Order>( orders );
	executionOrder = this.orders.First;

	// Every provider is assigned up front, and each later order is assigned again when the
	// sequence reaches it.
	for( int i = orders.Count - 1; i >= 0; --i ) {
	    orders[ i ].AssignTargetProvider();
	}

    }
    
}
