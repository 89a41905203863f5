using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The gold labels: the last change, and the saved total refreshed every frame.
/// </summary>
public class gold_scores : MonoBehaviour
{
    [SerializeField] Text gold_text;
    [SerializeField] Text change_text;

    public static gold_scores Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        gold_text.text = ValueSeparator.getSeparatedValue(SavingManager.getData(1, "gold"));
    }

    public void getGold(string value)
    {
        change_text.text = "+" + value;
    }

    public void getGoldIngame(string value)
    {
        getGold(value);
    }

    public void spentGold(string value)
    {
        change_text.text = "-" + value;
    }
}
