using System.Collections.Generic;
using UnityEngine;

public class DynamicFoamManager : MonoBehaviour
{
    protected const float fadeInSpeed = 20f;
    protected const float fadeOutSpeed = 0.3f;

    private Mesh mesh;
    private Vector3[] verts;
    private Color[] origColors;
    private Color[] dynamicColors;
    public LayerMask layermask = -1;

    private List<Collider> activeObjects = new List<Collider>();

    protected void Awake()
    {
        SetData(GetComponent<MeshFilter>());
    }

    protected void OnTriggerEnter(Collider c)
    {
        if (layermask.Contains(c.gameObject.layer))
            activeObjects.Add(c);
    }

    protected void OnTriggerExit(Collider c)
    {
        activeObjects.Remove(c);
    }

    protected void Update()
    {
        ProcessVertexColors();
    }

    protected void OnDestroy()
    {
        SetData(null);
    }

    public void SetData(MeshFilter filter)
    {
        // Reset the old mesh, if it exists.
        if (mesh != null)
            mesh.colors = origColors;

        if (filter == null)
        {
            mesh = null;
            verts = null;
            origColors = null;
            dynamicColors = null;
        }
        else
        {
            // Unpack the new mesh.
            Transform t = filter.transform;
            mesh = filter.sharedMesh;

            // Get the vertex count; assume it's equal to the colors count.
            int count = mesh.vertexCount;

            // Get the mesh data.
            verts = mesh.vertices;
            origColors = mesh.colors;
            dynamicColors = new Color[count];

            // Transform verticies to world coords.
            for (int i = 0; i < count; ++i)
                verts[i] = t.TransformPoint(verts[i]);

            // If there are no original colors, generate some.
            if (origColors.Length != count)
            {
                origColors = new Color[count];
                for (int i = 0; i < count; ++i)
                    origColors[i] = FoamAmountToColor(0f, Color.black);
            }
        }
    }

    private void ProcessVertexColors()
    {
        if (verts == null)
            return;

        float decay = Time.deltaTime * 2f;

        // For each vertex...
        for (int i = 0; i < verts.Length; ++i)
        {
            // Calculate the target color.
            Color target = FoamAmountToColor(1f, origColors[i]);

            // Get the current foam power; implicitly, this decays the vertex colors.
            float foamPower = Mathf.Clamp01(ColorToFoamAmount(dynamicColors[i]) - decay);

            // Update the color.
            dynamicColors[i] = Color.Lerp(origColors[i], target, foamPower);

            // For each object touching the foam; check if its the vertex in its bounds and...
            foreach (Collider c in activeObjects)
            {
                if (c.bounds.Contains(verts[i]))
                {
                    // Get the current foam power...
                    Color current = dynamicColors[i];
                    foamPower = ColorToFoamAmount(current);

                    // Update the foam power.
                    foamPower = Mathf.Clamp(foamPower + fadeInSpeed * Time.deltaTime, 0f, 0.5f);

                    // Convert the new foam power into a color.
                    dynamicColors[i] = FoamAmountToColor(foamPower, origColors[i]);
                }
            }
        }

        // Update the mesh.
        mesh.colors = dynamicColors;
    }

    private static float ColorToFoamAmount(Color color)
    {
        return Mathf.Clamp01(1f - color.b);
    }

    private static Color FoamAmountToColor(float amount, Color baseColor)
    {
        baseColor.b = Mathf.Clamp01(1f - amount);
        return baseColor;
    }
}
