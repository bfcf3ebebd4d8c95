using UnityEngine;
using System.Collections;

/* Destroys game object after a specificed amount of seconds. */
public class DestroyAfterTime : MonoBehaviour
{
	public float destroyAfterSeconds;
	
	IEnumerator Start()
	{
		Timer t = new Timer( destroyAfterSeconds );
		
		while( t ) {
			yield return null;
		}
		
		Hierarchy.SafeDestroy( gameObject );
	}
}
