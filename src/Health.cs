/*
 * Tracks an entity's hit points between 0 and 100. Damage builds hit data, passes it through each
 * enabled modifier, and then subtracts the result unless it is blocked or not positive. A hit that
 * leaves zero health is marked KILLED, and onHit then fires; its built-in handler broadcasts an
 * EntityHitEvent. Once dead, only Reset brings the object back to life.
 */
using UnityEngine;

public class Health : MonoBehaviour {

    public const float MAX_HEALTH = 100f;

    [SerializeField]
    private Entity _entity;
    public Entity entity { get { return _entity; } }

    [SerializeField]
    private float _health = MAX_HEALTH;
    public float health {
        get {
            return _health;
        }
        private set {
            // The stored value is clamped, but alive is judged from the unclamped value.
            _health = Mathf.Clamp(value, 0f, MAX_HEALTH);
            alive = value > 0f;
        }
    }

    private bool _alive = true;
    public bool alive {
        get {
            return _alive;
        }
        private set {
            // The AND latches death: once false, this setter can never make alive true again.
            _alive = _alive && value;
        }
    }

    [SerializeField]
    private HitModifier[] modifiers;

    /// <summary>
    /// Handlers added later run in addition to this built-in broadcast.
    /// </summary>
    public event System.Action<HitData> onHit = (HitData data) => {
        GameEvents.Invoke(new EntityHitEvent(data));
    };

    public event System.Action<float, bool> onHeal = delegate {};

    public void Damage(DamageType type, Entity.Type offenderType, float amount) {
        if (alive && enabled) {
            HitData data = new HitData(type, offenderType, entity, amount);
            // Modify the hit data based on character state
            foreach (HitModifier m in modifiers) {
                if (m.enabled) {
                    data = m.Modify(data);
                }
            }
            // Blocked hits and amounts of zero or less change nothing and raise no event.
            if (data.result != HitData.ResultType.BLOCKED && data.amount > 0f) {
                health -= data.amount;
                if (!alive) {
                    data.result = HitData.ResultType.KILLED;
                }
                // Trigger character events here
                onHit(data);
            }
        }
    }

    public void AddHealth(float amount) {
        // Healing a dead object does nothing.
        if (alive) {
            health += amount;
            onHeal(amount, false);
        }
    }

    public void Reset() {
        health = MAX_HEALTH;
        // The field is written directly because the alive setter cannot turn false back to true.
        _alive = true;
        onHeal(MAX_HEALTH, true);
    }
}
