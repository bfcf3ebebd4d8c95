/*
 * A river component that adds nothing but its own type.
 */
using UnityEngine;

public class RiverObstacle : RiverComponent
{
	
}
