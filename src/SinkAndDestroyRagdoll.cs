/*
 * Lets this object float for floatTime seconds, then lowers the buoyancy of every RiverObject
 * under it toward zero over sinkTime seconds and destroys the object.
 */
using System.Collections;
using UnityEngine;

public class SinkAndDestroyRagdoll : MonoBehaviour
{
    [SerializeField]
    private float floatTime;
    [SerializeField]
    private float sinkTime;

    private RiverObject[] _riverObjects;

    private RiverObject[] riverObjects
    {
        get
        {
            if (_riverObjects == null)
            {
                // The child search runs once and its result is reused, so RiverObjects added later
                // are not included.
                _riverObjects = GetComponentsInChildren<RiverObject>();
            }

            return _riverObjects;
        }
    }

    private void Start()
    {
        StartCoroutine(WaitSinkNDestroy());
    }

    private IEnumerator WaitSinkNDestroy()
    {
        // Starting buoyancies are saved before the wait so each object's lerp runs from its
        // original value.
        float[] bouyancyValues = new float[riverObjects.Length];
        for (int i = 0; i < riverObjects.Length; i++)
        {
            bouyancyValues[i] = riverObjects[i].bouyancy;
        }

        yield return new WaitForSeconds(floatTime);

        Timer t = new Timer(sinkTime);
        while (t)
        {
            for (int i = 0; i < riverObjects.Length; i++)
            {
                riverObjects[i].bouyancy = Mathf.Lerp(bouyancyValues[i], 0, t.progress);
            }
            yield return null;
        }

        Destroy(gameObject);
    }
}
