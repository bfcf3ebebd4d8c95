/*
 * Spawns the player and raises a game-start event when the screen named startPhaseName activates,
 * or on enable if it is already active.
 */
using UnityEngine;

public class StartSpawner : MonoBehaviour
{
    [SerializeField]
    protected GameObject playerPrefab;
    [SerializeField]
    protected string startPhaseName;

    public GameObject prefab { get { return playerPrefab; } }
    
    private InterfaceManager _interfaceManager;
	private InterfaceManager interfaceManager
	{
		get
		{
			if (_interfaceManager == null)
			{
				_interfaceManager = Hierarchy.GetComponentWithTag<InterfaceManager>("Singletons");
			}

			return _interfaceManager;
		}
	}
	
	protected void OnEnable()
    {
        interfaceManager.onScreenActivated += OnScreenActivated;

        if (interfaceManager.IsActive(startPhaseName))
            Spawn();
    }

    protected void OnDisable()
    {
		// Uses the field, not the property, so disabling before any lookup does not start a
		// search.
		if (_interfaceManager == null)
			return;
        interfaceManager.onScreenActivated -= OnScreenActivated;
    }

    public void OnScreenActivated(InterfaceScreen screen)
    {
        if (screen.name == startPhaseName)
            Spawn();
    }

    protected virtual void Spawn()
    {
        // A player is instantiated only if no object tagged Player exists, but the start event is
        // raised on every call.
        if (Hierarchy.GetComponentWithTag<Transform>("Player") == null)
            Instantiate(playerPrefab, transform.position, transform.rotation);

        GameEvents.Invoke(new GameStartedEvent());
    }
}
