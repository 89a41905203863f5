/*
 * Refreshes cart entries from the table 1 keys crtv1 to crtv5, with one public method per entry.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The cart page: counts of items 1 to 3, and whether items 4 and 5 are owned.
/// </summary>
public class UpdateStatus : MonoBehaviour
{
    [SerializeField] Text[] counts;
    [SerializeField] GameObject[] owned;

    public static UpdateStatus Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    public void updateCart1()
    {
        updateCart(1);
    }

    public void updateCart2()
    {
        updateCart(2);
    }

    public void updateCart3()
    {
        updateCart(3);
    }

    public void updateCart4()
    {
        updateCart(4);
    }

    public void updateCart5()
    {
        updateCart(5);
    }

    /// <summary>
    /// Entries 1 to 3 write their value into counts[n - 1], and entries 4 and 5 toggle owned[n -
    /// 4]. So updateCart5 shows owned[1] only when crtv5 is "1", and a missing key hides it.
    /// </summary>
    private void updateCart(int n)
    {
        string value = SavingManager.getData(1, "crtv" + n);
        if (n < 4)
        {
            counts[n - 1].text = value;
        }
        else
        {
            owned[n - 4].SetActive(value == "1");
        }
    }
}
