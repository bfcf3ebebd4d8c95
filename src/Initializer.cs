using System.Collections;
using UnityEngine;

// One step of a level's initialization (LevelInitialization runs them in order).
public abstract class Initializer : MonoBehaviour {
	public float progress { get; protected set; }

	public Coroutine Initialize() {
		return StartCoroutine(Run());
	}

	protected abstract IEnumerator Run();
}
