using UnityEngine;

/// <summary>
/// Picks the strings' language: Russian or English, the languages the strings file holds.
/// </summary>
public class LangSelection : MonoBehaviour
{
    public static LangSelection Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    public void systemLanguage()
    {
        SavingManager.setDecData(0, "lang", Application.systemLanguage == SystemLanguage.Russian ? "Russian" : "English");
        selectedLanguage();
    }

    public void selectedLanguage()
    {
        LocalizationSupport.UseSystemLanguage = false;
        LocalizationSupport.CurrentLanguage = LocalizationSupport.StringToLanguage(SavingManager.getDecData(0, "lang"));
        LocalizationSupport.LoadStrings();
    }
}
