using UnityEngine;

/// <summary>
/// The menu canvas: hides one page and shows another; 99 means none.
/// </summary>
public class CanvSwitch : MonoBehaviour
{
    [SerializeField] GameObject[] pages;

    public static CanvSwitch Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    public void switch_page_go_fast(int hide, int show)
    {
        if (hide != 99)
        {
            pages[hide].SetActive(false);
        }
        if (show != 99)
        {
            pages[show].SetActive(true);
        }
    }
}
