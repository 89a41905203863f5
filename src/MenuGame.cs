/*
 * Runs the main menu scene. Start restores the saved volumes and reads flags from SavingManager to
 * decide which promo popups, offer buttons and unbreak label to show; it also picks the language,
 * signs in to the game service and schedules one local reminder notification. Most public methods
 * are UI handlers that play a sound, swap canvas pages through CanvSwitch and hide or show the
 * world map. Page changes usually lock input with setupEvent(false) and unlock it after a delay
 * through setupEventDelay. Purchase handlers grant items by writing flags. isInitialPurchase
 * decides whether a handler closes the purchase indicator and saves, or only records the item for
 * the summary shown by restoreCompleted.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using Assets.SimpleAndroidNotifications;
using System;

public class MenuGame : MonoBehaviour
{
    /// <summary>
    /// Scene name that setLoading hands to LoadManager. load or start_game sets it just before
    /// calling setLoading.
    /// </summary>
    string level_name;
    [SerializeField] Slider volume_sound;
    [SerializeField] Slider volume_music;
    [SerializeField] GameObject eventSystem;
    [SerializeField] GameObject player_enemy_color;
    [SerializeField] GameObject followUsEng_text;
    [SerializeField] GameObject followUsRus_text;
    [SerializeField] GameObject restoreButton;
    [SerializeField] GameObject iCloudInfo;
    /// <summary>
    /// Enabled while menu input is locked. setupEvent always gives it the opposite state to
    /// eventSystem.
    /// </summary>
    [SerializeField] MeshCollider blockInput;

    // TFF Popup
    [SerializeField] GameObject try_for_free;
    [SerializeField] GameObject try_for_free_upg;
    /// <summary>
    /// Found on the popup objects in Awake. hideTryForFree and hideTryForFreeUpg use them to fire
    /// the "hide" trigger.
    /// </summary>
    private Animator try_for_free_anim;
    private Animator try_for_free_upg_anim;
    /// <summary>
    /// Swapped onto the improve or upgrade button while its try-for-free popup is showing.
    /// </summary>
    [SerializeField] private RuntimeAnimatorController animContHighlight;
    /// <summary>
    /// Controllers saved in Start before the swap, so the hide methods can put the button's own
    /// controller back.
    /// </summary>
    private RuntimeAnimatorController animContNormal;
    private RuntimeAnimatorController animContNormalUpg;
    [SerializeField] Animator but_improve;
    [SerializeField] private Animator but_upgrade;

    [SerializeField] LangText unbreak_lang;
    [SerializeField] Button but_video, but_quitMenu;
    [SerializeField] Animator but_video_anim;
    [SerializeField] ButtonTimer timer_secords;
    [SerializeField] ButtonTimer timer_minutes;
    [SerializeField] GameObject obj_vip;
    [SerializeField] GameObject obj_start;
    [SerializeField] Text text_vip_money;
    [SerializeField] Text text_vip_exp;
    [SerializeField] Text text_vip_unbreak;
	[SerializeField] Text text_vip_color;
    [SerializeField] Text text_start_money;
    [SerializeField] Text text_start_exp;
    [SerializeField] Text text_money1;
    [SerializeField] Text text_money2;
    [SerializeField] Text text_exp;
    [SerializeField] Text text_unbreak;
	[SerializeField] Text text_color;
	
	/// <summary>
	/// Set to true only by setupEventPurchaseIndicator. While it is false, the buy*Action methods
	/// take their else branch: they record the item for restoreCompleted instead of closing the
	/// indicator and saving.
	/// </summary>
	private bool isInitialPurchase;
	/// <summary>
	/// Each flag is set in the non-initial branch of the matching buy*Action method.
	/// restoreCompleted reads them to list the restored items.
	/// </summary>
	private bool isColorPurchase;
	private bool isUnbreakPurchase;
	private bool isExpPurchase;
	private bool isVipPurchase;
	private bool isStartPurchase;
	private bool isWatchPopup;
	/// <summary>
	/// True when the gold page was opened through buyGoldPopup. The gold buys then refresh
	/// UpgradePopup, and hideGold leaves the world map hidden.
	/// </summary>
	private bool isGldBuyPopup;
	/// <summary>
	/// True when the exp page was opened through buyExpPopup. buyExpAction then refreshes
	/// UpgradePopup.
	/// </summary>
	private bool isExpBuyPopup;
	
	/// <summary>
	/// Snapshot of the input state taken in AppQuitWindow and restored by CancelAppQuit.
	/// </summary>
	private bool boolEvent;
	private bool boolBlockImg;
	
	private bool isQuit = false;

    /// <summary>
    /// Base delay in hours before the reminder notification. Start may push it later to reach a
    /// daytime hour.
    /// </summary>
    private double notif_hours = 24;

    public static MenuGame Instance
    {
        get;
        private set;
    }

    void Awake()
    {
        // Assigned in Awake, so other scripts can reach MenuGame.Instance from their own Start.
        Instance = this;

        // Keeps the screen awake and caps rendering at 60 frames per second while the menu runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.targetFrameRate = 60;

        try_for_free_anim = try_for_free.GetComponent<Animator>();

        try_for_free_upg_anim = try_for_free_upg.GetComponent<Animator>();
        // Init
        Debug.Log("Android Platform");

        // Both objects start hidden on this Android path. No shown code turns them back on.
        restoreButton.SetActive(false);
        iCloudInfo.SetActive(false);
    }

    void Start()
    {
        // Swaps pages straight away, before start_page runs 0.15 s later and picks the real
        // landing page.
        CanvSwitch.Instance.switch_page_go_fast(33, 99);

        // Setup sound and music volume
        volume_sound.value = float.Parse(SavingManager.getDecData(0, "vol_snd"));
        volume_music.value = float.Parse(SavingManager.getDecData(0, "vol_msc"));

        Invoke("start_page", 0.15f);

        // Any value other than "0" means the follow-us reward was already claimed, so both
        // invitation texts stay hidden.
        if (SavingManager.getData(6, "followUs") != "0")
        {
            followUsEng_text.SetActive(false);
            followUsRus_text.SetActive(false);
        }

        int all_model_count = intParse.ParseFast(SavingManager.getData(1, "all_mdl"));
        // Shows the improve popup only when improvement is unbought, more than two models are
        // owned and freeImp is still "0". For example, all_mdl "3" qualifies and "2" does not. The
        // button's controller is saved before the highlight replaces it.
        if (SavingManager.getData(6, "imp_buy") == "0" && all_model_count > 2 && SavingManager.getData(6, "freeImp") == "0")
        {
            try_for_free.SetActive(true);
            animContNormal = but_improve.runtimeAnimatorController;
            but_improve.runtimeAnimatorController = animContHighlight;
        }

        // The upgrade popup needs all of the following: freeUpg "0", x_abil "1" for the ball
        // stored in pl_ball1, more than one model, and all four slot-28 flags at "1".
        if (SavingManager.getData(6, "freeUpg") == "0")
        {
            int color_id = intParse.ParseFast(SavingManager.getData(6, "pl_ball1"));

            string x_ability = SavingManager.getData(color_id, "x_abil");
            string x_driver = SavingManager.getData(28, "x_dr");
            string x_spr_rot = SavingManager.getData(28, "x_sp_rot");
            string x_strong_sp = SavingManager.getData(28, "x_st_sp");
            string x_super_st = SavingManager.getData(28, "x_sp_str");

            if (x_ability == "1")
            {
                if (all_model_count > 1)
                {
                    if (x_driver == "1" && x_spr_rot == "1" && x_strong_sp == "1" && x_super_st == "1")
                    {
                        try_for_free_upg.SetActive(true);
                        animContNormalUpg = but_upgrade.runtimeAnimatorController;
                        but_upgrade.runtimeAnimatorController = animContHighlight;
                    }
                }
            }
        }

        // crtv5 "1" means unbreak is owned, set by buyUnbreakAction or buyVipAction. The label
        // then mirrors the on/off toggle kept in PlayerPrefs by buyUnbreak.
        if (SavingManager.getData(1, "crtv5") == "1")
        {
            if (PlayerPrefs.GetInt("isUnbreakDisabled") == 1)
            {
                unbreak_lang.updateString("Get_unbreakOff");
                unbreak_lang.SetText();
            }
            else
            {
                unbreak_lang.updateString("Get_unbreakOn");
                unbreak_lang.SetText();
            }
        }

        // A "first" value of 0 means start_game has not yet marked the first run. That path
        // detects the system language, checks quality, sets up the minutes timer and always starts
        // login. Later runs use the saved language and log in only when gp_log is "1".
        if (intParse.ParseFast(SavingManager.getDecData(0, "first")) == 0)
        {
            // System Language
            LangSelection.Instance.systemLanguage();
            // Improve Quality Level
            QualityCheck.Instance.StartUpdate();

            // Start timer
            timer_minutes.setupMinutesTimer();

            GameService.Instance.gp_LoginStart();
        }
        else
        {
            // Player Language
            LangSelection.Instance.selectedLanguage();
            if (SavingManager.getDecData(0, "gp_log") == "1")
            {
                GameService.Instance.gp_LoginStart();
            }
        }

        // When VIP is not flagged as bought, verifyVipAvailability may still hide the offer if its
        // three parts were bought separately.
        if (SavingManager.getData(6, "vip_buy") == "1")
        {
            obj_vip.SetActive(false);
        }
        else
        {
            verifyVipAvailability();
        }

        // start_buy "0" means the starter offer is unbought. If crtv4 is already owned, the offer
        // is retired as "2". Otherwise its countdown starts. Any other value hides the offer.
        if (SavingManager.getData(6, "start_buy") == "0")
        {
            if (SavingManager.getData(1, "crtv4") == "1")
            {
                obj_start.SetActive(false);
                SavingManager.setData(6, "start_buy", "2");
            }
            else
            {
                timer_minutes.startMinutesTimer();
            }
        }
        else
        {
            obj_start.SetActive(false);
        }

        #region NativeNotification

        // Pending notifications are cleared first, so each run of Start leaves only the one
        // scheduled below.
        NotificationManager.CancelAll();

        double extraHours = 0;
        // Installed moment + 24 hr // set Timer
        System.TimeSpan delay = System.TimeSpan.FromHours(notif_hours);
        System.DateTime date_notif = System.DateTime.Now.Add(delay);

        // If the target time falls after 21:59 or before 09:00, it moves forward an hour at a time
        // until the hour is 9. Example: at 23:30 the target is 23:30 the next day; ten steps reach
        // 09:30, so extraHours is 10 and the delay is 34 hours. A target of 21:40 has hour 21,
        // which is not above 21, so it stays.
        if (date_notif.Hour > 21 || date_notif.Hour < 9)
        {
            do
            {
                extraHours += 1;
                date_notif = date_notif.AddHours(1);
            }
            while (date_notif.Hour != 9);
        }

        // The delay is rebuilt from notif_hours plus extraHours, which is the same moment
        // date_notif reached in the loop.
        NotificationManager.SendWithAppIcon
            (
                System.TimeSpan.FromHours(notif_hours + extraHours),
                LocalizationSupport.GetString("allert_head"),
                LocalizationSupport.GetString("allert_body"),
                new Color(0, 0.6f, 1),
                NotificationIcon.Star
            );

        #endregion
    }

    public void refreshStartTimer()
    {
        // Lets other scripts reset the starter-offer countdown without holding a reference to the
        // timer.
        timer_minutes.refreshTimer();
    }

    /// <summary>
    /// Hides the starter offer and stores "2", so on the next Start the offer takes its hidden
    /// branch and no countdown starts.
    /// </summary>
    public void stopStartMinutesTimer()
    {
        obj_start.SetActive(false);
        SavingManager.setData(6, "start_buy", "2");
    }

    /// <summary>
    /// VIP counts as owned once all three parts are owned: crtv4, crtv5 and the pl_buy3 colour.
    /// Every single-item purchase that sets one of these calls this method so the VIP offer
    /// disappears once the set is complete.
    /// </summary>
    private void verifyVipAvailability()
    {
        string check_bonus1 = SavingManager.getData(1, "crtv4");
        string check_bonus2 = SavingManager.getData(1, "crtv5");
        string check_pl_buy3 = SavingManager.getData(6, "pl_buy3");
        if (check_bonus1 == "1" && check_bonus2 == "1" && check_pl_buy3 == "1")
        {
            obj_vip.SetActive(false);
            SavingManager.setData(6, "vip_buy", "1");
        }
    }

    public void showIcloudInfo()
    {
        AudioManager.Instance.playGeneric();
        InfoPopup.Instance.showInfo("iCloudInfo");
    }

    /// <summary>
    /// Fires the popup's hide animation and restores the button controller that Start saved before
    /// highlighting it.
    /// </summary>
    public void hideTryForFree()
    {
        try_for_free_anim.SetTrigger("hide");
        but_improve.runtimeAnimatorController = animContNormal;
    }

    public void hideTryForFreeUpg()
    {
        try_for_free_upg_anim.SetTrigger("hide");
        but_upgrade.runtimeAnimatorController = animContNormalUpg;
    }

    /// <summary>
    /// Picks the landing page after the intro delay. When more than 20 seconds have passed since
    /// app start and the saved time is not 999, it goes straight to page 4, as start_game does.
    /// Otherwise page 2 is shown.
    /// </summary>
    private void start_page()
    {
        SkyFog.Instance.startAnimation();
        if (Time.realtimeSinceStartup > 20 && intParse.ParseFast(SavingManager.getData(7, "time")) != 999)
        {
            CanvSwitch.Instance.switch_page_go_fast(99, 4);
            // lvl_new "1" shows the new-level screen instead of refreshing goals. start_game has
            // the same branch.
            if (SavingManager.getData(6, "lvl_new") == "1")
            {
                NewLevel.Instance.showNewLevel();
            }
            else
            {
                GoalsManager.Instance.refreshAllGoals();
            }
        }
        else
        {
            CanvSwitch.Instance.switch_page_go_fast(99, 2);
        }
    }

    /// <summary>
    /// A saved time of 999 sends the player into level_00, marking the first run as done on the
    /// way. Any other value opens page 4 in the same way start_page does.
    /// </summary>
    public void start_game()
    {
        AudioManager.Instance.playGeneric();
        if (intParse.ParseFast(SavingManager.getData(7, "time")) == 999)
        {
            if (SavingManager.getDecData(0, "first") == "0")
            {
                SavingManager.setDecData(0, "first", "1");
            }

            CanvSwitch.Instance.switch_page_go_fast(2, 99);

            level_name = "level_00";
            // The current ball is copied into pl_ball2 before pl_ball1 is overwritten with "27".
            // Reversing these two lines would lose the player's ball. load does the same swap.
            SavingManager.setData(6, "pl_ball2", SavingManager.getData(6, "pl_ball1"));
            SavingManager.setData(6, "pl_ball1", "27");
            setLoading();
        }
        else
        {
            CanvSwitch.Instance.switch_page_go_fast(2, 99);
            CanvSwitch.Instance.switch_page_go_fast(99, 4);
            if (SavingManager.getData(6, "lvl_new") == "1")
            {
                NewLevel.Instance.showNewLevel();
            }
            else
            {
                GoalsManager.Instance.refreshAllGoals();
            }
        }
    }

    /// <summary>
    /// Opens the cloud save page only when already logged in. Otherwise it starts a cloud login and
    /// does not change pages.
    /// </summary>
    public void showCloudSave()
    {
        if (GameService.Instance.getLoginStatus())
        {
            AudioManager.Instance.playGeneric();
            CanvSwitch.Instance.switch_page_go_fast(2, 36);
        }
        else
        {
            GameService.Instance.gp_LoginCloud();
        }
    }

    public void hideCloudSave()
    {
        AudioManager.Instance.playCancel();
        CanvSwitch.Instance.switch_page_go_fast(36, 2);
    }

    /// <summary>
    /// The show/hide handlers below share a pattern. They lock input, schedule the unlock 0.6 s
    /// later, play a sound and switch between page 99 and their own page. The world map is hidden
    /// while the page is open and shown again when it closes.
    /// </summary>
    public void showGoals()
    {
        setupEvent(false);
        setupEventDelay();
        AudioManager.Instance.playGeneric();
        CanvSwitch.Instance.switch_page_go_fast(99, 8);
        MapsManager.Instance.hideWorldMap();
    }

    public void hideGoals()
    {
        setupEvent(false);
        setupEventDelay();
        AudioManager.Instance.playCancel();
        CanvSwitch.Instance.switch_page_go_fast(8, 99);
        MapsManager.Instance.showWorldMap();
    }

    public void showUpgrade()
    {
        setupEvent(false);
        setupEventDelay();
        AudioManager.Instance.playGeneric();
        CanvSwitch.Instance.switch_page_go_fast(99, 3);
        MapsManager.Instance.hideWorldMap();
    }

    public void hideUpgrade()
    {
        setupEvent(false);
        setupEventDelay();
        AudioManager.Instance.playCancel();
        CanvSwitch.Instance.switch_page_go_fast(3, 99);
        MapsManager.Instance.showWorldMap();
    }

    public void showColor()
    {
        setupEvent(false);
        setupEventDelay();
        // The colour page also turns on the player/enemy colour object and starts the camera's
        // "color" menu animation.
        player_enemy_color.SetActive(true);
        AudioManager.Instance.playGeneric();
        CanvSwitch.Instance.switch_page_go_fast(99, 1);
        MapsManager.Instance.hideWorldMap();
        CameraFollowMenu.Instance.setMenuAnim("color");
    }

    public void hideColor()
    {
        setupEvent(false);
        setupEventDelay();
        AudioManager.Instance.playCancel();
        CanvSwitch.Instance.switch_page_go_fast(1, 99);
        MapsManager.Instance.showWorldMap();
    }

    public void showCart()
    {
        setupEvent(false);
        setupEventDelay();
        AudioManager.Instance.playGeneric();
        CanvSwitch.Instance.switch_page_go_fast(99, 6);
        MapsManager.Instance.hideWorldMap();
    }

    public void hideCart()
    {
        setupEvent(false);
        setupEventDelay();
        AudioManager.Instance.playCancel();
        CanvSwitch.Instance.switch_page_go_fast(6, 99);
        MapsManager.Instance.showWorldMap();
    }

    /// <summary>
    /// Copies the current price texts into the starter popup before opening page 40, so it shows
    /// the same values as the shop.
    /// </summary>
    public void buyStart()
    {
        setupEvent(false);
        setupEventDelay();
        AudioManager.Instance.playSelect();
        text_start_exp.text = text_exp.text;
        text_start_money.text = text_money1.text;
        CanvSwitch.Instance.switch_page_go_fast(99, 40);
        MapsManager.Instance.hideWorldMap();
    }

    public void hideStart()
    {
        setupEvent(false);
        setupEventDelay();
        AudioManager.Instance.playCancel();
        CanvSwitch.Instance.switch_page_go_fast(40, 99);
        MapsManager.Instance.showWorldMap();
    }

    /// <summary>
    /// Grants the starter pack. It marks the offer bought, grants crtv4 and flips imp_buy, ad_buy
    /// and gld_buy from "0" to "1". Values other than "0" are left as they are.
    /// </summary>
    public void buyStartAction()
    {
        obj_start.SetActive(false);
        SavingManager.setData(6, "start_buy", "1");

        SavingManager.setData(1, "crtv4", "1");
        UpdateStatus.Instance.updateCart4();

        if (SavingManager.getData(6, "imp_buy") == "0")
        {
            SavingManager.setData(6, "imp_buy", "1");
        }

        if (SavingManager.getData(6, "ad_buy") == "0")
        {
            SavingManager.setData(6, "ad_buy", "1");
        }

        if (SavingManager.getData(6, "gld_buy") == "0")
        {
            SavingManager.setData(6, "gld_buy", "1");
        }

        // Gold is added only in the initial branch. Example: gold "500" plus gl_1gld "1000" saves
        // "1500", while gold_scores gets the separated text for the display.
        if (isInitialPurchase)
        {
            gold_scores.Instance.getGold(ValueSeparator.getSeparatedValue(SavingManager.getData(1, "gl_1gld")));
            SavingManager.setData(1, "gold", (intParse.ParseFast(SavingManager.getData(1, "gold")) + intParse.ParseFast(SavingManager.getData(1, "gl_1gld"))).ToString());

            CanvSwitch.Instance.switch_page_go_fast(40, 99);
            AudioManager.Instance.playBuySmth();
            stopPurchaseIndicator();
            SavingManager.saveData();

            setupEvent(false);
            setupEventDelay();
            MapsManager.Instance.showWorldMap();
        }
        else
        {
            // On a restore, the pack is only recorded for restoreCompleted, so gold is not granted
            // a second time.
            isStartPurchase = true;
        }
    }

    /// <summary>
    /// Copies the current exp, money, unbreak and colour texts into the VIP popup before opening
    /// page 39.
    /// </summary>
    public void buyVip()
    {
        setupEvent(false);
        setupEventDelay();
        AudioManager.Instance.playSelect();
        text_vip_exp.text = text_exp.text;
        text_vip_money.text = text_money2.text;
        text_vip_unbreak.text = text_unbreak.text;
        text_vip_color.text = text_color.text;
        CanvSwitch.Instance.switch_page_go_fast(99, 39);
        MapsManager.Instance.hideWorldMap();
    }

    public void hideVip()
    {
        setupEvent(false);
        setupEventDelay();
        AudioManager.Instance.playCancel();
        CanvSwitch.Instance.switch_page_go_fast(39, 99);
        MapsManager.Instance.showWorldMap();
    }

    /// <summary>
    /// Grants every item in the VIP bundle. It retires the starter offer, marks crtv5 and crtv4,
    /// sets pl_buy3 and switches unbreak back on. It also flips the remaining "0" flags to "1".
    /// </summary>
    public void buyVipAction()
    {
        obj_vip.SetActive(false);
        stopStartMinutesTimer();

        SavingManager.setData(6, "vip_buy", "1");

        SavingManager.setData(1, "crtv5", "1");

        PlayerPrefs.SetInt("isUnbreakDisabled", 0);
        UpdateStatus.Instance.updateCart5();

        unbreak_lang.updateString("Get_unbreakOn");
        unbreak_lang.SetText();

        SavingManager.setData(1, "crtv4", "1");
        UpdateStatus.Instance.updateCart4();

        SavingManager.setData(6, "pl_buy3", "1");

        if (SavingManager.getData(6, "imp_buy") == "0")
        {
            SavingManager.setData(6, "imp_buy", "1");
        }

        if (SavingManager.getData(6, "ad_buy") == "0")
        {
            SavingManager.setData(6, "ad_buy", "1");
        }

        if (SavingManager.getData(6, "gld_buy") == "0")
        {
            SavingManager.setData(6, "gld_buy", "1");
        }

        if (isInitialPurchase)
        {
            gold_scores.Instance.getGold(ValueSeparator.getSeparatedValue(SavingManager.getData(1, "gl_2gld")));
            SavingManager.setData(1, "gold", (intParse.ParseFast(SavingManager.getData(1, "gold")) + intParse.ParseFast(SavingManager.getData(1, "gl_2gld"))).ToString());

			CanvSwitch.Instance.switch_page_go_fast(39, 99);
			AudioManager.Instance.playBuySmth();
			stopPurchaseIndicator();
            SavingManager.saveData();

            setupEvent(false);
            setupEventDelay();
            MapsManager.Instance.showWorldMap();
        }
        else
        {
            isVipPurchase = true;
        }

        // Runs in both branches, after the grant, to apply the VIP ball.
        ball_selection.Instance.selectBall4_restore();
    }

    /// <summary>
    /// The shop version hides the world map and locks input. buyGoldPopup leaves both alone, so
    /// hideGold knows through isGldBuyPopup not to show the map.
    /// </summary>
    public void buyGold()
    {
        setupEvent(false);
        setupEventDelay();
        isGldBuyPopup = false;
        AudioManager.Instance.playSelect();
        CanvSwitch.Instance.switch_page_go_fast(99, 7);
        MapsManager.Instance.hideWorldMap();
    }

    public void buyGoldPopup()
    {
        isGldBuyPopup = true;
        AudioManager.Instance.playSelect();
        CanvSwitch.Instance.switch_page_go_fast(99, 7);
    }

    /// <summary>
    /// The colour purchase page opens over page 1, and hideColorBuy returns to page 1 rather than
    /// 99.
    /// </summary>
    public void buyColor()
    {
        AudioManager.Instance.playSelect();
        CanvSwitch.Instance.switch_page_go_fast(1, 32);
    }

    /// <summary>
    /// Sets pl_buy3 first, so verifyVipAvailability sees it. A fresh purchase returns to page 1 and
    /// calls selectBall4; a restore calls selectBall4_restore instead.
    /// </summary>
    public void buyColorAction()
    {
        SavingManager.setData(6, "pl_buy3", "1");
        verifyVipAvailability();

        if (SavingManager.getData(6, "ad_buy") == "0")
        {
            SavingManager.setData(6, "ad_buy", "1");
        }

        if (isInitialPurchase)
        {
            CanvSwitch.Instance.switch_page_go_fast(32, 1);
            ball_selection.Instance.selectBall4();
            AudioManager.Instance.playBuySmth();
            stopPurchaseIndicator();
            SavingManager.saveData();
        }
        else
        {
            ball_selection.Instance.selectBall4_restore();
            isColorPurchase = true;
        }
    }

    /// <summary>
    /// The shop and popup versions differ only in isExpBuyPopup. buyExpAction reads that flag to
    /// decide whether to refresh UpgradePopup.
    /// </summary>
    public void buyExp()
    {
        isExpBuyPopup = false;
        AudioManager.Instance.playSelect();
        CanvSwitch.Instance.switch_page_go_fast(99, 30);
    }

    public void buyExpPopup()
    {
        isExpBuyPopup = true;
        AudioManager.Instance.playSelect();
        CanvSwitch.Instance.switch_page_go_fast(99, 30);
    }

    /// <summary>
    /// Grants crtv4 and also retires the starter offer through stopStartMinutesTimer, because the
    /// starter offer includes crtv4.
    /// </summary>
    public void buyExpAction()
    {
        if (SavingManager.getData(6, "imp_buy") == "0")
        {
            SavingManager.setData(6, "imp_buy", "1");
        }

        if (SavingManager.getData(6, "ad_buy") == "0")
        {
            SavingManager.setData(6, "ad_buy", "1");
        }

        SavingManager.setData(1, "crtv4", "1");
        verifyVipAvailability();
        stopStartMinutesTimer();
        UpdateStatus.Instance.updateCart4();

        if (isInitialPurchase)
        {
            if (isExpBuyPopup)
            {
                UpgradePopup.Instance.refreshPopup(SavingManager.getData(1, "pop_c"), SavingManager.getData(1, "pop_l"));
            }
            CanvSwitch.Instance.switch_page_go_fast(30, 99);
            AudioManager.Instance.playBuySmth();
            stopPurchaseIndicator();
            SavingManager.saveData();
        }
        else
        {
            isExpPurchase = true;
        }
    }

    /// <summary>
    /// Opens purchase page 31 while unbreak is unowned. Once owned, the same button toggles
    /// isUnbreakDisabled between 0 and 1 and swaps the label to match.
    /// </summary>
    public void buyUnbreak()
    {
        AudioManager.Instance.playSelect();
        if (SavingManager.getData(1, "crtv5") == "0")
        {
            CanvSwitch.Instance.switch_page_go_fast(99, 31);
        }
        else
        {
            if (PlayerPrefs.GetInt("isUnbreakDisabled") == 0)
            {
                PlayerPrefs.SetInt("isUnbreakDisabled", 1);
                unbreak_lang.updateString("Get_unbreakOff");
                unbreak_lang.SetText();
            }
            else
            {
                PlayerPrefs.SetInt("isUnbreakDisabled", 0);
                unbreak_lang.updateString("Get_unbreakOn");
                unbreak_lang.SetText();
            }
        }
    }

    /// <summary>
    /// Grants unbreak and resets its toggle to enabled, so a fresh purchase or restore always
    /// starts with the feature on.
    /// </summary>
    public void buyUnbreakAction()
    {
        if (SavingManager.getData(6, "imp_buy") == "0")
        {
            SavingManager.setData(6, "imp_buy", "1");
        }

        if (SavingManager.getData(6, "ad_buy") == "0")
        {
            SavingManager.setData(6, "ad_buy", "1");
        }

        SavingManager.setData(1, "crtv5", "1");
        verifyVipAvailability();

        PlayerPrefs.SetInt("isUnbreakDisabled", 0);
        UpdateStatus.Instance.updateCart5();
        unbreak_lang.updateString("Get_unbreakOn");
        unbreak_lang.SetText();

        if (isInitialPurchase)
        {
            CanvSwitch.Instance.switch_page_go_fast(31, 99);
            AudioManager.Instance.playBuySmth();
            stopPurchaseIndicator();
            SavingManager.saveData();
        }
        else
        {
            isUnbreakPurchase = true;
        }
    }

    /// <summary>
    /// On success, builds a list of quoted localized names for every item recorded during the
    /// restore. The order is fixed: VIP, start, unbreak, colour, exp, each followed by a space
    /// except the last. It shows the list under the restore heading and saves "restored" as "1". If
    /// nothing was recorded, only the heading appears.
    /// </summary>
    public void restoreCompleted(bool result)
    {
        if (result)
        {
            string restoredItems = string.Empty;

            if (isVipPurchase)
            {
                restoredItems += "'" + LocalizationSupport.GetString("Get_vip0") + "' ";
            }

            if (isStartPurchase)
            {
                restoredItems += "'" + LocalizationSupport.GetString("Get_start0") + "' ";
            }

            if (isUnbreakPurchase)
            {
                restoredItems += "'" + LocalizationSupport.GetString("Cart5") + "' ";
            }

            if (isColorPurchase)
            {
                restoredItems += "'" + LocalizationSupport.GetString("Get_color1") + "' ";
            }

            if (isExpPurchase)
            {
                restoredItems += "'" + LocalizationSupport.GetString("Cart4") + "'";
            }

            InfoPopup.Instance.showRestoreInfo
            (
                LocalizationSupport.GetString("restoreInfo") + "\n"
                + restoredItems
            );

            SavingManager.setDecData(0, "restored", "1");
        }
        else
        {
            InfoPopup.Instance.showInfo("restoreFail");
        }
    }

    /// <summary>
    /// The world map comes back only when the gold page was opened from the shop and not from the
    /// upgrade popup.
    /// </summary>
    public void hideGold()
    {
        setupEvent(false);
        setupEventDelay();
        AudioManager.Instance.playCancel();
        CanvSwitch.Instance.switch_page_go_fast(7, 99);
        if (!isGldBuyPopup)
        {
            MapsManager.Instance.showWorldMap();
        }
    }

    /// <summary>
    /// Unlike the shop pages, the exp, unbreak and colour-buy pages close without locking input or
    /// touching the world map.
    /// </summary>
    public void hideExp()
    {
        AudioManager.Instance.playCancel();
        CanvSwitch.Instance.switch_page_go_fast(30, 99);
    }

    public void hideUnbreak()
    {
        AudioManager.Instance.playCancel();
        CanvSwitch.Instance.switch_page_go_fast(31, 99);
    }

    public void hideColorBuy()
    {
        AudioManager.Instance.playCancel();
        CanvSwitch.Instance.switch_page_go_fast(32, 1);
    }

    /// <summary>
    /// After a main-menu video, the video button is disabled and the seconds timer starts.
    /// unblockAdsVideo re-enables the button and its animator.
    /// </summary>
    public void adsFinishMainMenu()
    {
        timer_secords.startSecondsTimer();
        but_video.interactable = false;
    }

    public void unblockAdsVideo()
    {
        but_video_anim.enabled = true;
        but_video.interactable = true;
    }

    /// <summary>
    /// The three gold packs differ only in the amount key (gl_1gld, gl_2gld, gl_3gld). Gold and
    /// flags are added and saved every time. isInitialPurchase only decides whether the UI closes
    /// the gold page and the purchase indicator.
    /// </summary>
    public void buyGld1()
    {
        AudioManager.Instance.playPresent();
        if (SavingManager.getData(6, "gld_buy") == "0")
        {
            SavingManager.setData(6, "gld_buy", "1");
        }
        gold_scores.Instance.getGold(ValueSeparator.getSeparatedValue(SavingManager.getData(1, "gl_1gld")));
        SavingManager.setData(1, "gold", (intParse.ParseFast(SavingManager.getData(1, "gold")) + intParse.ParseFast(SavingManager.getData(1, "gl_1gld"))).ToString());

        if (SavingManager.getData(6, "ad_buy") == "0")
        {
            SavingManager.setData(6, "ad_buy", "1");
        }
        SavingManager.saveData();

        if (isInitialPurchase)
        {
            if (isGldBuyPopup)
            {
                UpgradePopup.Instance.refreshPopup(SavingManager.getData(1, "pop_c"), SavingManager.getData(1, "pop_l"));
            }
            hideGold();
            stopPurchaseIndicator();
        }
    }

    public void buyGld2()
    {
        AudioManager.Instance.playPresent();
        if (SavingManager.getData(6, "gld_buy") == "0")
        {
            SavingManager.setData(6, "gld_buy", "1");
        }
        gold_scores.Instance.getGold(ValueSeparator.getSeparatedValue(SavingManager.getData(1, "gl_2gld")));
        SavingManager.setData(1, "gold", (intParse.ParseFast(SavingManager.getData(1, "gold")) + intParse.ParseFast(SavingManager.getData(1, "gl_2gld"))).ToString());

        if (SavingManager.getData(6, "ad_buy") == "0")
        {
            SavingManager.setData(6, "ad_buy", "1");
        }
        SavingManager.saveData();

        if (isInitialPurchase)
        {
            if (isGldBuyPopup)
            {
                UpgradePopup.Instance.refreshPopup(SavingManager.getData(1, "pop_c"), SavingManager.getData(1, "pop_l"));
            }
            hideGold();
            stopPurchaseIndicator();
        }
    }

    public void buyGld3()
    {
        AudioManager.Instance.playPresent();
        if (SavingManager.getData(6, "gld_buy") == "0")
        {
            SavingManager.setData(6, "gld_buy", "1");
        }
        gold_scores.Instance.getGold(ValueSeparator.getSeparatedValue(SavingManager.getData(1, "gl_3gld")));
        SavingManager.setData(1, "gold", (intParse.ParseFast(SavingManager.getData(1, "gold")) + intParse.ParseFast(SavingManager.getData(1, "gl_3gld"))).ToString());

        if (SavingManager.getData(6, "ad_buy") == "0")
        {
            SavingManager.setData(6, "ad_buy", "1");
        }
        SavingManager.saveData();

        if (isInitialPurchase)
        {
            if (isGldBuyPopup)
            {
                UpgradePopup.Instance.refreshPopup(SavingManager.getData(1, "pop_c"), SavingManager.getData(1, "pop_l"));
            }
            hideGold();
            stopPurchaseIndicator();
        }
    }

    /// <summary>
    /// Saves the setting first, so the camera and settings UI read the new value when they update.
    /// </summary>
    public void setQuality(string x)
    {
        AudioManager.Instance.playSelect();

        SavingManager.setDecData(0, "quality", x);
        CameraFollowMenu.Instance.updateQuality();
        SettingsSelection.Instance.updateLighting(x);
    }

    public void setVision(string x)
    {
        AudioManager.Instance.playSelect();
        SavingManager.setDecData(0, "shadows", x);
        CameraFollowMenu.Instance.updateVision();
        SettingsSelection.Instance.updateVisibility(x);
    }

    /// <summary>
    /// Control scheme "1" or "2" is saved and passed to the settings UI to mark the selection.
    /// </summary>
    public void setControl1()
    {
        AudioManager.Instance.playSelect();
        SavingManager.setDecData(0, "control", "1");
        SettingsSelection.Instance.updateControl("1");
    }

    public void setControl2()
    {
        AudioManager.Instance.playSelect();
        SavingManager.setDecData(0, "control", "2");
        SettingsSelection.Instance.updateControl("2");
    }

    /// <summary>
    /// Builds a two-digit scene name: 7 gives "level_07" and 12 gives "level_12".
    /// </summary>
    public void load(int level_number)
    {
        AudioManager.Instance.playGeneric();
        CanvSwitch.Instance.switch_page_go_fast(4, 99);
        if (level_number < 10)
        {
            level_name = "level_0" + level_number;
        }
        else
        {
            level_name = "level_" + level_number;
        }

        // Level 0, or any level while isSpecOn is "1", swaps the player's ball into pl_ball2 and
        // uses ball "27", as start_game does.
        if (level_number == 0 || SavingManager.getDecData(0, "isSpecOn") == "1")
        {
            SavingManager.setData(6, "pl_ball2", SavingManager.getData(6, "pl_ball1"));
            SavingManager.setData(6, "pl_ball1", "27");
        }
        setLoading();
    }

    /// <summary>
    /// Saves before the scene load so every change made in the menu persists across the level.
    /// </summary>
    private void setLoading()
    {
        SavingManager.saveData();
        LoadManager.Instance.loadScene(level_name);
    }

    public void openURL(string url)
    {
        Debug.Log("OPEN URL:" + url);
        Application.OpenURL(url);
    }

    /// <summary>
    /// The link opens on every call, but the reward is paid once. The first call sets followUs to
    /// "1", hides both invitation texts and adds flUsCost gold to the display and the saved total.
    /// The Russian variant differs only in the link and the analytics event name.
    /// </summary>
    public void openFollowUsEng()
    {
        AudioManager.Instance.playSelect();
        openURL(AdsManager.custAd_en);
        if (SavingManager.getData(6, "followUs") == "0")
        {
            AudioManager.Instance.playPresent();
            followUsEng_text.SetActive(false);
            followUsRus_text.SetActive(false);
            SavingManager.setData(6, "followUs", "1");
            int prize = intParse.ParseFast(SavingManager.getData(6, "flUsCost"));
            gold_scores.Instance.getGold(prize.ToString());
            SavingManager.setData(1, "gold", (intParse.ParseFast(SavingManager.getData(1, "gold")) + prize).ToString());
        }
        Analytics.CustomEvent("openFacebook");
    }

    public void openFollowUsRus()
    {
        AudioManager.Instance.playSelect();
        openURL(AdsManager.custAd_rus);
        if (SavingManager.getData(6, "followUs") == "0")
        {
            AudioManager.Instance.playPresent();
            followUsEng_text.SetActive(false);
            followUsRus_text.SetActive(false);
            SavingManager.setData(6, "followUs", "1");
            int prize = intParse.ParseFast(SavingManager.getData(6, "flUsCost"));
            gold_scores.Instance.getGold(prize.ToString());
            SavingManager.setData(1, "gold", (intParse.ParseFast(SavingManager.getData(1, "gold")) + prize).ToString());
        }
        Analytics.CustomEvent("openVK");
    }

    /// <summary>
    /// Stores the slider value as a string that Start later parses back, then tells AudioManager to
    /// apply it.
    /// </summary>
    public void changeVolumeSound()
    {
        SavingManager.setDecData(0, "vol_snd", volume_sound.value.ToString());
        AudioManager.Instance.changeVolumeSound();
    }

    public void changeVolumeMusic()
    {
        SavingManager.setDecData(0, "vol_msc", volume_music.value.ToString());
        AudioManager.Instance.changeVolumeMusic();
    }

    /// <summary>
    /// Pads values below 10 with a leading zero: 5 gives "05", and 10 gives "10".
    /// </summary>
    public string getDoubleInt(int count)
    {
        if (count < 10)
        {
            return "0" + count.ToString();
        }
        else
        {
            return count.ToString();
        }
    }

    #region Event

    /// <summary>
    /// Passing false locks the menu. The event system turns off, the blocking collider turns on,
    /// the quit button becomes non-interactive and this component is disabled, which stops Update
    /// from reacting to Escape. Passing true reverses all four.
    /// </summary>
    public void setupEvent(bool x)
    {
        eventSystem.SetActive(x);
        blockInput.enabled = !x;
        enabled = x;
        but_quitMenu.interactable = x;
    }

    /// <summary>
    /// Sets isInitialPurchase so the buy*Action callbacks that follow treat the purchase as new. It
    /// then locks input and shows indicator page 37.
    /// </summary>
    public void setupEventPurchaseIndicator()
    {
        isInitialPurchase = true;
        setupEvent(false);
        CanvSwitch.Instance.switch_page_go_fast(99, 37);
    }

    /// <summary>
    /// Shows the same indicator without setting isInitialPurchase, so the actions that follow take
    /// their restore branches.
    /// </summary>
    public void setupEventRestoreIndicator()
    {
        setupEvent(false);
        CanvSwitch.Instance.switch_page_go_fast(99, 37);
    }

    public void stopPurchaseIndicator()
    {
        setupEvent(true);
        CanvSwitch.Instance.switch_page_go_fast(37, 99);
    }

    /// <summary>
    /// A duplicate transaction means the item is already owned, so it is granted through the normal
    /// action. Any other failure just closes the indicator. The unbreak and exp handlers below
    /// follow the same rule.
    /// </summary>
    public void failPurchaseColor(Product product, PurchaseFailureReason reason)
    {
        if (reason == PurchaseFailureReason.DuplicateTransaction)
        {
            buyColorAction();
        }
        else
        {
            stopPurchaseIndicator();
        }
    }

    public void failPurchaseUnbreak(Product product, PurchaseFailureReason reason)
    {
        if (reason == PurchaseFailureReason.DuplicateTransaction)
        {
            buyUnbreakAction();
        }
        else
        {
            stopPurchaseIndicator();
        }
    }

    public void failPurchaseExp(Product product, PurchaseFailureReason reason)
    {
        if (reason == PurchaseFailureReason.DuplicateTransaction)
        {
            buyExpAction();
        }
        else
        {
            stopPurchaseIndicator();
        }
    }

    /// <summary>
    /// Unlocks input 0.6 s later through Invoke. setupEventDelayLevelLong waits 1.15 s. Each call
    /// queues its own Invoke, so repeated calls unlock more than once.
    /// </summary>
    public void setupEventDelay()
    {
        Invoke("setupEventDelayAction", 0.6f);
    }

    public void setupEventDelayLevelLong()
    {
        Invoke("setupEventDelayAction", 1.15f);
    }

    /// <summary>
    /// Restores the same four states as setupEvent(true).
    /// </summary>
    private void setupEventDelayAction()
    {
        eventSystem.SetActive(true);
        enabled = true;
        but_quitMenu.interactable = true;
        blockInput.enabled = false;
    }

    public void closeGameReviewWindow()
    {
        AudioManager.Instance.playCancel();
        CanvSwitch.Instance.switch_page_go_fast(41, 99);
    }

    /// <summary>
    /// Both review choices store gameReview as 1 and close page 41. The good choice opens the store
    /// page; the bad choice opens a mail draft.
    /// </summary>
    public void setGameReviewGood()
    {
        AudioManager.Instance.playGeneric();
        PlayerPrefs.SetInt("gameReview", 1);

        CanvSwitch.Instance.switch_page_go_fast(41, 99);
        openURL(gameUrl);
    }

    public void setGameReviewBad()
    {
        AudioManager.Instance.playGeneric();
        PlayerPrefs.SetInt("gameReview", 1);

        CanvSwitch.Instance.switch_page_go_fast(41, 99);
        SendGameReviewMail();
    }
    
    /// <summary>
    /// Destinations used by the review buttons. They are static, so every menu instance shares
    /// them.
    /// </summary>
    private static string gameReviewEmail = "support@gamestudio.example";
    private static string gameUrl = "https://play.google.com/store/apps/details?id=com.example.slopedown";
    
    private void SendGameReviewMail()
    {
        // Already percent-encoded, because it is placed directly into the mailto URI.
        string subject = "Game%20Review%20-%20Slope%20Down:%20First%20Trip";
        openURL("mailto:" + gameReviewEmail + "?subject=" + subject);
    }

    /// <summary>
    /// Unlike setupEvent, this leaves the event system as it is and only toggles the blocking
    /// collider, this component and the quit button.
    /// </summary>
    public void setupEventBlockInput(bool x)
    {
        blockInput.enabled = x;
        enabled = !x;
        but_quitMenu.interactable = !x;
    }

    private void Update()
    {
        // Update runs only while this component is enabled, so Escape does nothing while
        // setupEvent(false) or setupEventBlockInput(true) holds the lock.
        if (Input.GetKeyDown(KeyCode.Escape) && !isQuit)
        {
            AppQuitWindow();
        }
    }

    /// <summary>
    /// Snapshots the event system and blocker state before the quit flow, so CancelAppQuit can
    /// restore exactly what was active. It then requests an interstitial ad and calls the static
    /// Java method onReturnButtonClicked on UnityPlayer. The using block disposes the Java class
    /// reference.
    /// </summary>
    public void AppQuitWindow()
    {
        boolEvent = eventSystem.activeSelf;
        boolBlockImg = blockInput.enabled;
        MyAdsManager.Instance.ShowAds(eMyAdsTypes.INTERSTITIAL, "intervalexitgame");
        
        // DEBUG
        Debug.Log("####################OnReturnButtonClicked");
        using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            javaClass.CallStatic("onReturnButtonClicked");
        }
    }

    /// <summary>
    /// Closes quit page 35 and restores the input state saved by AppQuitWindow.
    /// </summary>
    public void CancelAppQuit()
    {
        AudioManager.Instance.playCancel();
        CanvSwitch.Instance.switch_page_go_fast(35, 99);
        eventSystem.SetActive(boolEvent);
        blockInput.enabled = boolBlockImg;
        isQuit = false;
    }

    /// <summary>
    /// Flushes analytics and saves before quitting, so no progress is lost.
    /// </summary>
    public void AppQuit()
    {
        Analytics.FlushEvents();
        AudioManager.Instance.playSelect();
        SavingManager.saveData();
        Application.Quit();
    }

    /// <summary>
    /// Adds a fixed 1000 gold to both the display and the saved total, then closes page 41.
    /// </summary>
    public void dev_note()
    {
        AudioManager.Instance.playPresent();
        gold_scores.Instance.getGold(ValueSeparator.getSeparatedValue("1000"));
        SavingManager.setData(1, "gold", (intParse.ParseFast(SavingManager.getData(1, "gold")) + 1000).ToString());
        CanvSwitch.Instance.switch_page_go_fast(41, 99);
    }

    #endregion

    public void OnEnable()
    {
    }
}
