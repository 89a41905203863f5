/*
 * Drives the upgrade shop screen from stored values that SavingManager reads and writes as
 * strings. updateValues turns each stored upgrade level into a slider percentage and disables any
 * button whose upgrade is at its cap. selectItem opens the popup with a key, a price and a level
 * figure, and sets isFree for the free offers. buyItem then reads the key stored under "pop_h" and
 * either charges gold and raises the level, or hands off to buyItemFree. Both purchase paths end
 * by refreshing the sliders and returning to the game menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeManager : MonoBehaviour {

	/// <summary>
	/// Each slider shows an upgrade level as a percentage of its cap; updateValues writes the value
	/// and the matching text field below.
	/// </summary>
	public Slider slip_force;
	public Slider turning_speed;
	public Slider moving_force;
	public Slider starting_speed;
	public Slider ability_power;

	public Text slip_force_lvl;
	public Text turning_speed_lvl;
	public Text moving_force_lvl;
	public Text starting_speed_lvl;
	public Text ability_power_lvl;

	/// <summary>
	/// The ability row's label and icon depend on the ball id under "pl_ball1"; sprites is indexed
	/// 0 to 3 by that id, so it needs at least four entries.
	/// </summary>
	public LangText abil_text;
	public Image abil_icon;
	public Sprite[] sprites;

	/// <summary>
	/// but1 to but4 match the four fixed upgrades in updateValues order, and but5 matches the
	/// ability upgrade.
	/// </summary>
	public Button but1;
	public Button but2;
	public Button but3;
	public Button but4;
	public Button but5;

	/// <summary>
	/// Scratch values for the price multiplier and the current level, overwritten by every purchase
	/// branch.
	/// </summary>
	private int magValue;
	private int xValue;
	/// <summary>
	/// Set by the free offers in selectItem (cases 13 to 16) and cleared only in backToGameMenu;
	/// buyItem reads it to choose the free path.
	/// </summary>
	private bool isFree = false;

	/// <summary>
	/// Assigned in Awake, so it is set before any Start runs; if more than one instance wakes, the
	/// last one wins.
	/// </summary>
	public static UpgradeManager Instance{ get; private set; }

	void Awake(){
		Instance = this;
	}
						
	// Use this for initialization
	void Start () {
		updateValues ();
	}
	
	/// <summary>
	/// Called on Start and again after every purchase, so a level that has just reached its cap
	/// disables its button straight away.
	/// </summary>
	public void updateValues () {
		// Levels are stored as whole-number strings, because the purchase code writes (level +
		// 1).ToString(), so parsing and the exact comparisons below are reliable.
		float drag_v = float.Parse(SavingManager.getData (28, "x_dr"));
		float sp_rot_v = float.Parse(SavingManager.getData (28, "x_sp_rot"));
		float st_sp_v = float.Parse(SavingManager.getData (28, "x_st_sp"));
		float sp_str_v = float.Parse(SavingManager.getData (28, "x_sp_str"));

		// The percentage is level times 100 divided by the cap. For example, x_dr = 3 with a cap
		// of 10 gives 30 and the text "30%"; the two caps of 5 turn level 2 into 40%.
		slip_force.value = drag_v * 100f/10f;
		slip_force_lvl.text = slip_force.value + "%";

		turning_speed.value = sp_rot_v * 100f/5f;
		turning_speed_lvl.text = turning_speed.value + "%";

		moving_force.value = st_sp_v * 100f/5f;
		moving_force_lvl.text = moving_force.value + "%";

		starting_speed.value = sp_str_v * 100f/10f;
		starting_speed_lvl.text = starting_speed.value + "%";

		// The first four buttons are only ever disabled here, never re-enabled.
		if (drag_v == 10f) {
			but1.interactable = false;
		}
		if (sp_rot_v == 5f) {
			but2.interactable = false;
		}
		if (st_sp_v == 5f) {
			but3.interactable = false;
		}
		if (sp_str_v == 10f) {
			but4.interactable = false;
		}
		// The ability level is read from the slot named by the selected ball id, not from a fixed
		// slot. but5 is set in both directions because its state follows whichever ball is
		// selected.
		int ball_id = intParse.ParseFast(SavingManager.getData (6, "pl_ball1"));
		if (SavingManager.getData (ball_id, "x_abil") == "4") {
			but5.interactable = false;
		} else {
			but5.interactable = true;
		}
		// The ability cap is 4, so level 3 shows 75%.
		ability_power.value = float.Parse(SavingManager.getData (ball_id, "x_abil")) * 100f/4f;
		ability_power_lvl.text = ability_power.value + "%";
		// Ball ids 28, 29 and 30 each get their own label key and sprite; any other id falls
		// through to the last label and sprites[3].
		if (ball_id == 28) {
			abil_text.updateString ("Protection_time");
			abil_icon.sprite = sprites [0];
		} else if (ball_id == 29) {
			abil_text.updateString ("Jump_force");
			abil_icon.sprite = sprites [1];
		} else if (ball_id == 30) {
			abil_text.updateString ("Acceleration_force");
			abil_icon.sprite = sprites [2];
		} else {
			abil_text.updateString ("slow_time");
			abil_icon.sprite = sprites [3];
		}
		abil_text.SetText ();
	}

	/// <summary>
	/// Plays the select sound and switches the page before the switch runs, so an unhandled x (such
	/// as 9, 12 or any id above 16) still opens the page with no new popup info.
	/// </summary>
	public void selectItem(int x){
		AudioManager.Instance.playSelect ();
		CanvSwitch.Instance.switch_page_go_fast (99, 5);
		// Each case passes the popup a key, a price string and a level figure.
		switch (x) {
		case 1:
			// The price is the base value times (current level + 1). For example, mag_1 = 50 and
			// x_dr = 2 give 150, the same sum buyItem later charges.
			UpgradePopup.Instance.setInfo ("Upg_1", (intParse.ParseFast(SavingManager.getData (1, "mag_1")) * (intParse.ParseFast(SavingManager.getData (28, "x_dr"))+1)).ToString(), getItemLevel(x).ToString());
			break;
		case 2:
			UpgradePopup.Instance.setInfo ("Upg_2", (intParse.ParseFast(SavingManager.getData (1, "mag_2")) * (intParse.ParseFast(SavingManager.getData (28, "x_sp_rot"))+1)).ToString(), getItemLevel(x).ToString());
			break;
		case 3:
			UpgradePopup.Instance.setInfo ("Upg_3", (intParse.ParseFast(SavingManager.getData (1, "mag_3")) * (intParse.ParseFast(SavingManager.getData (28, "x_st_sp"))+1)).ToString(), getItemLevel(x).ToString());
			break;
		case 4:
			UpgradePopup.Instance.setInfo ("Upg_4", (intParse.ParseFast(SavingManager.getData (1, "mag_4")) * (intParse.ParseFast(SavingManager.getData (28, "x_sp_str"))+1)).ToString(), getItemLevel(x).ToString());
			break;
		case 5:
			// The popup key for the ability depends on the selected ball id, and the price uses
			// that ball's own x_abil level.
			if (SavingManager.getData (6, "pl_ball1") == "28") {
				UpgradePopup.Instance.setInfo ("Upg_5a", (intParse.ParseFast(SavingManager.getData (1, "mag_5a")) * (intParse.ParseFast(SavingManager.getData (intParse.ParseFast(SavingManager.getData (6, "pl_ball1")), "x_abil"))+1)).ToString(), getItemLevel(x).ToString());
			} else if (SavingManager.getData (6, "pl_ball1") == "29") {
				UpgradePopup.Instance.setInfo ("Upg_5b", (intParse.ParseFast(SavingManager.getData (1, "mag_5b")) * (intParse.ParseFast(SavingManager.getData (intParse.ParseFast(SavingManager.getData (6, "pl_ball1")), "x_abil"))+1)).ToString(), getItemLevel(x).ToString());
			} else if (SavingManager.getData (6, "pl_ball1") == "30") {
				UpgradePopup.Instance.setInfo ("Upg_5c", (intParse.ParseFast(SavingManager.getData (1, "mag_5c")) * (intParse.ParseFast(SavingManager.getData (intParse.ParseFast(SavingManager.getData (6, "pl_ball1")), "x_abil"))+1)).ToString(), getItemLevel(x).ToString());
			} else {
				UpgradePopup.Instance.setInfo ("Upg_5d", (intParse.ParseFast(SavingManager.getData (1, "mag_5d")) * (intParse.ParseFast(SavingManager.getData (intParse.ParseFast(SavingManager.getData (6, "pl_ball1")), "x_abil"))+1)).ToString(), getItemLevel(x).ToString());
			}
			break;
		case 6:
			// Cart items have a flat price with no level factor, and the level figure is fixed at
			// "1".
			UpgradePopup.Instance.setInfo ("Upg_cart1", intParse.ParseFast(SavingManager.getData (1, "mag_6")).ToString(), "1");
			break;
		case 7:
			UpgradePopup.Instance.setInfo ("Upg_cart2", intParse.ParseFast(SavingManager.getData (1, "mag_7")).ToString(), "1");
			break;
		case 8:
			UpgradePopup.Instance.setInfo ("Upg_cart3", intParse.ParseFast(SavingManager.getData (1, "mag_8")).ToString(), "1");
			break;
		case 10:
			// Ball purchases pass the stored price string unparsed, with fixed level figures of 3
			// and 6.
			UpgradePopup.Instance.setInfo ("Upg_ball1", SavingManager.getData (1, "mag_010"), "3");
			break;
		case 11:
			UpgradePopup.Instance.setInfo ("Upg_ball2", SavingManager.getData (1, "mag_011"), "6");
			break;
		
		case 13:
			// The free offers only set isFree and show the localized "free" text. Case 13 passes
			// 13 to getItemLevel, which hits its default and yields 0.
			isFree = true;
			if (SavingManager.getData (6, "pl_ball1") == "28") {
				UpgradePopup.Instance.setInfo ("Upg_5a", LocalizationSupport.GetString ("free"), getItemLevel(x).ToString());
			} else if (SavingManager.getData (6, "pl_ball1") == "29") {
				UpgradePopup.Instance.setInfo ("Upg_5b", LocalizationSupport.GetString ("free"), getItemLevel(x).ToString());
			} else if (SavingManager.getData (6, "pl_ball1") == "30") {
				UpgradePopup.Instance.setInfo ("Upg_5c", LocalizationSupport.GetString ("free"), getItemLevel(x).ToString());
			} else {
				UpgradePopup.Instance.setInfo ("Upg_5d", LocalizationSupport.GetString ("free"), getItemLevel(x).ToString());
			}
			break;
		case 14:
			isFree = true;
			UpgradePopup.Instance.setInfo ("Upg_cart1", LocalizationSupport.GetString ("free"), "1");
			break;
		case 15:
			isFree = true;
			UpgradePopup.Instance.setInfo ("Upg_cart2", LocalizationSupport.GetString ("free"), "1");
			break;
		case 16:
			isFree = true;
			UpgradePopup.Instance.setInfo ("Upg_cart3", LocalizationSupport.GetString ("free"), "1");
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Resets isFree so that a later paid purchase does not take the free path, then switches the
	/// page back from 5 to 99.
	/// </summary>
	public void backToGameMenu(){
		isFree = false;
		AudioManager.Instance.playCancel ();
		CanvSwitch.Instance.switch_page_go_fast (5, 99);
	}

	/// <summary>
	/// If isFree is not set, the branch is chosen by the key stored under "pop_h". A value that
	/// matches no case changes no data but still refreshes, returns and plays the buy sound.
	/// </summary>
	public void buyItem(){
		if (isFree) {
			buyItemFree ();
		} else {
			switch (SavingManager.getData (1, "pop_h")) {
			case "Upg_1":
				// The price uses the level before it is raised, and the new level is written
				// before gold is updated. For example, mag_1 = 50 and x_dr = 2 give a cost of 150,
				// x_dr becomes 3, and stored gold of 400 becomes 250.
				magValue = intParse.ParseFast (SavingManager.getData (1, "mag_1"));
				xValue = intParse.ParseFast (SavingManager.getData (28, "x_dr"));
				gold_scores.Instance.spentGold ((magValue * (xValue + 1)).ToString ());
				SavingManager.setData (28, "x_dr", (xValue + 1).ToString ());
				// Gold is read back from storage at this point rather than cached, so the
				// subtraction uses the latest stored amount.
				SavingManager.setData (1, "gold", (intParse.ParseFast (SavingManager.getData (1, "gold")) - (magValue * (xValue + 1))).ToString ());
				// The drag stat goes down by itm_1 for each level, whereas the other three stats
				// go up by their itm value.
				SavingManager.setData (28, "drag", (float.Parse (SavingManager.getData (28, "drag")) - float.Parse (SavingManager.getData (1, "itm_1"))).ToString ());
				ball_selection.Instance.blockAnimUpd1 ();
				break;
			case "Upg_2":
				magValue = intParse.ParseFast (SavingManager.getData (1, "mag_2"));
				xValue = intParse.ParseFast (SavingManager.getData (28, "x_sp_rot"));
				gold_scores.Instance.spentGold ((magValue * (xValue + 1)).ToString ());
				SavingManager.setData (28, "x_sp_rot", (xValue + 1).ToString ());
				SavingManager.setData (1, "gold", (intParse.ParseFast (SavingManager.getData (1, "gold")) - (magValue * (xValue + 1))).ToString ());
				SavingManager.setData (28, "speed_rot", (float.Parse (SavingManager.getData (28, "speed_rot")) + float.Parse (SavingManager.getData (1, "itm_2"))).ToString ());
				ball_selection.Instance.blockAnimUpd2 ();
				break;
			case "Upg_3":
				magValue = intParse.ParseFast (SavingManager.getData (1, "mag_3"));
				xValue = intParse.ParseFast (SavingManager.getData (28, "x_st_sp"));
				gold_scores.Instance.spentGold ((magValue * (xValue + 1)).ToString ());
				SavingManager.setData (28, "x_st_sp", (xValue + 1).ToString ());
				SavingManager.setData (1, "gold", (intParse.ParseFast (SavingManager.getData (1, "gold")) - (magValue * (xValue + 1))).ToString ());
				SavingManager.setData (28, "stop_speed", (float.Parse (SavingManager.getData (28, "stop_speed")) + float.Parse (SavingManager.getData (1, "itm_3"))).ToString ());
				ball_selection.Instance.blockAnimUpd3 ();
				break;
			case "Upg_4":
				magValue = intParse.ParseFast (SavingManager.getData (1, "mag_4"));
				xValue = intParse.ParseFast (SavingManager.getData (28, "x_sp_str"));
				gold_scores.Instance.spentGold ((magValue * (xValue + 1)).ToString ());
				SavingManager.setData (28, "x_sp_str", (xValue + 1).ToString ());
				SavingManager.setData (1, "gold", (intParse.ParseFast (SavingManager.getData (1, "gold")) - (magValue * (xValue + 1))).ToString ());
				SavingManager.setData (28, "speed_start", (float.Parse (SavingManager.getData (28, "speed_start")) + float.Parse (SavingManager.getData (1, "itm_4"))).ToString ());
				ball_selection.Instance.blockAnimUpd4 ();
				break;
			// The four ability branches use fixed slots 28 to 31 for the level and ability time,
			// and they all trigger the same blockAnimUpd5 animation.
			case "Upg_5a":
				magValue = intParse.ParseFast (SavingManager.getData (1, "mag_5a"));
				xValue = intParse.ParseFast (SavingManager.getData (28, "x_abil"));
				gold_scores.Instance.spentGold ((magValue * (xValue + 1)).ToString ());
				SavingManager.setData (28, "x_abil", (xValue + 1).ToString ());
				SavingManager.setData (1, "gold", (intParse.ParseFast (SavingManager.getData (1, "gold")) - (magValue * (xValue + 1))).ToString ());
				SavingManager.setData (28, "abil_time", (float.Parse (SavingManager.getData (28, "abil_time")) + float.Parse (SavingManager.getData (1, "itm_5a"))).ToString ());
				ball_selection.Instance.blockAnimUpd5 ();
				break;
			case "Upg_5b":
				magValue = intParse.ParseFast (SavingManager.getData (1, "mag_5b"));
				xValue = intParse.ParseFast (SavingManager.getData (29, "x_abil"));
				gold_scores.Instance.spentGold ((magValue * (xValue + 1)).ToString ());
				SavingManager.setData (29, "x_abil", (xValue + 1).ToString ());
				SavingManager.setData (1, "gold", (intParse.ParseFast (SavingManager.getData (1, "gold")) - (magValue * (xValue + 1))).ToString ());
				SavingManager.setData (29, "abil_time", (float.Parse (SavingManager.getData (29, "abil_time")) + float.Parse (SavingManager.getData (1, "itm_5b"))).ToString ());
				ball_selection.Instance.blockAnimUpd5 ();
				break;
			case "Upg_5c":
				magValue = intParse.ParseFast (SavingManager.getData (1, "mag_5c"));
				xValue = intParse.ParseFast (SavingManager.getData (30, "x_abil"));
				gold_scores.Instance.spentGold ((magValue * (xValue + 1)).ToString ());
				SavingManager.setData (30, "x_abil", (xValue + 1).ToString ());
				SavingManager.setData (1, "gold", (intParse.ParseFast (SavingManager.getData (1, "gold")) - (magValue * (xValue + 1))).ToString ());
				SavingManager.setData (30, "abil_time", (float.Parse (SavingManager.getData (30, "abil_time")) + float.Parse (SavingManager.getData (1, "itm_5c"))).ToString ());
				ball_selection.Instance.blockAnimUpd5 ();
				break;
			case "Upg_5d":
				magValue = intParse.ParseFast (SavingManager.getData (1, "mag_5d"));
				xValue = intParse.ParseFast (SavingManager.getData (31, "x_abil"));
				gold_scores.Instance.spentGold ((magValue * (xValue + 1)).ToString ());
				SavingManager.setData (31, "x_abil", (xValue + 1).ToString ());
				SavingManager.setData (1, "gold", (intParse.ParseFast (SavingManager.getData (1, "gold")) - (magValue * (xValue + 1))).ToString ());
				SavingManager.setData (31, "abil_time", (float.Parse (SavingManager.getData (31, "abil_time")) + float.Parse (SavingManager.getData (1, "itm_5d"))).ToString ());
				ball_selection.Instance.blockAnimUpd5 ();
				break;
			case "Upg_cart1":
				// The "imp_buy" flag flips from "0" to "1" on the first cart purchase and is left
				// as it is after that.
				if (SavingManager.getData (6, "imp_buy") == "0") {
					SavingManager.setData (6, "imp_buy", "1");
				}
				magValue = intParse.ParseFast (SavingManager.getData (1, "mag_6"));
				gold_scores.Instance.spentGold (magValue.ToString ());
				// A cart purchase adds the amount stored under "crtc" to the matching crtv
				// counter, then subtracts the flat price from gold.
				SavingManager.setData (1, "crtv1", (intParse.ParseFast (SavingManager.getData (1, "crtv1")) + intParse.ParseFast (SavingManager.getData (1, "crtc"))).ToString ());
				SavingManager.setData (1, "gold", (intParse.ParseFast (SavingManager.getData (1, "gold")) - magValue).ToString ());
				UpdateStatus.Instance.updateCart1 ();
				break;
			case "Upg_cart2":
				if (SavingManager.getData (6, "imp_buy") == "0") {
					SavingManager.setData (6, "imp_buy", "1");
				}
				magValue = intParse.ParseFast (SavingManager.getData (1, "mag_7"));
				gold_scores.Instance.spentGold (magValue.ToString ());
				SavingManager.setData (1, "crtv2", (intParse.ParseFast (SavingManager.getData (1, "crtv2")) + intParse.ParseFast (SavingManager.getData (1, "crtc"))).ToString ());
				SavingManager.setData (1, "gold", (intParse.ParseFast (SavingManager.getData (1, "gold")) - magValue).ToString ());
				UpdateStatus.Instance.updateCart2 ();
				break;
			case "Upg_cart3":
				if (SavingManager.getData (6, "imp_buy") == "0") {
					SavingManager.setData (6, "imp_buy", "1");
				}
				magValue = intParse.ParseFast (SavingManager.getData (1, "mag_8"));
				gold_scores.Instance.spentGold (magValue.ToString ());
				SavingManager.setData (1, "crtv3", (intParse.ParseFast (SavingManager.getData (1, "crtv3")) + intParse.ParseFast (SavingManager.getData (1, "crtc"))).ToString ());
				SavingManager.setData (1, "gold", (intParse.ParseFast (SavingManager.getData (1, "gold")) - magValue).ToString ());
				UpdateStatus.Instance.updateCart3 ();
				break;
			// A ball purchase marks the ball as bought, charges its stored price and selects it
			// through ball_selection.
			case "Upg_ball1":
				gold_scores.Instance.spentGold (SavingManager.getData (1, "mag_010"));
				SavingManager.setData (6, "pl_buy1", "1");
				SavingManager.setData (1, "gold", (intParse.ParseFast (SavingManager.getData (1, "gold")) - intParse.ParseFast (SavingManager.getData (1, "mag_010"))).ToString ());
				ball_selection.Instance.selectBall2 ();
				break;
			case "Upg_ball2":
				gold_scores.Instance.spentGold (SavingManager.getData (1, "mag_011"));
				SavingManager.setData (6, "pl_buy2", "1");
				SavingManager.setData (1, "gold", (intParse.ParseFast (SavingManager.getData (1, "gold")) - intParse.ParseFast (SavingManager.getData (1, "mag_011"))).ToString ());
				ball_selection.Instance.selectBall3 ();
				break;
			};
			// The refresh runs before backToGameMenu so the sliders and buttons already show the
			// new level when the page switches back.
			updateValues ();
			backToGameMenu ();
			AudioManager.Instance.playBuySmth ();
		}
		// The reward video request runs after both the paid and free paths.
		MyAdsManager.Instance.ShowAds (eMyAdsTypes.REWARD_VIDEO, "videolevelup");
    }

	/// <summary>
	/// Handles only the cart and ability keys; any other "pop_h" value changes nothing but still
	/// refreshes and returns.
	/// </summary>
	public void buyItemFree(){

		switch (SavingManager.getData (1, "pop_h")) {
		case "Upg_cart1":
			SavingManager.setData (1, "crtv1", (intParse.ParseFast (SavingManager.getData (1, "crtv1")) + intParse.ParseFast (SavingManager.getData (1, "crtc"))).ToString ());
			UpdateStatus.Instance.updateCart1 ();
			// spentGold receives "0" and no gold is subtracted, unlike the paid cart branches.
			gold_scores.Instance.spentGold ("0");
			// Sets the "freeImp" flag and hides the try-for-free control; the ability cases below
			// do the same with "freeUpg".
			SavingManager.setData (6, "freeImp", "1");
			MenuGame.Instance.hideTryForFree ();
			break;
		case "Upg_cart2":
			SavingManager.setData (1, "crtv2", (intParse.ParseFast (SavingManager.getData (1, "crtv2")) + intParse.ParseFast (SavingManager.getData (1, "crtc"))).ToString ());
			UpdateStatus.Instance.updateCart2 ();
			gold_scores.Instance.spentGold ("0");
			SavingManager.setData (6, "freeImp", "1");
			MenuGame.Instance.hideTryForFree ();
			break;
		case "Upg_cart3":
			SavingManager.setData (1, "crtv3", (intParse.ParseFast (SavingManager.getData (1, "crtv3")) + intParse.ParseFast (SavingManager.getData (1, "crtc"))).ToString ());
			UpdateStatus.Instance.updateCart3 ();
			gold_scores.Instance.spentGold ("0");
			SavingManager.setData (6, "freeImp", "1");
			MenuGame.Instance.hideTryForFree ();
			break;
		
		// A free ability upgrade raises the level and ability time by exactly what a paid one
		// does, just without the price.
		case "Upg_5a":
			xValue = intParse.ParseFast (SavingManager.getData (28, "x_abil"));
			gold_scores.Instance.spentGold ("0");
			SavingManager.setData (28, "x_abil", (xValue + 1).ToString ());
			SavingManager.setData (28, "abil_time", (float.Parse (SavingManager.getData (28, "abil_time")) + float.Parse (SavingManager.getData (1, "itm_5a"))).ToString ());
			ball_selection.Instance.blockAnimUpd5 ();
			SavingManager.setData (6, "freeUpg", "1");
			MenuGame.Instance.hideTryForFreeUpg ();
			break;
		case "Upg_5b":
			xValue = intParse.ParseFast (SavingManager.getData (29, "x_abil"));
			gold_scores.Instance.spentGold ("0");
			SavingManager.setData (29, "x_abil", (xValue + 1).ToString ());
			SavingManager.setData (29, "abil_time", (float.Parse (SavingManager.getData (29, "abil_time")) + float.Parse (SavingManager.getData (1, "itm_5b"))).ToString ());
			ball_selection.Instance.blockAnimUpd5 ();
			SavingManager.setData (6, "freeUpg", "1");
			MenuGame.Instance.hideTryForFreeUpg ();
			break;
		case "Upg_5c":
			xValue = intParse.ParseFast (SavingManager.getData (30, "x_abil"));
			gold_scores.Instance.spentGold ("0");
			SavingManager.setData (30, "x_abil", (xValue + 1).ToString ());
			SavingManager.setData (30, "abil_time", (float.Parse (SavingManager.getData (30, "abil_time")) + float.Parse (SavingManager.getData (1, "itm_5c"))).ToString ());
			ball_selection.Instance.blockAnimUpd5 ();
			SavingManager.setData (6, "freeUpg", "1");
			MenuGame.Instance.hideTryForFreeUpg ();
			break;
		case "Upg_5d":
			xValue = intParse.ParseFast (SavingManager.getData (31, "x_abil"));
			gold_scores.Instance.spentGold ("0");
			SavingManager.setData (31, "x_abil", (xValue + 1).ToString ());
			SavingManager.setData (31, "abil_time", (float.Parse (SavingManager.getData (31, "abil_time")) + float.Parse (SavingManager.getData (1, "itm_5d"))).ToString ());
			ball_selection.Instance.blockAnimUpd5 ();
			SavingManager.setData (6, "freeUpg", "1");
			MenuGame.Instance.hideTryForFreeUpg ();
			break;
		};
		// Same closing order as the paid path, so backToGameMenu also clears isFree here.
		updateValues ();
		backToGameMenu ();
		AudioManager.Instance.playBuySmth ();
	}

	/// <summary>
	/// Maps an upgrade's current stored level to a figure from a fixed table, which selectItem
	/// passes as the popup's third argument. Level 0, the capped level and any unlisted id all
	/// return 0.
	/// </summary>
	private int getItemLevel(int id){
		switch (id) {
		case 1:
			// For x_dr, level 3 returns 4 and level 9 returns 15; level 10, the cap, falls to the
			// default and returns 0.
			switch (intParse.ParseFast (SavingManager.getData (28, "x_dr"))) {
			case 1 :
				return 1;
			case 2 :
				return 2;
			case 3 :
				return 4;
			case 4 :
				return 6;
			case 5 :
				return 8;
			case 6 :
				return 10;
			case 7 :
				return 12;
			case 8 :
				return 14;
			case 9 :
				return 15;
			default:
				return 0;
			};
		case 2:
			switch (intParse.ParseFast (SavingManager.getData (28, "x_sp_rot"))) {
			case 1 :
				return 1;
			case 2 :
				return 3;
			case 3 :
				return 6;
			case 4 :
				return 12;
			default:
				return 0;
			};
		case 3:
			switch (intParse.ParseFast (SavingManager.getData (28, "x_st_sp"))) {
			case 1 :
				return 1;
			case 2 :
				return 2;
			case 3 :
				return 5;
			case 4 :
				return 10;
			default:
				return 0;
			};
		case 4:
			switch (intParse.ParseFast (SavingManager.getData (28, "x_sp_str"))) {
			case 1 :
				return 1;
			case 2 :
				return 2;
			case 3 :
				return 4;
			case 4 :
				return 6;
			case 5 :
				return 8;
			case 6 :
				return 10;
			case 7 :
				return 12;
			case 8 :
				return 14;
			case 9 :
				return 15;
			default:
				return 0;
			};
		// The ability table reads the selected ball's x_abil, so levels 1, 2 and 3 give 1, 6 and
		// 10, while level 0 or 4 gives 0.
		case 5:
			switch (intParse.ParseFast (SavingManager.getData (intParse.ParseFast(SavingManager.getData (6, "pl_ball1")), "x_abil"))) {
			case 1 :
				return 1;
			case 2 :
				return 6;
			case 3 :
				return 10;
			default:
				return 0;
			};
		// Ids 6 to 16 never use this table's entries: the cart and ball cases pass fixed strings,
		// and the free ability case (13) lands here.
		default:
			return 0;
		}
	}
}
