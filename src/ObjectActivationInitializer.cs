using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Initializes the level's objects by activating them, one a frame.
public class ObjectActivationInitializer : Initializer {
	[SerializeField]
	private List<GameObject> objects;

	protected override IEnumerator Run() {
		for (int i = 0; i < objects.Count; i++) {
			objects[i].SetActive(true);
			progress = (i + 1f) / objects.Count;
			yield return null;
		}
		progress = 1f;
	}
}
