using System;
using System.IO;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    // The menu starts from the saved settings and offers, on the title page.
    [Fact]
    public void MenuStartsFromSettingsAndOffers()
    {
        SavingManager.setDecData(0, "vol_snd", "0.5");
        SavingManager.setData(1, "all_mdl", "3");
        SavingManager.setData(6, "vip_buy", "1");
        Load("menu");

        Assert.Equal(0.5f, Field<Slider>(MenuGame.Instance, "volume_sound").value);
        Assert.True(Active(MenuGame.Instance, "try_for_free"));
        Assert.False(Active(MenuGame.Instance, "try_for_free_upg"));
        Assert.False(Active(MenuGame.Instance, "obj_vip"));
        Assert.True(Active(MenuGame.Instance, "obj_start"));
        Assert.Equal("1", SavingManager.getDecData(0, "gp_log"));
        Assert.True(Page(2));
        Assert.False(Page(4));
    }

    // The reminder is sent 24 h on, moved to 9:00 when that falls outside 9:00-21:59.
    [Fact]
    public void ReminderFallsInTheDay()
    {
        Load("menu");
        DateTime at = DateTime.Now + NotificationManager.scheduled.Single().delay;
        int plain = DateTime.Now.AddHours(24).Hour;
        Assert.Equal(plain > 21 || plain < 9 ? 9 : plain, at.Hour);
    }

    // The free upgrade is offered once all four stats are up and the ability is 1; a starter pack
    // owned through crtv4 closes the offer; VIP is shown bought once its three parts are owned.
    [Fact]
    public void OffersFollowWhatIsOwned()
    {
        foreach (string stat in new[] { "x_dr", "x_sp_rot", "x_st_sp", "x_sp_str", "x_abil" }) SavingManager.setData(28, stat, "1");
        SavingManager.setData(1, "all_mdl", "2");
        SavingManager.setData(1, "crtv4", "1");
        SavingManager.setData(1, "crtv5", "1");
        SavingManager.setData(6, "pl_buy3", "1");
        Load("menu");

        Assert.True(Active(MenuGame.Instance, "try_for_free_upg"));
        Assert.False(Active(MenuGame.Instance, "try_for_free"));
        Assert.False(Active(MenuGame.Instance, "obj_start"));
        Assert.Equal("2", SavingManager.getData(6, "start_buy"));
        Assert.False(Active(MenuGame.Instance, "obj_vip"));
        Assert.Equal("1", SavingManager.getData(6, "vip_buy"));
    }

    // A new player goes to the training level with ball 27.
    [Fact]
    public void StartGameTakesANewPlayerToTraining()
    {
        Load("menu");
        MenuGame.Instance.start_game();

        Assert.Equal("level_00", SceneManager.GetActiveScene().name);
        Assert.Equal("27", SavingManager.getData(6, "pl_ball1"));
        Assert.Equal("28", SavingManager.getData(6, "pl_ball2"));
        Assert.Equal("1", SavingManager.getDecData(0, "first"));
    }

    // A returning player goes to the map; a new level shows its notice, input blocked, then goals.
    [Fact]
    public void StartGameTakesAReturningPlayerToTheMap()
    {
        SavingManager.setData(7, "time", "120");
        SavingManager.setData(6, "lvl_new", "1");
        SavingManager.setData(5, "goal3", "1");
        Load("menu");
        MenuGame.Instance.start_game();

        Assert.True(Page(4));
        Assert.False(Page(2));
        Assert.Equal("0", SavingManager.getData(6, "lvl_new"));
        Assert.True(MapsManager.Instance.isMapFlowUpdatingInprogress());
        Assert.False(Active(MenuGame.Instance, "eventSystem"));
        Wait(1.2f);
        Assert.False(MapsManager.Instance.isMapFlowUpdatingInprogress());
        Assert.True(Active(MenuGame.Instance, "eventSystem"));
        Assert.Equal(LocalizationSupport.GetString("Done"), Field<Text[]>(GoalsManager.Instance, "goal_state")[2].text);
        Assert.Equal(LocalizationSupport.GetString("Not_done"), Field<Text[]>(GoalsManager.Instance, "goal_state")[3].text);
    }

    // Coming back from a level after 20 s, the menu opens on the map.
    [Fact]
    public void ComingBackFromALevelOpensTheMap()
    {
        SavingManager.setData(7, "time", "120");
        Load("level_02");
        Wait(20);
        MenuInGame.Instance.loadMenu();
        Wait(1);

        Assert.Equal("menu", SceneManager.GetActiveScene().name);
        Assert.True(Page(4));
        Assert.False(Page(2));
        Assert.Equal(LocalizationSupport.GetString("goal1"), Field<Text[]>(GoalsManager.Instance, "goal_text")[0].text);
    }

    // A level loads from the map; level 0 and special mode play with ball 27.
    [Fact]
    public void LoadStartsTheLevel()
    {
        Load("menu");
        MenuGame.Instance.load(12);
        Assert.Equal("level_12", SceneManager.GetActiveScene().name);
        Assert.Equal("28", SavingManager.getData(6, "pl_ball1"));

        SavingManager.setDecData(0, "isSpecOn", "1");
        Load("menu");
        MenuGame.Instance.load(3);
        Assert.Equal("level_03", SceneManager.GetActiveScene().name);
        Assert.Equal("27", SavingManager.getData(6, "pl_ball1"));
    }

    // Each menu page opens and closes, input blocked for 0.6 s, the map hidden and shown.
    [Theory]
    [InlineData("showGoals", "hideGoals", 8)]
    [InlineData("showUpgrade", "hideUpgrade", 3)]
    [InlineData("showColor", "hideColor", 1)]
    [InlineData("showCart", "hideCart", 6)]
    [InlineData("buyGold", "hideGold", 7)]
    [InlineData("buyStart", "hideStart", 40)]
    [InlineData("buyVip", "hideVip", 39)]
    public void MenuPagesOpenAndClose(string show, string hide, int page)
    {
        Load("menu");
        typeof(MenuGame).GetMethod(show).Invoke(MenuGame.Instance, null);
        Assert.True(Page(page));
        Assert.False(Active(MapsManager.Instance, "world_map"));
        Assert.False(Active(MenuGame.Instance, "eventSystem"));
        Wait(0.65f);
        Assert.True(Active(MenuGame.Instance, "eventSystem"));

        typeof(MenuGame).GetMethod(hide).Invoke(MenuGame.Instance, null);
        Assert.False(Page(page));
        Assert.True(Active(MapsManager.Instance, "world_map"));
    }

    // Pages that open over another keep the map as it is.
    [Fact]
    public void PopupPagesOpenAndClose()
    {
        Load("menu");
        MenuGame.Instance.buyExp();
        Assert.True(Page(30));
        MenuGame.Instance.hideExp();
        MenuGame.Instance.buyUnbreak();
        Assert.True(Page(31));
        MenuGame.Instance.hideUnbreak();
        MenuGame.Instance.buyColor();
        Assert.True(Page(32));
        MenuGame.Instance.hideColorBuy();
        Assert.False(Page(30) || Page(31) || Page(32));
        Assert.True(Page(1));
    }

    // Volumes, quality, vision and control are saved and applied.
    [Fact]
    public void SettingsAreSavedAndApplied()
    {
        Load("menu");
        Field<Slider>(MenuGame.Instance, "volume_sound").value = 0.25f;
        MenuGame.Instance.changeVolumeSound();
        Field<Slider>(MenuGame.Instance, "volume_music").value = 0.75f;
        MenuGame.Instance.changeVolumeMusic();
        Assert.Equal("0.25", SavingManager.getDecData(0, "vol_snd"));
        Assert.Equal(0.25f, AudioListener.volume);
        Assert.Equal(0.75f, AudioManager.Instance.music.volume);

        MenuGame.Instance.setQuality("0");
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        Assert.Equal(new[] { false, true, true }, Field<Button[]>(SettingsSelection.Instance, "lighting").Select(b => b.interactable));
        MenuGame.Instance.setVision("0");
        Assert.Equal(ShadowQuality.Disable, QualitySettings.shadows);
        MenuGame.Instance.setControl2();
        Assert.Equal("2", SavingManager.getDecData(0, "control"));
        Assert.Equal(new[] { true, false }, Field<Button[]>(SettingsSelection.Instance, "control").Select(b => b.interactable));
    }

    // Following pays the prize once and hides the label.
    [Fact]
    public void FollowUsPaysOnce()
    {
        Load("menu");
        MenuGame.Instance.openFollowUsEng();
        MenuGame.Instance.openFollowUsRus();

        Assert.Equal(new[] { AdsManager.custAd_en, AdsManager.custAd_rus }, Application.openedURLs);
        Assert.Equal("500", Gold);
        Assert.Equal("1", SavingManager.getData(6, "followUs"));
        Assert.False(Active(MenuGame.Instance, "followUsEng_text"));
        Assert.False(Active(MenuGame.Instance, "followUsRus_text"));
    }

    // A good review opens the store page, a bad one a mail; both close the window.
    [Fact]
    public void GameReviewOpensStoreOrMail()
    {
        Load("menu");
        CanvSwitch.Instance.switch_page_go_fast(99, 41);
        MenuGame.Instance.setGameReviewGood();
        Assert.False(Page(41));
        MenuGame.Instance.setGameReviewBad();
        MenuGame.Instance.closeGameReviewWindow();

        Assert.StartsWith("https://play.google.com/store/apps/details", Application.openedURLs[0]);
        Assert.StartsWith("mailto:", Application.openedURLs[1]);
        Assert.Equal(1, PlayerPrefs.GetInt("gameReview"));
    }

    // Escape shows an interstitial and calls the native back; AppQuit saves and quits.
    [Fact]
    public void EscapeAndQuit()
    {
        Load("menu");
        string shown = null;
        MyAdsManager.Instance.SetCallback((type, done) => shown = type + " " + done);
        Input.Press(KeyCode.Escape);
        Wait(0.05f);
        Assert.Equal("INTERSTITIAL True", shown);

        CanvSwitch.Instance.switch_page_go_fast(99, 35);
        MenuGame.Instance.CancelAppQuit();
        Assert.False(Page(35));
        Assert.True(Active(MenuGame.Instance, "eventSystem"));
        Assert.False(Field<MeshCollider>(MenuGame.Instance, "blockInput").enabled);

        bool quit = false;
        Action quitting = () => quit = true;
        Application.quitting += quitting;
        SavingManager.setData(1, "gold", "77");
        MenuGame.Instance.AppQuit();
        Application.quitting -= quitting;
        Assert.True(quit);
        Assert.Contains("gold=\"77\"", File.ReadAllText(Path.Combine(Application.persistentDataPath, "SaveData.xml")));
    }

    // The cloud page opens when signed in, else after signing in; a refusal leaves it shut.
    [Fact]
    public void CloudSaveNeedsSignIn()
    {
        SavingManager.setDecData(0, "first", "2");
        SavingManager.setData(6, "start_buy", "1");
        Social.localUser.refuses = true;
        Load("menu");
        MenuGame.Instance.showCloudSave();
        Assert.False(Page(36));

        Social.localUser.refuses = false;
        MenuGame.Instance.showCloudSave();
        Assert.True(Page(36));
        Assert.Equal("1", SavingManager.getDecData(0, "gp_log"));
        MenuGame.Instance.hideCloudSave();
        Assert.False(Page(36));
        Assert.True(Page(2));
    }

    // The developer's gift.
    [Fact]
    public void DevNoteGivesGold()
    {
        Load("menu");
        MenuGame.Instance.dev_note();
        Wait(0.05f);
        Assert.Equal("1000", Gold);
        Assert.Equal("1 000", Field<Text>(gold_scores.Instance, "gold_text").text);
        Assert.Equal("+1 000", Field<Text>(gold_scores.Instance, "change_text").text);
    }
}
