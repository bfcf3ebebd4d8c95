/*
 * Event data reporting which social action was attempted and whether it succeeded.
 */
using UnityEngine;

public struct FacebookEvent 
{
	public enum Type
	{
		LOGIN_AUTO,
		LOGIN_MANUAL,
		SUBMIT_SCORE,
		POST_TO_FACEBOOK
	}
	public readonly Type type;
	public readonly bool success;

	public FacebookEvent(Type type, bool success)
	{
		this.type = type;
		this.success = success;
	}
}
