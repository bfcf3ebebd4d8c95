/*
 * Component on a Resources prefab that pairs the GUI style with the sound HobbitUI passes to
 * ButtonUtils for one style key.
 */
using UnityEngine;

public class StyleGroup : MonoBehaviour
{
	public GUIStyleAsset Style;
	public AudioAsset Audio;
}
