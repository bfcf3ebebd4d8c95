/*
 * Pairs a scripted action with a target provider, serialized so orders can be set up in the
 * inspector. AssignTargetProvider copies the provider onto the action and throws if the action is
 * null.
 */
using UnityEngine;

/**
An order is composed of a script action and a target provider (which understands how to find a particular object to operate on)
*/
[System.Serializable]
public class Order {

    public ScriptedAction action;
    public TargetProvider targetProvider;

    public Order( ScriptedAction action = null, TargetProvider targetProvider = null ) {
	this.action = action;
	this.targetProvider = targetProvider;
    }
    
    public void AssignTargetProvider() {
	action.targetProvider = targetProvider;
    }
}
