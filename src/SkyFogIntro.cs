using UnityEngine;

/// <summary>
/// The intro's sky: each call moves the ambient light to the next colour, darker as the rocks fall.
/// </summary>
public class SkyFogIntro : MonoBehaviour
{
    [SerializeField] Color[] colors =
    {
        new Color(0.75f, 0.7f, 0.65f), new Color(0.65f, 0.55f, 0.5f), new Color(0.6f, 0.4f, 0.3f),
        new Color(0.5f, 0.3f, 0.2f), new Color(0.45f, 0.35f, 0.3f), new Color(0.55f, 0.5f, 0.5f)
    };
    private int color_index;

    public static SkyFogIntro Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    public void changeAmbient()
    {
        RenderSettings.ambientLight = colors[color_index];
        color_index = (color_index + 1) % colors.Length;
    }
}
