using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The settings rows: the chosen option's button is not interactable, the others are.
/// </summary>
public class SettingsSelection : MonoBehaviour
{
    // Lighting and visibility options 0 to 2, control schemes 1 and 2.
    [SerializeField] Button[] lighting;
    [SerializeField] Button[] visibility;
    [SerializeField] Button[] control;

    public static SettingsSelection Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    public void updateLighting(string x)
    {
        select(lighting, intParse.ParseFast(x));
    }

    public void updateVisibility(string x)
    {
        select(visibility, intParse.ParseFast(x));
    }

    public void updateControl(string x)
    {
        select(control, intParse.ParseFast(x) - 1);
    }

    private void select(Button[] row, int chosen)
    {
        for (int i = 0; i < row.Length; i++)
        {
            row[i].interactable = i != chosen;
        }
    }
}
