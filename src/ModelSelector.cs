/*
 * On start, swaps the child mesh for HANDSOME, or with about even odds for RANDOM; UGLY keeps the
 * current model.
 */
using UnityEngine;

public class ModelSelector : MonoBehaviour {

	public enum OrcType {
		RANDOM,
		UGLY,
		HANDSOME
	}

	[SerializeField] OrcType orcType;

	void Start () 
	{
		if(orcType == OrcType.HANDSOME || (orcType == OrcType.RANDOM && Random.value > 0.5f)) {
			GetComponentInChildren<MeshToggle>().SwapModel();
		}
	}
}
