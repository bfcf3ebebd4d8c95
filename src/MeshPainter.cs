using UnityEngine;

/**
 * Marks the mesh of a river segment whose vertex colours, painted in the editor, hold the flow;
 * RiverSegment reads the mesh of its MeshFilter.
 */
[RequireComponent(typeof(MeshFilter))]
public class MeshPainter : MonoBehaviour
{
}
