/*
 * Drives two countdowns on a Text label with InvokeRepeating. The first counts down 30 seconds and
 * calls MenuGame.unblockAdsVideo at zero. The second covers a 24-hour window measured from a start
 * time saved in PlayerPrefs and updates the label and popup_text each minute.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonTimer : MonoBehaviour {

    Text text;

    //Video seconds
    int seconds;

    //Get gold minutes
    int minutes;
    public Text popup_text;
    int left;
    //Get start
    private int start_sec;
    private int int_hour;
    private int int_min;
    private string result;


    void Awake ()
    {
        text = GetComponent<Text>();
    }

    public void startSecondsTimer()
    {
        seconds = 30;
        InvokeRepeating("secondsTimer", 0, 1.0f);
    }

    void secondsTimer()
    {
        // Checked before the display update, so the label shows 30 down to 0 over 31 ticks and
        // seconds ends at -1.
        if (seconds==0)
        {
            CancelInvoke("secondsTimer");
            MenuGame.Instance.unblockAdsVideo();
        }
        
        if (null != text)
        {
            text.text = seconds + LocalizationSupport.GetString("timer_sec"); 
        }

        seconds--;

    }

    //------------------

    public void setupMinutesTimer()
    {
        PlayerPrefs.SetString("startPackageTime", System.DateTime.Now.ToString());
    }

    public void startMinutesTimer()
    {
        // Seconds since the saved "startPackageTime". setupMinutesTimer must have stored it first,
        // since DateTime.Parse throws on an empty or unreadable string.
        left = (int)System.DateTime.Now.Subtract(System.DateTime.Parse(PlayerPrefs.GetString("startPackageTime"))).TotalSeconds;
        InvokeRepeating("minutesTimer", 0, 60.0f);
    }

    void minutesTimer()
    {
        // Adds 60 before checking, including on the immediate first tick, so the shown remainder
        // starts a minute below the true one; past 86400 s (24 h) the timer stops.
        left+=60;
        if (left>86400)
        {
            CancelInvoke("minutesTimer");
            MenuGame.Instance.stopStartMinutesTimer();
            popup_text.text = LocalizationSupport.GetString("Get_start3");
        }
        else
        {
            refreshTimer();
        }
    }

    public void refreshTimer()
    {
        updateTime(86400 - left);
        if (null != text)
        {
            text.text = result;
        }
        popup_text.text = LocalizationSupport.GetString("Get_start2")+" "+ result;
    }

    void updateTime(float time)
    {
        // For example, 5000 s gives 1 hour, then 1400 s left in minutes, then 23 whole minutes.
        int_hour = (int)(time / 3600);
        minutes = (int)(time - (int_hour * 3600));
        int_min = minutes / 60;
        result = int_hour + LocalizationSupport.GetString("timer_hour") + " " + int_min + LocalizationSupport.GetString("timer_min");
    }

}
