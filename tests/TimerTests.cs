/*
 * Tests the menu's starter-pack timer by backdating the stored start time, loading the menu scene,
 * then reading the timer's text and popup before and after advancing time with Wait.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TimerTests : GameTest
{
    static void StartedHoursAgo(double hours)
    {
        SavingManager.setDecData(0, "first", "2");
        // The start time is stored as a local-time string, measured back from the current clock.
        PlayerPrefs.SetString("startPackageTime", DateTime.Now.AddHours(-hours).ToString());
    }

    // The starter pack's countdown shows the hours and minutes left of its 24 h.
    [Fact]
    public void StarterPackCountsDown()
    {
        // 30 s short of 22.5 h leaves 1 h 30 min 30 s, which the label is expected to show as "1
        // 29".
        StartedHoursAgo(22.5 - 30 / 3600.0);
        Load("menu");
        ButtonTimer timer = Field<ButtonTimer>(MenuGame.Instance, "timer_minutes");
        string hour = LocalizationSupport.GetString("timer_hour"), min = LocalizationSupport.GetString("timer_min");
        Assert.Equal("1" + hour + " 29" + min, timer.GetComponent<Text>().text);
        Assert.Equal(LocalizationSupport.GetString("Get_start2") + " 1" + hour + " 29" + min, timer.popup_text.text);
        Wait(60);
        Assert.Equal("1" + hour + " 28" + min, timer.GetComponent<Text>().text);
        Assert.True(Active(MenuGame.Instance, "obj_start"));
    }

    // After 24 h the offer closes for good.
    [Fact]
    public void StarterPackExpires()
    {
        // This backdating leaves 90 s of the 24 h when the menu loads.
        StartedHoursAgo(24 - 90 / 3600.0);
        Load("menu");
        Assert.True(Active(MenuGame.Instance, "obj_start"));
        Wait(60);
        Assert.False(Active(MenuGame.Instance, "obj_start"));
        // Expiry is expected to write "2" to start_buy.
        Assert.Equal("2", SavingManager.getData(6, "start_buy"));
        Assert.Equal(LocalizationSupport.GetString("Get_start3"), Field<ButtonTimer>(MenuGame.Instance, "timer_minutes").popup_text.text);
    }
}
