/*
 * Wraps a serialized GUIStyle. In play mode callers share one lazily made copy, so runtime changes
 * such as font resizing stay off the asset. In the editor they get the serialized style itself.
 */
using UnityEngine;

public class GUIStyleAsset : ScriptableObject
{
    [SerializeField]
    GUIStyle _guiStyle;
    [System.NonSerialized]
    GUIStyle internalCopy;

    public GUIStyle guiStyle
    {
        get
        {
            if (!Application.isPlaying)
                return _guiStyle;

            if (internalCopy == null)
                internalCopy = GetCopy();

            return internalCopy;
        }
    }

    public GUIStyle GetCopy()
    {
        return new GUIStyle(_guiStyle);
    }

    public static implicit operator GUIStyle(GUIStyleAsset asset)
    {
        return asset.guiStyle;
    }
}
