using System;
using UnityEngine;

/// <summary>
/// Class stores in and out control points.
/// </summary>
[Serializable]
public class CurveControlPoint {
    public CurveControlPoint(Vector3 pos, Vector3 tangent) {
        position = pos;
        tangentDirection = tangent;
    }

    public Vector3 position;
    public Vector3 tangentDirection;

    public float ctrlIn = -1;
    public float ctrlOut = 1;

    /// <summary>
    /// Gets or sets the tangent in.
    /// </summary>
    /// <value>The in point in world coords.</value>
    public Vector3 inPoint {
        get { return position + ctrlIn * tangentDirection; }
        set {
            Vector3 newItemInPos = position - value;
            var newItemInDist = newItemInPos.magnitude;
            if (newItemInDist > 0f) {
                tangentDirection = newItemInPos / newItemInDist;
                ctrlIn = -newItemInDist;
            }
        }
    }

    /// <summary>
    /// Gets or sets the tangent out.
    /// </summary>
    /// <value>The out point in world coords.</value>
    public Vector3 outPoint {
        get { return position + ctrlOut * tangentDirection; }
        set {
            Vector3 newItemOutPos = value - position;
            float newItemOutLen = newItemOutPos.magnitude;
            if (newItemOutLen > 0f) {
                tangentDirection = newItemOutPos / newItemOutLen;
                ctrlOut = newItemOutLen;
            }
        }
    }

    public void Invert() {
        tangentDirection = -tangentDirection;
    }
}
