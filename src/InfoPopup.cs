/*
 * Shows the info popup: showInfo first looks its id up in the strings, while showRestoreInfo takes
 * finished text. Nothing here hides it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoPopup : MonoBehaviour
{
    [SerializeField] GameObject popup;
    [SerializeField] Text info_text;

    public static InfoPopup Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    public void showInfo(string id)
    {
        showRestoreInfo(LocalizationSupport.GetString(id));
    }

    public void showRestoreInfo(string text)
    {
        info_text.text = text;
        popup.SetActive(true);
    }
}
