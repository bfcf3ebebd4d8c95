using UnityEngine;
using System.Collections.Generic;

/**
 * Names the transforms of a character's model that other scripts need (the arrow in the hand,
 * the bow, the sword, the chest), so that they find them whatever the model's bone names are.
 * Limbs are set in the inspector, or by SetLimb when a model is swapped.
 */
public class LimbLookup : MonoBehaviour
{
	[System.Serializable]
	public class Limb
	{
		public string name;
		public Transform transform;
	}

	[SerializeField]
	private List<Limb> limbs = new List<Limb>();

	public Transform GetLimb(string name)
	{
		foreach (Limb limb in limbs)
		{
			if (limb.name == name)
				return limb.transform;
		}
		return null;
	}

	public void SetLimb(string name, Transform limbTransform)
	{
		foreach (Limb limb in limbs)
		{
			if (limb.name == name)
			{
				limb.transform = limbTransform;
				return;
			}
		}
		Limb added = new Limb();
		added.name = name;
		added.transform = limbTransform;
		limbs.Add(added);
	}
}
