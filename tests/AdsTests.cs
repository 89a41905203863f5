using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class AdsTests : GameTest
{
    // A rewarded video in the menu gives 1000 gold and locks the button for 30 s.
    [Fact]
    public void MainMenuVideoPaysAndLocksTheButton()
    {
        Load("menu");
        AdsManager.Instance.tryAdsMainMenu();
        Wait(0.05f);
        Button video = Field<Button>(MenuGame.Instance, "but_video");
        Assert.Equal("1000", Gold);
        Assert.False(video.interactable);
        // The label reads 30 followed by the localized seconds suffix.
        Assert.Equal("30" + LocalizationSupport.GetString("timer_sec"), Field<ButtonTimer>(MenuGame.Instance, "timer_secords").GetComponent<Text>().text);
        // 0.05 + 29.9 = 29.95 s is still inside the 30 s lock; the next 0.2 s passes it at 30.15
        // s.
        Wait(29.9f);
        Assert.False(video.interactable);
        Wait(0.2f);
        Assert.True(video.interactable);
    }

    // A video from the purchase popup refreshes it, so the gold now covers the price.
    [Fact]
    public void PurchaseVideoRefreshesThePopup()
    {
        Load("menu");
        UpgradeManager.Instance.selectItem(2);
        Button buy = Field<Button>(UpgradePopup.Instance, "but_buy");
        Assert.False(buy.interactable);
        AdsManager.Instance.tryAdsPurchase();
        Wait(0.05f);
        Assert.Equal("1000", Gold);
        Assert.True(buy.interactable);
        Assert.Equal("Upg_2", SavingManager.getData(1, "pop_h"));
    }

    // Reply shows an interstitial once ad_win reaches 4, pays, shows page 11, then restarts.
    [Fact]
    public void ReplyShowsAnInterstitialThenRestarts()
    {
        SavingManager.setData(6, "ad_win", "4");
        Load("level_05");
        MenuInGame menu = MenuInGame.Instance;
        AdsManager.Instance.tryAds(AdsManager.rewardAdsType.adsReply);
        // Page 12 covers the level and the event system is off while the ad runs.
        Assert.True(Page(12));
        Assert.False(Active(menu, "eventSystem"));
        Wait(0.05f);
        int gold = intParse.ParseFast(Gold);
        // The payout varies, so only its range is checked.
        Assert.InRange(gold, 30, 49);
        Assert.Equal("0", SavingManager.getData(6, "ad_win"));
        Assert.True(Page(11));
        Wait(2.1f);
        Assert.False(Page(11));
        // Page 11 is gone after 2.1 s, but the scene reloads only about 0.7 s later, when the old
        // menu compares equal to null.
        Assert.True(menu == MenuInGame.Instance);
        Wait(0.7f);
        Assert.True(menu == null);
        Assert.Equal("level_05", SceneManager.GetActiveScene().name);
        Assert.Equal(1, PlayerPrefs.GetInt("adsCloseIndex"));
    }

    // Below 4 wins, or with ads bought, continue goes straight to the menu.
    [Theory]
    [InlineData("0", "3")]
    [InlineData("1", "9")]
    public void ContinueWithoutAnAdGoesToTheMenu(string ad_buy, string ad_win)
    {
        // The first case has too few wins (3); the second has ads bought, though wins are 9.
        SavingManager.setData(6, "ad_buy", ad_buy);
        SavingManager.setData(6, "ad_win", ad_win);
        Load("level_05");
        AdsManager.Instance.tryAds(AdsManager.rewardAdsType.adsContinue);
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
        Assert.Equal("0", Gold);
    }

    // A failed interstitial sets ad_win back to 4; after two, page 11 is no longer shown.
    [Fact]
    public void FailedInterstitialTriesAgainNextTime()
    {
        PlayerPrefs.SetInt("adsCloseIndex", 2);
        SavingManager.setData(6, "ad_win", "4");
        Load("level_05");
        AdsManager ads = AdsManager.Instance;
        ads.tryAds(AdsManager.rewardAdsType.adsReply);
        // The bridge reports the interstitial as failed.
        MyAdsManager.Instance.OnAdsRejected("0");
        Assert.Equal("4", SavingManager.getData(6, "ad_win"));
        Assert.Equal("0", Gold);
        Assert.False(Page(11));
        Assert.True(ads.isSimpleAdDisplayed());
        Wait(0.8f);
        // The simple ad leads to a scene change within 0.8 s, which destroys this manager.
        Assert.True(ads == null);
    }

    // Checkpoint: a rewarded video continues from the checkpoint; when it fails or none is loaded, play resumes.
    [Fact]
    public void CheckpointContinuesAfterTheVideo()
    {
        Load("level_05");
        AudioManager.Instance.music.time = 42;
        AudioManager.Instance.saveMusicCheckpoint();
        AudioManager.Instance.music.time = 80;
        // After the video the scale must be 1 and the music back at the 42 s checkpoint, not at
        // 80.
        Time.timeScale = 0;
        AdsManager.Instance.tryAds(AdsManager.rewardAdsType.adsCheckpoint);
        Assert.True(Page(12));
        Wait(0.05f);
        Assert.False(Page(12));
        Assert.True(Active(MenuInGame.Instance, "eventSystem"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(AudioManager.Instance.music.isPlaying);
        Assert.Equal(42, AudioManager.Instance.music.time);

        AdsManager.Instance.tryAds(AdsManager.rewardAdsType.adsCheckpoint);
        MyAdsManager.Instance.OnAdsRejected("0");
        Assert.False(Page(12));
        Assert.True(Active(MenuInGame.Instance, "eventSystem"));

        // With no ad loaded, no page 12 appears; the stopped music shows this path does not
        // restart it.
        AndroidJavaClass.adsFill = false;
        AudioManager.Instance.music.Stop();
        AdsManager.Instance.tryAds(AdsManager.rewardAdsType.adsCheckpoint);
        Assert.False(Page(12));
        Assert.True(Active(MenuInGame.Instance, "eventSystem"));
        Wait(0.05f);
        Assert.False(AudioManager.Instance.music.isPlaying);
    }

    // The own promo opens the link of the player's language.
    [Fact]
    public void CustomAdOpensTheLinkByLanguage()
    {
        Load("menu");
        AdsManager.Instance.showCustomAd();
        Assert.True(Page(38));
        Assert.True(Field<MeshCollider>(AdsManager.Instance, "blockAd").enabled);
        Assert.Equal("Follow us and get news first!", Field<LangText>(AdsManager.Instance, "ad_text").GetComponent<Text>().text);
        // English picks sprites[1]; Russian, below, picks sprites[0].
        Assert.Same(Field<Sprite[]>(AdsManager.Instance, "sprites")[1], Field<Image>(AdsManager.Instance, "ad_image").sprite);
        AdsManager.Instance.selectCustomAd();
        Assert.False(Page(38));
        Assert.False(Field<MeshCollider>(AdsManager.Instance, "blockAd").enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("custAd_network"));
        Wait(0.65f);
        Assert.True(Active(MenuGame.Instance, "eventSystem"));

        SavingManager.setDecData(0, "lang", "Russian");
        LangSelection.Instance.selectedLanguage();
        AdsManager.Instance.showCustomAd();
        Assert.Same(Field<Sprite[]>(AdsManager.Instance, "sprites")[0], Field<Image>(AdsManager.Instance, "ad_image").sprite);
        AdsManager.Instance.selectCustomAd();
        AdsManager.Instance.showCustomAd();
        // Closing opens nothing, so only the two selected links are recorded.
        AdsManager.Instance.closeCustomAd();
        Assert.False(Page(38));
        Assert.Equal(new[] { AdsManager.custAd_en, AdsManager.custAd_rus }, Application.openedURLs);
    }

    // The bridge reports each ad's result to the one callback it keeps.
    [Fact]
    public void AdBridgeReportsResults()
    {
        List<string> results = new List<string>();
        MyAdsManager ads = MyAdsManager.Instance;
        ads.SetCallback((type, done) => results.Add("replaced"));
        // This callback replaces the first, which never fires.
        ads.SetCallback((type, done) => results.Add(type + " " + done));
        ads.ShowAds(eMyAdsTypes.REWARD_VIDEO, "a");
        ads.ShowAds(eMyAdsTypes.REWARD_VIDEO, "b");
        // One of the two calls reports False at once; the other reports True only after time
        // passes.
        Assert.Equal(new[] { "REWARD_VIDEO False" }, results);
        Assert.True(ads.IsAdsAvailable(eMyAdsTypes.REWARD_VIDEO, "c"));
        Wait(0.02f);
        Assert.Equal(new[] { "REWARD_VIDEO False", "REWARD_VIDEO True" }, results);

        results.Clear();
        // With nothing pending these two report nothing; the hide and the unfilled show each
        // report False.
        ads.OnAdsCompleted("x");
        ads.OnAdsRejected("2");
        ads.HideAds(eMyAdsTypes.BANNER);
        AndroidJavaClass.adsFill = false;
        ads.ShowAds(eMyAdsTypes.INTERSTITIAL, "d");
        Assert.Equal(new[] { "BANNER False", "INTERSTITIAL False" }, results);
    }

    // Random interstitials come within 3 minutes, stop while paused and start again on focus.
    [Fact]
    public void RandomInterstitialsStopWhilePaused()
    {
        List<string> results = new List<string>();
        MyAdsManager.Instance.SetCallback((type, done) => results.Add(type + " " + done));
        // 181 s is just past the 3-minute window.
        Wait(181);
        Assert.Contains("INTERSTITIAL True", results);

        Engine.Broadcast("OnApplicationPause");
        results.Clear();
        Wait(700);
        Assert.Empty(results);
        Engine.Broadcast("OnApplicationFocus");
        Wait(181);
        Assert.Contains("INTERSTITIAL True", results);
    }
}
