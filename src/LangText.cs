using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on a Text and shows the localized string of the id it was given.
/// </summary>
public class LangText : MonoBehaviour
{
    private string id;

    public void updateString(string new_id)
    {
        id = new_id;
    }

    public void SetText()
    {
        GetComponent<Text>().text = LocalizationSupport.GetString(id);
    }
}
