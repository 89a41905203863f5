using UnityEngine;

/// <summary>
/// The menu camera: its animation, and the saved quality and shadows applied.
/// </summary>
public class CameraFollowMenu : MonoBehaviour
{
    [SerializeField] Animator anim;

    public static CameraFollowMenu Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    public void setMenuAnim(string anim_name)
    {
        anim.Play(anim_name);
    }

    public void updateQuality()
    {
        QualitySettings.SetQualityLevel(intParse.ParseFast(SavingManager.getDecData(0, "quality")));
    }

    public void updateVision()
    {
        QualitySettings.shadows = SavingManager.getDecData(0, "shadows") == "0" ? ShadowQuality.Disable : ShadowQuality.All;
    }
}
