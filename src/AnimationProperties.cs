using UnityEngine;
using System.Collections.Generic;

/**
 * Holds the settings of each animation of a character (speed, layer, mixing transforms, events)
 * as AnimationEntry items and applies them to its Animation on Awake.
 */
public class AnimationProperties : MonoBehaviour
{
	public List<AnimationEntry> entries = new List<AnimationEntry>();

	private Animation _anim;
	public Animation anim
	{
		get
		{
			if (_anim == null)
			{
				_anim = GetComponentInChildren<Animation>();
			}
			return _anim;
		}
	}

	// Every transform the animation can move: the animated object and all below it.
	public Transform[] affectedTransforms
	{
		get { return anim.GetComponentsInChildren<Transform>(); }
	}

	protected void Awake()
	{
		foreach (AnimationEntry entry in entries)
		{
			entry.props = this;
			entry.Apply();
		}
	}
}
