using System;
using UnityEngine;

/**
 * The icon texture shown for one type of mission goal.
 */
[Serializable]
public class MissionIcon
{
	public MissionType type;
	public Texture2D texture;
}
