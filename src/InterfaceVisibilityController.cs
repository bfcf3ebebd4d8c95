/*
 * Hides child HUD elements while at least one hider is registered. The first hider added sets
 * their alpha to 0, and removing the last one restores 1. Duplicate adds are ignored, and
 * RemoveHider reports whether the hider was registered. Pressing the 0 key toggles the controller
 * itself as a hider.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InterfaceVisibilityController : MonoBehaviour
{
    private List<MonoBehaviour> hiders = new List<MonoBehaviour>();

    public void AddHider(MonoBehaviour hider)
    {
        if (!hiders.Contains(hider))
        {
            hiders.Add(hider);
            if (hiders.Count == 1)
            {
                OnStateChanged(false);
            }
        }
    }

    public bool RemoveHider(MonoBehaviour hider)
    {
        if (hiders.Remove(hider))
        {
            if (hiders.Count == 0)
            {
                OnStateChanged(true);
            }
            return true;
        }

        return false;
    }

    protected virtual void OnStateChanged(bool active)
    {
        var targetAlpha = active ? 1.0f : 0.0f;

        foreach(var e in GetComponentsInChildren<HUDElement>())
        {
            e.alpha = targetAlpha;
        }
    }

    protected void Update()
    {
        if(Input.GetKeyDown(KeyCode.Alpha0))
        {
            if(hiders.Contains(this))
                RemoveHider(this);
            else
                AddHider(this);
        }
    }
}
