/*
 * Tracks which entities of selected types are inside this trigger and raises enter and exit events
 * for them. Entries are keyed by the collider's game object, and an entity already inside through
 * another collider is not added again, so it raises no second enter while it stays.
 */
using System.Collections.Generic;
using UnityEngine;

public class EntityTrigger : MonoBehaviour
{
    [SerializeField]
    private Entity.Type[] triggerTypes = new Entity.Type[1];

    private Dictionary<GameObject, Entity> _insiders = new Dictionary<GameObject, Entity>();

    /// <summary>
    /// Initialised with empty handlers so they can be invoked without a null check.
    /// </summary>
    public System.Action<Entity> onEntityEnter = (a) => { };
    public System.Action<Entity> onEntityExit = (a) => { };

    public IEnumerable<Entity> insiders { get { return _insiders.Values; } }
    public bool HasInsiders { get { return _insiders.Count > 0; } }

    protected void OnTriggerEnter(Collider c)
    {
        Entity entity;
        if (!IsUnregisteredEntity(c, out entity))
            return;

        // Add the entity.
        _insiders[c.gameObject] = entity;

        // Notify that an entity has entered.
        onEntityEnter(entity);
    }

    protected void OnTriggerExit(Collider c)
    {
        GameObject go = c.gameObject;
        if (!_insiders.ContainsKey(go))
            return;

        // Notify that an entity exited.
        onEntityExit(_insiders[go]);

        // Remove the entity.
        _insiders.Remove(go);
    }

    private bool IsUnregisteredEntity(Collider c, out Entity e)
    {
        e = c.GetComponentInParents<Entity>();
        return e != null && triggerTypes.Contains(e.type) && !_insiders.ContainsValue(e);
    }
}
