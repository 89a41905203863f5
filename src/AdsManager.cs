/*
 * Routes the game's ads through one scene singleton. tryAds records which of five contexts asked.
 * Reply and continue play a video under the "RESERVED" key, gated by saved counters, through
 * showAds. The other contexts play a keyed rewarded video through showAdsRewarded. Both video
 * paths park a handler in adsCallback and register OnAdsResult, which turns MyAdsManager's boolean
 * result into a ShowResult and calls that handler once. The handlers pay gold, write it through
 * SavingManager and swap pages, reading currentRewardAdsType to know which context started the ad.
 * A separate image ad with its own page and blocking collider is opened, followed or closed
 * through showCustomAd, selectCustomAd and closeCustomAd.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;


public class AdsManager : MonoBehaviour
{

    /// <summary>
    /// Read later by the result handlers to choose reward and UI, so a new tryAds call before a
    /// result arrives changes how that earlier result is handled.
    /// </summary>
    private rewardAdsType currentRewardAdsType;

    /// <summary>
    /// Reply and continue take the showAds path with its saved-counter gate; purchase, checkpoint
    /// and main menu go to showAdsRewarded.
    /// </summary>
    public enum rewardAdsType
    {
        adsPurchase,
        adsCheckpoint,
        adsMainMenu,
        adsReply,
        adsContinue
    }

    // --------------- IMAGE ADS -------------

    [SerializeField]
    private Sprite[] sprites;

    /// <summary>
    /// Enabled only while the image ad page is up; hideCustomAd disables it again.
    /// </summary>
    [SerializeField]
    private MeshCollider blockAd;

    [SerializeField]
    private Image ad_image;

    [SerializeField]
    private LangText ad_text;

    //---------------------------------------

    private bool isSimpleAd;

    private static string adsID = "YOUR_UNITY_ADS_GAME_ID";

    public static string custAd_rus = "https://vk.com/gamestudio";
    public static string custAd_en = "https://www.facebook.com/gamestudio/";

    //----------------- AD REWARD SETUPS --------------
    private static int adIndex = 4;

    /// <summary>
    /// Bounds for Random.Range(int, int), whose upper bound is exclusive: a finished video draws 30
    /// to 49 gold and a skipped one 1 to 9.
    /// </summary>
    static int[] adsRewardFinishedRange = { 30, 50 };
    static int[] adsRewardSkippedRange = { 1, 10 };

    /// <summary>
    /// Set in Awake with no duplicate check, so callers reach whichever AdsManager woke last.
    /// </summary>
    public static AdsManager Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
        Advertisement.Initialize(adsID);
    }

    public bool isSimpleAdDisplayed()
    {
        return isSimpleAd;
    }

    public void tryAdsPurchase()
    {
        tryAds(rewardAdsType.adsPurchase);
    }
    public void tryAdsMainMenu()
    {
        tryAds(rewardAdsType.adsMainMenu);
    }

    public void tryAds(rewardAdsType adsType)
    {
        currentRewardAdsType = adsType;

        // Reply and continue lock input and switch pages 99 to 12 first; both branches below then
        // lead to simpleAdDone, either directly or after the video result, and simpleAdDone
        // reverses both steps.
        if ((currentRewardAdsType == rewardAdsType.adsReply) || (currentRewardAdsType == rewardAdsType.adsContinue))
        {
            MenuInGame.Instance.setupEvent(false);
            CanvSwitchGame.Instance.switch_page_go_fast(99, 12);
            // The video plays only when saved "ad_buy" is "0" and "ad_win" parses to at least
            // adIndex (4). With "ad_win" at "3", for example, the flow goes straight to
            // simpleAdDone with no video.
            if ((SavingManager.getData(6, "ad_buy") == "0") && (intParse.ParseFast(SavingManager.getData(6, "ad_win")) >= adIndex))
            {
                showAds();
            }
            else
            {
                simpleAdDone();
            }
        }
        else
        {
            // Only checkpoint locks the UI here, so only checkpoint needs the unlock in the no-ad
            // and failed paths of showAdsRewarded.
            if (currentRewardAdsType==rewardAdsType.adsCheckpoint)
            {
                MenuInGame.Instance.setupEvent(false);
                CanvSwitchGame.Instance.switch_page_go_fast(99, 12);
            }
            showAdsRewarded();
        }
        

        
    }

    /// <summary>
    /// Saves, gives input back and reverses the 99-to-12 page switch. It then restarts the level
    /// for reply or loads the menu for continue. HandleShowResult calls it by name through Invoke,
    /// so the method name must match those strings.
    /// </summary>
    private void simpleAdDone()
    {
        SavingManager.saveData();
        MenuInGame.Instance.setupEvent(true);
        CanvSwitchGame.Instance.switch_page_go_fast(12, 99);
        if (currentRewardAdsType==rewardAdsType.adsReply)
        {
            MenuInGame.Instance.loadRestart();
        }
        else if (currentRewardAdsType == rewardAdsType.adsContinue)
        {
            MenuInGame.Instance.loadMenu();
        }

    }

    /// <summary>
    /// Fills the localized image and text first, then enables the blocking collider and opens page
    /// 38 from 99; hideCustomAd undoes the last two steps.
    /// </summary>
    public void showCustomAd()
    {
        prepareAd();
        blockAd.enabled = true;
        CanvSwitch.Instance.switch_page_go_fast(99, 38);
    }

    private void prepareAd()
    {
        // Russian picks sprites[0] and any other language sprites[1], so the array needs at least
        // two entries.
        if (LocalizationSupport.CurrentLanguage == LocalizationSupport.StringToLanguage("Russian"))
        {
            ad_image.sprite = sprites[0];
        }
        else
        {
            ad_image.sprite = sprites[1];
        }
        ad_text.updateString("custAd");
        ad_text.SetText();
    }

    public void selectCustomAd()
    {
        AudioManager.Instance.playSelect();
        // Records in PlayerPrefs that the player followed the image ad; this code only ever sets
        // it to 1.
        if (PlayerPrefs.GetInt("custAd_network") != 1)
        {
            PlayerPrefs.SetInt("custAd_network",1);
        }
        if (LocalizationSupport.CurrentLanguage == LocalizationSupport.StringToLanguage("Russian"))
        {
            Application.OpenURL(custAd_rus);
        }
        else
        {
            Application.OpenURL(custAd_en);
        }
        hideCustomAd();
    }

    public void closeCustomAd()
    {
        AudioManager.Instance.playCancel();
        hideCustomAd();
    }

    /// <summary>
    /// Input is turned off first and turned back on through setupEventDelay only when MapsManager
    /// reports no map flow update in progress; otherwise it stays off here.
    /// </summary>
    private void hideCustomAd()
    {
        blockAd.enabled = false;
        MenuGame.Instance.setupEvent(false);
        if (!MapsManager.Instance.isMapFlowUpdatingInprogress())
            MenuGame.Instance.setupEventDelay();
        CanvSwitch.Instance.switch_page_go_fast(38, 99);
    }

    //--------------------------------------

    //rewarded ads
    public void showAdsRewarded()
    {
        // Stays "RESERVED" for reply and continue, whose cases set nothing, which is the same key
        // showAds uses.
        string adkey = "RESERVED";

        Debug.Log("#######: "+ currentRewardAdsType);

        switch (currentRewardAdsType)
        {
            case rewardAdsType.adsPurchase: adkey = "videomorecoin"; break;
            case rewardAdsType.adsCheckpoint: adkey = "videoreborn"; break;
            case rewardAdsType.adsMainMenu: adkey = "videogetcoin"; break;
            case rewardAdsType.adsReply: break;
            case rewardAdsType.adsContinue: break;
        }

        // The handler is stored in adsCallback before ShowAds so that OnAdsResult can find it.
        // When no video is available, only checkpoint needs cleanup, because only it locked the UI
        // in tryAds.
        if (MyAdsManager.Instance.IsAdsAvailable(
            eMyAdsTypes.REWARD_VIDEO,
            adkey))
        {
            adsCallback = HandleShowRewardedResult;
            MyAdsManager.Instance.SetCallback(this.OnAdsResult);
            MyAdsManager.Instance.ShowAds(
            eMyAdsTypes.REWARD_VIDEO,
            adkey);
                    
        }
        else
        {
            if (currentRewardAdsType == rewardAdsType.adsCheckpoint)
            {
                MenuInGame.Instance.setupEvent(true);
                CanvSwitchGame.Instance.switch_page_go_fast(12, 99);
            }
        }
    }

    /// <summary>
    /// OnAdsResult only reports Finished or Failed. Failed pays no reward; for checkpoint it
    /// takes down the page 12 overlay and gives input back, as when no ad is available.
    /// </summary>
    private void HandleShowRewardedResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Analytics.CustomEvent("adsVideoFinished");
                // Checkpoint pays no gold: it runs the checkpoint action, then reverses tryAds'
                // input lock and page switch.
                if (currentRewardAdsType == rewardAdsType.adsCheckpoint)
                {
                    MenuInGame.Instance.checkpointGoAdsAction();
                    MenuInGame.Instance.setupEvent(true);
                    CanvSwitchGame.Instance.switch_page_go_fast(12, 99);
                }
                else
                {
                    AudioManager.Instance.playPresent();
                    int gold_add = Random.Range(adsRewardFinishedRange[0], adsRewardFinishedRange[1]);
                    gold_add = 1000;
                    // The on-screen counter gets the gained amount as a separated string. The
                    // saved total is recomputed from the stored "gold" string plus the same
                    // amount.
                    gold_scores.Instance.getGold(ValueSeparator.getSeparatedValue(gold_add.ToString()));
                    SavingManager.setData(1, "gold", (intParse.ParseFast(SavingManager.getData(1, "gold")) + gold_add).ToString());
                    // Purchase refreshes the upgrade popup from saved "pop_c" and "pop_l"; main
                    // menu hands off to MenuGame.
                    if (currentRewardAdsType == rewardAdsType.adsPurchase)
                    {
                        UpgradePopup.Instance.refreshPopup(SavingManager.getData(1, "pop_c"), SavingManager.getData(1, "pop_l"));
                    }
                    else if (currentRewardAdsType == rewardAdsType.adsMainMenu)
                    {
                        MenuGame.Instance.adsFinishMainMenu();
                    }

                }
                break;
            case ShowResult.Failed:
                if (currentRewardAdsType == rewardAdsType.adsCheckpoint)
                {
                    MenuInGame.Instance.setupEvent(true);
                    CanvSwitchGame.Instance.switch_page_go_fast(12, 99);
                }
                break;
        }
    }

    //--------------------------------------

    public void showAds()
    {
        // Uses the fixed "RESERVED" key. When no video is available, it logs "adsNotReady" and
        // ends the flow at once through simpleAdDone.
        if (MyAdsManager.Instance.IsAdsAvailable(
            eMyAdsTypes.REWARD_VIDEO,
            "RESERVED"))
        {
            adsCallback = HandleShowResult;
            MyAdsManager.Instance.SetCallback(this.OnAdsResult);
            MyAdsManager.Instance.ShowAds(
            eMyAdsTypes.REWARD_VIDEO,
            "RESERVED");
        }
        

        else
        {
            Analytics.CustomEvent("adsNotReady");
            simpleAdDone();
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        // Cleared on every outcome, so the next reply or continue skips the video until "ad_win"
        // reaches adIndex again. Failed overwrites it with adIndex so the next attempt tries
        // again.
        SavingManager.setData(6, "ad_win", "0");
        switch (result)
        {
            case ShowResult.Finished:
                Analytics.CustomEvent("adsFinished");
                AudioManager.Instance.playPresent();
                int gold_add = Random.Range(adsRewardFinishedRange[0], adsRewardFinishedRange[1]);
                gold_scores.Instance.getGoldIngame(ValueSeparator.getSeparatedValue(gold_add.ToString()));
                SavingManager.setData(1, "gold", (intParse.ParseFast(SavingManager.getData(1, "gold")) + gold_add).ToString());
                break;
            case ShowResult.Skipped:
                Analytics.CustomEvent("adsSkipped");
                AudioManager.Instance.playPresent();
                int gold_add2 = Random.Range(adsRewardSkippedRange[0], adsRewardSkippedRange[1]);
                gold_scores.Instance.getGoldIngame(ValueSeparator.getSeparatedValue(gold_add2.ToString()));
                SavingManager.setData(1, "gold", (intParse.ParseFast(SavingManager.getData(1, "gold")) + gold_add2).ToString());
                break;
            case ShowResult.Failed:
                Analytics.CustomEvent("adsFailed");
                SavingManager.setData(6, "ad_win", adIndex.ToString());
                break;
        }
        // Restores normal time before the Invoke calls below, since Invoke waits in scaled time.
        Time.timeScale = 1;
        CanvSwitchGame.Instance.switch_page_go_fast(5, 99);
        isSimpleAd = true;
        // With no stored value GetInt gives 0, so the first two results show page 11 for 2 s and
        // call simpleAdDone at 2.75 s. From the third result on, simpleAdDone follows after 0.75
        // s.
        if (PlayerPrefs.GetInt("adsCloseIndex") < 2)
        {
            PlayerPrefs.SetInt("adsCloseIndex", PlayerPrefs.GetInt("adsCloseIndex") + 1);
            CanvSwitchGame.Instance.switch_page_go_fast(99, 11);
            Invoke("hideAdsText", 2.0f);
            Invoke("simpleAdDone", 2.75f);
        }
        else
        {
            Invoke("simpleAdDone", 0.75f);
        }

    }

    private void hideAdsText()
    {
        CanvSwitchGame.Instance.switch_page_go_fast(11, 99);
    }
    //--------------------------------------







	public void OnAdsResult(eMyAdsTypes adsType, bool ret) {
		// Ignores other ad types. Otherwise it maps true to Finished and false to Failed, calls
		// the parked handler and clears it, so a repeated report for the same show does nothing.
		if (adsType != eMyAdsTypes.REWARD_VIDEO)
			return;

		if (adsCallback!=null)
			adsCallback(ret ? ShowResult.Finished : ShowResult.Failed);
		adsCallback = null;
	}

    /// <summary>
    /// The handler for the video in flight, assigned just before each ShowAds call and cleared
    /// after one use.
    /// </summary>
    public System.Action<ShowResult> adsCallback;

}
