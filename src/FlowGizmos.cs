/*
 * Draws one ray per vertex of each child mesh collider, pointing along a direction River derives
 * from that vertex's colour, normal and tangent.
 */
using UnityEngine;

public class FlowGizmos : GizmosComponent
{
    protected override void DrawGizmos()
    {
        MeshCollider[] colliders = GetComponentsInChildren<MeshCollider>();

        foreach (MeshCollider meshCollider in colliders)
        {
            if (meshCollider.sharedMesh != null)
            {
                FlowGizmos.DrawFlowGizmos(meshCollider.transform, meshCollider.sharedMesh, scale);
            }
        }
    }

    public static void DrawFlowGizmos(Transform t, Mesh m, float scale = 1.0f)
    {
        int vertexCount = m.vertexCount;
        Vector3[] vertices = m.vertices;
        Color[] colours = m.colors;
        Vector4[] tangents = m.tangents;
        Vector3[] normals = m.normals;

        // Unity returns an empty array for missing vertex data, so meshes lacking colours,
        // tangents or normals stop here.
        if (colours.Length != vertexCount || tangents.Length != vertexCount || normals.Length != vertexCount)
        {
            // sanity check
            return;
        }

        for (int i = 0; i < vertexCount; i++)
        {
            Color col = colours[i];
            Vector3 flowTS = River.ColorToOffsetVector(col);
            flowTS = River.OffsetToDirection(flowTS, normals[i], tangents[i]);

            // Red and green in 0..1 become 0.5..1, so colour (0, 1) draws as (0.5, 1, 0).
            Gizmos.color = new Color(col.r*0.5f+0.5f, col.g*0.5f+0.5f, 0.0f, 1.0f);
            // TransformDirection ignores object scale, so ray length depends only on the flow
            // vector and scale.
            Gizmos.DrawRay(t.TransformPoint(vertices[i]), t.TransformDirection(flowTS) * scale );
        }
    }
}
