using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The goals page: goals 1 to 40, each with its text and whether it is done.
/// </summary>
public class GoalsManager : MonoBehaviour
{
    [SerializeField] Text[] goal_text;
    [SerializeField] Text[] goal_state;

    public static GoalsManager Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    public void refreshAllGoals()
    {
        for (int i = 0; i < 40; i++)
        {
            string goal = "goal" + (i + 1);
            goal_text[i].text = LocalizationSupport.GetString(goal);
            goal_state[i].text = LocalizationSupport.GetString(SavingManager.getData(5, goal) == "1" ? "Done" : "Not_done");
        }
    }
}
