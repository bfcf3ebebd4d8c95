/*
 * Queues objects and destroys all queued ones on the next Update of one instance, which
 * DontDestroyOnLoad keeps across scene loads. The queue is static, so nothing is destroyed until
 * Create has run.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectDestroyer : MonoBehaviour {
    private static ObjectDestroyer instance;

    public static void Create() {
        if (instance == null) {
            GameObject go = new GameObject("ObjectDestroyer");
            instance = go.AddComponent<ObjectDestroyer>();
            DontDestroyOnLoad(go);
        }
    }


    private static Stack<Object> toDestroy = new Stack<Object>();

    public static void DestroyObj(Object texture) {
        toDestroy.Push(texture);
    }

    void Update() {
        while (toDestroy.Count > 0) {
            Destroy(toDestroy.Pop());
        }
    }
}
