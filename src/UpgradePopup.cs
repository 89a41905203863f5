using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The purchase popup (page 5): the item's title, price and level, and the buy button.
/// </summary>
public class UpgradePopup : MonoBehaviour
{
    [SerializeField] LangText title;
    [SerializeField] Text price_text;
    [SerializeField] Text level_text;
    [SerializeField] Button but_buy;

    public static UpgradePopup Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Saves the item as pop_h, pop_c and pop_l for buyItem; the buy button works when the price
    /// is not a number (the free offers) or the saved gold covers it.
    /// </summary>
    public void setInfo(string id, string price, string level)
    {
        SavingManager.setData(1, "pop_h", id);
        SavingManager.setData(1, "pop_c", price);
        SavingManager.setData(1, "pop_l", level);
        title.updateString(id);
        title.SetText();
        price_text.text = price;
        level_text.text = level;
        int cost;
        but_buy.interactable = !int.TryParse(price, out cost) || cost <= intParse.ParseFast(SavingManager.getData(1, "gold"));
    }

    public void refreshPopup(string price, string level)
    {
        setInfo(SavingManager.getData(1, "pop_h"), price, level);
    }
}
