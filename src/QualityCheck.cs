using UnityEngine;

/// <summary>
/// Counts frames over 3 s of real time and picks the quality: "1" at 30 frames a second or more.
/// </summary>
public class QualityCheck : MonoBehaviour
{
    private float start_time;
    private int frames;

    public static QualityCheck Instance { get; private set; }

    void Awake()
    {
        Instance = this;
        enabled = false;
    }

    public void StartUpdate()
    {
        start_time = Time.realtimeSinceStartup;
        frames = 0;
        enabled = true;
    }

    void Update()
    {
        frames++;
        float passed = Time.realtimeSinceStartup - start_time;
        if (passed >= 3)
        {
            enabled = false;
            string quality = frames / passed >= 30 ? "1" : "0";
            SavingManager.setDecData(0, "quality", quality);
            CameraFollowMenu.Instance.updateQuality();
            SettingsSelection.Instance.updateLighting(quality);
        }
    }
}
