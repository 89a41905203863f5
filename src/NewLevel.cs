using UnityEngine;

/// <summary>
/// The new-level notice on the map: input stays off for the long delay, then the goals refresh.
/// </summary>
public class NewLevel : MonoBehaviour
{
    public bool inProgress { get; private set; }

    public static NewLevel Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    public void showNewLevel()
    {
        SavingManager.setData(6, "lvl_new", "0");
        AudioManager.Instance.playNewLevel();
        MenuGame.Instance.setupEvent(false);
        inProgress = true;
        MenuGame.Instance.setupEventDelayLevelLong();
        // The same delay as setupEventDelayLevelLong.
        Invoke("endNewLevel", 1.15f);
    }

    private void endNewLevel()
    {
        inProgress = false;
        GoalsManager.Instance.refreshAllGoals();
    }
}
