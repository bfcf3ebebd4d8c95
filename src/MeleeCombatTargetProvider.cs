/*
 * Finds a melee opponent for the entity spawned by the sibling PrefabSpawner, whose
 * instance-spawned event records the latest instance. GetTarget keeps returning the assigned
 * target while it still holds an Entity. Otherwise it searches for the nearest other entity of the
 * configured type within Range whose MeleeCombatAction is ReadyForBattle.
 */
using UnityEngine;

public class MeleeCombatTargetProvider : TargetProvider
{

    public float Range = 2f;
    public Entity.Type EntityType;
    public bool PlayRandomAnimation = true;
    public int AnimationIndex;

    [HideInInspector]
    public Transform AssignedTarget;

    private Transform spawnedObject;
    private BattleGround _battleGround;
    private BattleGround battleGround => _battleGround ?? (_battleGround = BattleGround.GetBattleGround(transform.position));
    private EntityManager manager => Singletons.GetInstance<EntityManager>();

    private PrefabSpawner _spawner;
    private PrefabSpawner spawner => _spawner ?? (_spawner = GetComponent<PrefabSpawner>());

    private void OnEnable()
    {
        // Removing the handler before adding it keeps a single subscription when the component is
        // disabled and enabled again.
        spawner.onInstanceSpawned -= Spawned;
        spawner.onInstanceSpawned += Spawned;
    }

    private void OnDestroy()
    {
        spawner.onInstanceSpawned -= Spawned;
    }

    private void Spawned(GameObject go)
    {
        spawnedObject = go.transform;
    }

    public override Transform GetTarget()
    {
        if (AssignedTarget != null && AssignedTarget.GetComponentInChildren<Entity>() != null)
            return AssignedTarget;
        // A null result is stored as well, so the next call searches again.
        AssignedTarget = GetClosestTarget();
        return AssignedTarget;
    }

    private Transform GetClosestTarget()
    {
        var targets = manager[EntityType];

        Transform closest = null;
        var minDistance = float.MaxValue;
        float distance;

        var spawnedEntity = spawnedObject.GetComponentInChildren<Entity>();
        // No search happens until the spawned fighter itself is ready for battle. Distances below
        // are measured from that entity, not from this object.
        if (spawnedEntity == null || (!spawnedEntity.GetComponentInChildren<MeleeCombatAction>().ReadyForBattle)) return null;
        var myPos = spawnedEntity.transform.position;

        MeleeCombatAction mca;
        for (int i = 0; i < targets.Count; ++i)
        {
            // Skips the spawned entity so it never picks itself.
            if (targets[i] != spawnedEntity)
            {
                mca = targets[i].GetComponentInChildren<MeleeCombatAction>();
                if (mca != null && mca.ReadyForBattle)
                {
                    distance = (myPos - targets[i].transform.position).magnitude;
                    if (distance < minDistance && distance < Range)
                    {
                        closest = targets[i].transform;
                        minDistance = distance;
                    }
                }
            }
        }
        return closest;
    }
}
