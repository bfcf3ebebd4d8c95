using UnityEngine;
using System;
using System.Collections.Generic;

/**
 * Singleton manager that can be used to gather all of a certain type of entity
 */
public class EntityManager : MonoBehaviour
{
	// Convenience accessor
	public static EntityManager instance
	{
		get { return Singletons.GetInstance<EntityManager>(true); }
	}
	
	private Dictionary<Entity.Type, List<Entity>> entities = new Dictionary<Entity.Type, List<Entity>>();
	private readonly List<Entity> EMPTY_LIST = new List<Entity>();
	
	public List<Entity> this[Entity.Type type]
	{
		get
		{
			// Try to get an entities type
			return entities.ContainsKey(type) ? entities[type] : EMPTY_LIST;
		}
		
		protected set
		{
			entities[type] = value;
		}
	}
	
	protected void Awake()
	{
		// Pre-populate all the types
		foreach(Entity.Type type in Enum.GetValues(typeof(Entity.Type)))
		{
			entities[type] = new List<Entity>();
		}
	}

	public void Register(Entity entity)
	{
		// Add to list
		List<Entity> list = this[entity.type];
		list.Add(entity);
	}
	
	public bool Unregister(Entity entity)
	{
		// Remove from list
		List<Entity> list = this[entity.type];
		return list.Remove(entity);
	}
}
