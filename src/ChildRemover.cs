using UnityEngine;

public class ChildRemover : MonoBehaviour
{
	// Delete all children (needed due to "Optimize Game Object" rendering setting)
	protected void Update () 
	{
		foreach (Transform child in transform)
		{
			Destroy(child.gameObject);
		}
	}
}
