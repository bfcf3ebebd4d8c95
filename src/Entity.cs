using UnityEngine;

/**
 * Marks a character or object as a kind of entity (the player, a companion, an orc...). While
 * enabled it is registered with the EntityManager under its type; IsValidTarget says whether
 * target providers may pick it.
 */
public class Entity : MonoBehaviour
{
	public enum Type
	{
		PLAYER,
		COMPANION,
		ORC,
		ELF,
		TREE,
		NONE
	}

	public Type type;

	public bool IsValidTarget = true;

	protected void OnEnable()
	{
		EntityManager.instance.Register(this);
	}

	protected void OnDisable()
	{
		EntityManager.instance.Unregister(this);
	}
}
