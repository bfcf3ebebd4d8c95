using UnityEngine;
using System.Collections;

/**
 * Runs coroutines for classes that are no MonoBehaviour, on a component kept by Singletons.
 */
public class Coroutines : MonoBehaviour
{
	public static Coroutine Run(IEnumerator routine)
	{
		return Singletons.GetInstance<Coroutines>(true).StartCoroutine(routine);
	}
}
