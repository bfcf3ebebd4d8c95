/*
 * Waits each frame until scene index 1 can be loaded from the stream, then loads it.
 */
using UnityEngine;
using System.Collections;

public class TempLoader : MonoBehaviour
{
	
	// Use this for initialization
	private IEnumerator Start ()
	{
	    while (!Application.CanStreamedLevelBeLoaded(1))
	        yield return null;

	    Application.LoadLevel(1);
	}
}
