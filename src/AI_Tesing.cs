/*
 * Declares two empty subclasses of Node that add no members.
 */
using UnityEngine;
using Nodes;

public class NodeTypeA : Node {
 
}

public class NodeTypeB : Node {

}
