/*
 * Stores settings for placing prefab instances on surfaces: layer masks for ground and for
 * objects, a list of named brushes and the objects already painted. Each brush holds a prefab,
 * spacing and angle ranges, a height offset, a parent transform and flags for surface rotation and
 * collision checks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class Bogus : MonoBehaviour
{
	public LayerMask groundLayers;
	
	public LayerMask objectLayers;
	
	[HideInInspector]
	public List<Brush> brushes = new List<Brush>();
	
	[HideInInspector]
	public List<GameObject> paintedObjects = new List<GameObject>();
	
	/// Brush.
	/// Contains individual ... brush properties. 
	/// Which paint? How close together? What angle? etc... 	
	[Serializable]
	public class Brush
	{
		public string brushName;
		public GameObject prefab;

		public float minDistance;
		public float maxDistance;
		
		public float minAngle;
		public float maxAngle;
		
		public float heightOffset;
		
		public Transform brushDirectory;
		
		public bool rotateToSurface = true;
		
		public bool checkObjectCollision = true;
	}
	
	public enum AngleMode {
		worldAligned,
		cameraAligned
	}
}
