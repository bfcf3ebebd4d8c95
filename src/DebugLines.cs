/*
 * Keeps static debug text: Add queues lines that Update clears each frame, while SetFixed lines
 * persist.
 */
using System.Collections.Generic;
using UnityEngine;

public class DebugLines : MonoBehaviour {
    static List<string> debugLines = new List<string>();
    static Dictionary<string, string> debugLinesFixed = new Dictionary<string, string>();

    void Update() {
        // clear list every frame so stuff doesn't stack up
        debugLines.Clear();
    }

    public static void SetFixed(string key, string line) {
        // Repeating a key replaces its earlier line instead of adding another.
        debugLinesFixed[key] = line;
    }

    public static void Add(string line) {
        debugLines.Add(line);
    }
}
