using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MeshToggle : MonoBehaviour
{
    [SerializeField]
    private GameObject replace;

    public void SwapModel()
    {
        animation.enabled = false;
        var originalChildren = new List<Transform>();
        foreach(Transform child in transform)
        {
            originalChildren.Add(child);
        }

        var go = (GameObject)Instantiate(replace);
        var replaceTransform = go.transform;

        Transform sword = null;
        Transform arrow = null;
        Transform bow = null;
        Transform chest = null;

        var newChildren = new List<Transform>();
        foreach (Transform child in replaceTransform)
        {
            newChildren.Add(child);
        }

        foreach (var child in newChildren)
        {
            sword = sword ?? child.gameObject.FindInChildren<Transform>("Orc_Axe");
            arrow = arrow ?? child.gameObject.FindInChildren<Transform>("Arrow");
            bow = bow ?? child.gameObject.FindInChildren<Transform>("Elf_Bow");
            chest = chest ?? child.gameObject.FindInChildren<Transform>("Bip001 Spine2");

            var p = child.localPosition;
            var r = child.localRotation;
            child.parent = transform;
            child.localPosition = p;
            child.localRotation = r;
        }

        foreach(var child in originalChildren)
        {
            Destroy(child.gameObject);
        }

        Destroy(replaceTransform.gameObject);

        animation.enabled = true;
        animation.Play();

        StartCoroutine("ReconnectAnimationWithAlwaysAnimateTrick");

        transform.GetComponentInParents<LimbLookup>().SetLimb("Sword", sword);
        transform.GetComponentInParents<LimbLookup>().SetLimb("Arrow", arrow);
        transform.GetComponentInParents<LimbLookup>().SetLimb("Elf_Bow", bow);
        transform.GetComponentInParents<LimbLookup>().SetLimb("Chest", chest);

    }

    // This is a work around for a Unity issue.
    // When animating a skinned mesh that's been instanced, the mesh may not
    // be animated properly with its current culling type.
    // So we cache the culling type, switch it to another one, wait one frame
    // and set it back.
    private IEnumerator ReconnectAnimationWithAlwaysAnimateTrick()
    {
        var cache = animation.cullingType;
        animation.cullingType = (AnimationCullingType)cache.CycleEnum();

        yield return null;

        animation.cullingType = cache;
    }
}
