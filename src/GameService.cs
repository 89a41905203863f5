/*
 * Signs in through Social.localUser and records a success as gp_log in table 0; gp_LoginCloud then
 * also shows MenuGame's cloud-save view.
 */
using System;
using UnityEngine;

/// <summary>
/// Signs the player in through Social.localUser; a success is saved as gp_log.
/// </summary>
public class GameService : MonoBehaviour
{
    public static GameService Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    public void gp_LoginStart()
    {
        login(null);
    }

    public bool getLoginStatus()
    {
        return Social.localUser.authenticated;
    }

    public void gp_LoginCloud()
    {
        login(MenuGame.Instance.showCloudSave);
    }

    private void login(Action onLogin)
    {
        // The callback may run later. On failure nothing is saved and onLogin is skipped; gp_log
        // is written before onLogin runs.
        Social.localUser.Authenticate(success =>
        {
            if (success)
            {
                SavingManager.setDecData(0, "gp_log", "1");
                if (onLogin != null)
                {
                    onLogin();
                }
            }
        });
    }
}
