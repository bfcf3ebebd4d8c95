/*
 * Tags a GameObject with a free-text object type string.
 */
using UnityEngine;

public class BogusObject : MonoBehaviour
{
	public string objectType;
}
