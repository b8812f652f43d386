/*
 * SetBlend writes the _Blend float to the material of each renderer listed on the last awakened
 * instance; with no instance, nothing happens.
 */
using UnityEngine;

public class TractorLights : MonoBehaviour
{
    public Renderer[] lights;

    private static TractorLights INSTANCE;

    void Awake()
    {
        INSTANCE = this;
    }

    // Brake-light blend of the level's lights.
    public static void SetBlend(float blend)
    {
        if (!INSTANCE) return;
        foreach (Renderer light in INSTANCE.lights)
        {
            light.material.SetFloat("_Blend", blend);
        }
    }
}
