/*
 * Gives one camera its own fog, ambient light, halo and flare settings by swapping the global
 * RenderSettings around that camera's render. OnPreCull copies the scene values into the
 * s-prefixed fields, then applies the serialized ones. OnPostRender writes the saved values back,
 * so cameras that render afterwards see the scene's own settings. The calls must come in pairs,
 * because each OnPreCull overwrites the previous save.
 */
using UnityEngine;

/// This component sets custom RenderSettings for a camera just before it renders.
/// Closure is provided immediately after camera finishes rendering

[RequireComponent(typeof(Camera))]
public class CustomRenderSettings : MonoBehaviour
{
    /// <summary>
    /// Each serialized field pairs with an s-prefixed field that holds the scene's value during
    /// this camera's render.
    /// </summary>
    [SerializeField] private bool fog;
    private bool sFog;

    [SerializeField] private FogMode fogMode = FogMode.Linear;
    private FogMode sFogMode;

    [SerializeField] private Color fogColor = Color.blue;
    private Color sFogColor;

    [SerializeField] private float fogDensity = 0.1f;
    private float sFogDensity;

    [SerializeField] private float fogStartDistance = 10f;
    private float sFogStartDistance;

    [SerializeField] private float fogEndDistance = 50f;
    private float sFogEndDistance;

    [SerializeField] private Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
    private Color sAmbientLight;

    [SerializeField] private float haloStrength = 0.2f;
    private float sHaloStrength;

    [SerializeField] private float flareStrength = 0.2f;
    private float sFlareStrength;


    void Start()
    {
    }

    void OnPreCull()
    {
        if (!enabled) return;

        // save current scene rendersettings
        sFog = RenderSettings.fog;
        sFogMode = RenderSettings.fogMode;
        sFogColor = RenderSettings.fogColor;
        sFogDensity = RenderSettings.fogDensity;
        sFogStartDistance = RenderSettings.fogStartDistance;
        sFogEndDistance = RenderSettings.fogEndDistance;
        sAmbientLight = RenderSettings.ambientLight;
        sHaloStrength = RenderSettings.haloStrength;
        sFlareStrength = RenderSettings.flareStrength;
        // apply custom settings during camera rendering
        RenderSettings.fog = fog;
        RenderSettings.fogMode = fogMode;
        RenderSettings.fogColor = fogColor;
        RenderSettings.fogDensity = fogDensity;
        RenderSettings.fogStartDistance = fogStartDistance;
        RenderSettings.fogEndDistance = fogEndDistance;
        RenderSettings.ambientLight = ambientLight;
        RenderSettings.haloStrength = haloStrength;
        RenderSettings.flareStrength = flareStrength;
    }

    void OnPostRender()
    {
        // If the component is disabled between the two callbacks, the restore is skipped and the
        // custom settings stay global.
        if (!enabled) return;

        // restore scene rendersettings
        RenderSettings.fog = sFog;
        RenderSettings.fogMode = sFogMode;
        RenderSettings.fogColor = sFogColor;
        RenderSettings.fogDensity = sFogDensity;
        RenderSettings.fogStartDistance = sFogStartDistance;
        RenderSettings.fogEndDistance = sFogEndDistance;
        RenderSettings.ambientLight = sAmbientLight;
        RenderSettings.haloStrength = sHaloStrength;
        RenderSettings.flareStrength = sFlareStrength;
    }
}
