/*
 * An empty component type, used as a base by RiverObstacle.
 */
using UnityEngine;

public class RiverComponent : MonoBehaviour
{
	
}
