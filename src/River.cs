using System;
using System.Collections.Generic;
using UnityEngine;

public class River : MonoBehaviour
{
    public Material[] waterMaterials;
    public List<RiverSegment> segments;
    public float speed;

    public static Vector3 ColorToOffsetVector(Color c)
    {
        return new Vector3(c.r * 2f - 1f, 0f, c.g * 2f - 1f);
    }

    public static Color OffsetVectorToColor(Vector3 offset, Color baseColor)
    {
        baseColor.r = (offset.x + 1f) / 2f;
        baseColor.g = (offset.z + 1f) / 2f;
        return baseColor;
    }

    /// <summary>
    /// Uses barrycentric coordinates and mapped tangent space values to calculate the flow direction vector for a given raycast.
    /// </summary>
    public static Vector3? RaycastHitToFlowDirection(RaycastHit info)
    {
        RiverSegment segment = info.collider == null ? null : info.collider.GetComponentInParents<RiverSegment>();
        if (segment == null)
            return null;

        Vector3 barry = info.barycentricCoordinate;
        int[] tris = segment.meshData.triangles;
        Color[] cols = segment.meshData.colors;
        Vector3[] norms = segment.meshData.normals;
        Vector4[] tangents = segment.meshData.tangents;

        // Get the indices of the hit triangle's verts.
        int i1 = tris[info.triangleIndex * 3],
            i2 = tris[info.triangleIndex * 3 + 1],
            i3 = tris[info.triangleIndex * 3 + 2];

        // Interpolate some data.
        Color vertColor = cols[i1] * barry.x + cols[i2] * barry.y + cols[i3] * barry.z;
        Vector3 surfaceNormal = norms[i1] * barry.x + norms[i2] * barry.y + norms[i3] * barry.z;
        Vector4 tangent = tangents[i1] * barry.x + tangents[i2] * barry.y + tangents[i3] * barry.z;

        // Convert the vert color into a local direction vector represented by an offset to the tangent space.
        Vector3 tsOffset = ColorToOffsetVector(vertColor);

        // Translate the offset into a local direction vector.
        Vector3 localDirection = OffsetToDirection(tsOffset, surfaceNormal, tangent);

        // Transform the vector into world space.
        return info.collider.transform.TransformDirection(localDirection);
    }

    public static Vector3? RaycastHitToRiverDirection(RaycastHit info)
    {
        RiverSegment segment = info.collider == null ? null : info.collider.GetComponentInParents<RiverSegment>();
        if (segment == null)
            return null;

        Vector3 barry = info.barycentricCoordinate;
        int[] tris = segment.meshData.triangles;
        Vector4[] tangents = segment.meshData.tangents;

        // Get the indices of the hit triangle's verts.
        int i1 = tris[info.triangleIndex * 3],
            i2 = tris[info.triangleIndex * 3 + 1],
            i3 = tris[info.triangleIndex * 3 + 2];

        // Interpolate some data.
        Vector4 tangent = tangents[i1] * barry.x + tangents[i2] * barry.y + tangents[i3] * barry.z;

        // Convert the tangent into the desired direction: (tangent.xyz * tangent.w)
        Vector3 localTangent = tangent;
        localTangent = localTangent * tangent.w;

        // Transform the vector into world space.
        return info.collider.transform.TransformDirection(localTangent);
    }

    public static Vector3 OffsetToDirection(Vector3 offset, Vector3 normal, Vector4 tangent)
    {
        normal = Vector3.Normalize(normal);
        Vector3 t = Vector3.Normalize(tangent);
        Vector3 b = (Vector3.Cross(normal, t).normalized) * tangent.w;

        return offset.x * b + offset.y * normal + offset.z * t;
    }
}
