/*
 * Scrolls the global _UVOffset shader vector at a constant speed per component.
 */
using UnityEngine;

public class WaterSystem : MonoBehaviour
{
    [SerializeField] private Vector4 speed = new Vector4(.3f, 0f, .33f, 0f);

    protected void Update()
    {
        Vector4 offset = speed * Time.time;

        // Example: speed.x 0.3 at time 4.5 gives 1.35, wrapped to 0.35.
        offset = new Vector4(offset.x % 1f, offset.y % 1f, offset.z % 1f, offset.w % 1f);

        Shader.SetGlobalVector("_UVOffset", offset);
    }
}
