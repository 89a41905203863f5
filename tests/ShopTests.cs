/*
 * Checks the shop in the menu scene: upgrade prices and levels per stat, buying upgrades, carts
 * and balls with gold, caps that lock buttons, per-ball ability upgrades, free offers, and the
 * store's purchase, failure and restore handlers. Each test seeds gold and owned items with
 * SavingManager before loading the menu. It then opens an item with selectItem and buys it with
 * buyItem, or calls a store handler directly, and checks the saved data, the gold and the shown
 * UI. Store tests first open the indicator page, which each handler closes.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    /// <summary>
    /// Reads the current text of a named Text field on the upgrade popup; Field throws if no such
    /// field exists.
    /// </summary>
    static string Shown(string field)
    {
        return Field<Text>(UpgradePopup.Instance, field).text;
    }

    // A paid upgrade spends its price, raises the stat and closes the popup.
    [Fact]
    public void PaidUpgradeRaisesTheStat()
    {
        SavingManager.setData(1, "gold", "1000");
        Load("menu");
        // Item 1 costs 100 at level 0, so with 1000 gold the buy button is on.
        UpgradeManager.Instance.selectItem(1);
        Assert.True(Page(5));
        Assert.Equal("100", Shown("price_text"));
        Assert.True(Field<Button>(UpgradePopup.Instance, "but_buy").interactable);

        // Buying spends 100 (1000 to 900) and raises the x_dr level to 1, storing the new drag
        // value and label. It also plays the first upgrade block's animation and closes the popup.
        UpgradeManager.Instance.buyItem();
        Assert.Equal("900", Gold);
        Assert.Equal("1", SavingManager.getData(28, "x_dr"));
        Assert.Equal("0.48", SavingManager.getData(28, "drag"));
        Assert.Equal("10%", UpgradeManager.Instance.slip_force_lvl.text);
        Assert.Equal("upd", Field<Animator[]>(ball_selection.Instance, "upgrade_blocks")[0].state);
        Assert.False(Page(5));
    }

    // The price is the base times (level + 1); the level shown comes from each stat's table.
    [Theory]
    [InlineData(1, "x_dr", 3, "400", "4")]
    [InlineData(2, "x_sp_rot", 4, "750", "12")]
    [InlineData(3, "x_st_sp", 3, "600", "5")]
    [InlineData(4, "x_sp_str", 9, "1000", "15")]
    [InlineData(5, "x_abil", 2, "600", "6")]
    [InlineData(1, "x_dr", 0, "100", "0")]
    public void PriceAndLevelFollowTheStat(int item, string stat, int level, string price, string shown)
    {
        // The price is base × (level + 1): item 1 at level 3 costs 100 × 4 = 400, item 2 at level
        // 4 costs 150 × 5 = 750, item 4 at level 9 costs 100 × 10 = 1000, and item 5 at level 2
        // costs 200 × 3 = 600. The level shown comes from each stat's own table, so it does not
        // follow from these numbers.
        SavingManager.setData(28, stat, level.ToString());
        Load("menu");
        UpgradeManager.Instance.selectItem(item);
        Assert.Equal(price, Shown("price_text"));
        Assert.Equal(shown, Shown("level_text"));
        // No gold was seeded, so even the lowest price of 100 is out of reach and the button stays
        // off.
        Assert.False(Field<Button>(UpgradePopup.Instance, "but_buy").interactable);
    }

    // A stat's button locks at its cap; the ability's follows the chosen ball.
    [Fact]
    public void CapsLockTheButtons()
    {
        SavingManager.setData(1, "gold", "5000");
        SavingManager.setData(28, "x_sp_rot", "4");
        SavingManager.setData(28, "x_abil", "4");
        Load("menu");
        // At level 4 the turning-speed button is still open, while the ability's level 4 locks its
        // button.
        Assert.True(UpgradeManager.Instance.but2.interactable);
        Assert.False(UpgradeManager.Instance.but5.interactable);

        UpgradeManager.Instance.selectItem(2);
        // One more buy takes turning speed to its cap: the label reads 100% and its button locks,
        // while the drag button stays open.
        UpgradeManager.Instance.buyItem();
        Assert.Equal("100%", UpgradeManager.Instance.turning_speed_lvl.text);
        Assert.False(UpgradeManager.Instance.but2.interactable);
        Assert.True(UpgradeManager.Instance.but1.interactable);

        // The second ball has no ability level of its own, so its button opens again at 0%.
        ball_selection.Instance.selectBall2();
        Assert.True(UpgradeManager.Instance.but5.interactable);
        Assert.Equal("0%", UpgradeManager.Instance.ability_power_lvl.text);
    }

    // The ability upgrade belongs to the chosen ball, with that ball's label and icon.
    [Fact]
    public void AbilityUpgradeIsPerBall()
    {
        SavingManager.setData(1, "gold", "1000");
        SavingManager.setData(6, "pl_ball1", "30");
        Load("menu");
        // With ball 30 chosen, the ability label and icon are that ball's.
        Assert.Equal(LocalizationSupport.GetString("Acceleration_force"), UpgradeManager.Instance.abil_text.GetComponent<Text>().text);
        Assert.Same(UpgradeManager.Instance.sprites[2], UpgradeManager.Instance.abil_icon.sprite);

        UpgradeManager.Instance.selectItem(5);
        // Item 5 at level 0 costs 200 × 1 = 200, leaving 800. The level and ability time are saved
        // under data index 30, the chosen ball's number, while index 28 stays at 0.
        UpgradeManager.Instance.buyItem();
        Assert.Equal("800", Gold);
        Assert.Equal("1", SavingManager.getData(30, "x_abil"));
        Assert.Equal("6", SavingManager.getData(30, "abil_time"));
        Assert.Equal("0", SavingManager.getData(28, "x_abil"));
        Assert.Equal("25%", UpgradeManager.Instance.ability_power_lvl.text);
    }

    // Carts add crtc to their count; balls are bought and chosen.
    [Fact]
    public void CartsAndBallsAreBought()
    {
        SavingManager.setData(1, "gold", "10000");
        Load("menu");
        UpgradeManager.Instance.selectItem(7);
        UpgradeManager.Instance.buyItem();
        // The cart count goes to 3 and is shown in the second count field.
        Assert.Equal("3", SavingManager.getData(1, "crtv2"));
        Assert.Equal("3", Field<Text[]>(UpdateStatus.Instance, "counts")[1].text);
        Assert.Equal("1", SavingManager.getData(6, "imp_buy"));

        UpgradeManager.Instance.selectItem(11);
        // The cart and the ball together leave 3500 of the 10000; buying the ball also makes it
        // the chosen ball, 30.
        UpgradeManager.Instance.buyItem();
        Assert.Equal("3500", Gold);
        Assert.Equal("1", SavingManager.getData(6, "pl_buy2"));
        Assert.Equal("30", SavingManager.getData(6, "pl_ball1"));
    }

    // A free offer costs nothing, is used once, and leaves later purchases paid.
    [Fact]
    public void FreeOffersCostNothing()
    {
        SavingManager.setData(1, "all_mdl", "3");
        Load("menu");
        // With all_mdl at 3, item 14 is shown as free and can be bought with no gold.
        UpgradeManager.Instance.selectItem(14);
        Assert.Equal(LocalizationSupport.GetString("free"), Shown("price_text"));
        Assert.True(Field<Button>(UpgradePopup.Instance, "but_buy").interactable);
        // The free cart sets its count to 3, marks the offer used and hides the menu's free offer,
        // with gold still at 0.
        UpgradeManager.Instance.buyItem();
        Assert.Equal("3", SavingManager.getData(1, "crtv1"));
        Assert.Equal("1", SavingManager.getData(6, "freeImp"));
        Assert.Equal("0", Gold);
        Assert.Equal("hide", Field<GameObject>(MenuGame.Instance, "try_for_free").GetComponent<Animator>().trigger);

        UpgradeManager.Instance.selectItem(13);
        UpgradeManager.Instance.backToGameMenu();
        // After leaving the shop, buyItem charges item 1 its full 100 with no gold, so the balance
        // drops to -100; the ability level is untouched.
        UpgradeManager.Instance.selectItem(1);
        UpgradeManager.Instance.buyItem();
        Assert.Equal("-100", Gold);
        Assert.Equal("0", SavingManager.getData(28, "x_abil"));
    }

    // The store's answers, from a purchase started by its button.
    [Fact]
    public void StorePurchasesGrantTheirItems()
    {
        Load("menu");
        MenuGame.Instance.setupEventPurchaseIndicator();
        Assert.True(Page(37));
        MenuGame.Instance.buyStartAction();
        Assert.False(Page(37));
        // The starter pack adds 2500 gold, gives cart 4, hides its menu offer and marks the first
        // owned flag.
        Assert.Equal("2500", Gold);
        Assert.Equal("1", SavingManager.getData(1, "crtv4"));
        Assert.False(Active(MenuGame.Instance, "obj_start"));
        Assert.True(Field<GameObject[]>(UpdateStatus.Instance, "owned")[0].activeSelf);

        MenuGame.Instance.buyVipAction();
        // VIP adds 6250 gold (2500 to 8750), gives cart 5 and shows the fourth ball; the gold pack
        // then adds 11250 to reach 20000.
        Assert.Equal("8750", Gold);
        Assert.Equal("1", SavingManager.getData(1, "crtv5"));
        Assert.True(Field<GameObject[]>(ball_selection.Instance, "balls")[3].activeSelf);

        MenuGame.Instance.buyGld3();
        Assert.Equal("20000", Gold);
        MenuGame.Instance.buyColorAction();
        // The color purchase switches the chosen ball to 31.
        Assert.Equal("31", SavingManager.getData(6, "pl_ball1"));
        MenuGame.Instance.buyExpAction();
        Assert.Equal("1", SavingManager.getData(6, "ad_buy"));
    }

    // Once unbreakable is owned, its button toggles it on and off.
    [Fact]
    public void UnbreakToggles()
    {
        Load("menu");
        MenuGame.Instance.setupEventPurchaseIndicator();
        MenuGame.Instance.buyUnbreakAction();
        Text label = Field<LangText>(MenuGame.Instance, "unbreak_lang").GetComponent<Text>();
        // Once unbreakable is owned, its label says the mode is on.
        Assert.Equal(LocalizationSupport.GetString("Get_unbreakOn"), label.text);

        // The button now toggles the PlayerPrefs flag and the label instead of opening offer page
        // 31; a second press clears the flag.
        MenuGame.Instance.buyUnbreak();
        Assert.Equal(1, PlayerPrefs.GetInt("isUnbreakDisabled"));
        Assert.Equal(LocalizationSupport.GetString("Get_unbreakOff"), label.text);
        Assert.False(Page(31));
        MenuGame.Instance.buyUnbreak();
        Assert.Equal(0, PlayerPrefs.GetInt("isUnbreakDisabled"));
    }

    // A duplicate transaction grants the item; any other failure only closes the indicator.
    [Fact]
    public void FailedPurchasesGrantOnlyDuplicates()
    {
        Load("menu");
        MenuGame.Instance.setupEventPurchaseIndicator();
        // A cancelled purchase only closes the indicator and grants nothing.
        MenuGame.Instance.failPurchaseExp(new Product(), PurchaseFailureReason.UserCancelled);
        Assert.False(Page(37));
        Assert.Equal("0", SavingManager.getData(1, "crtv4"));

        MenuGame.Instance.setupEventPurchaseIndicator();
        // A duplicate transaction is treated as owned and grants cart 5.
        MenuGame.Instance.failPurchaseUnbreak(new Product(), PurchaseFailureReason.DuplicateTransaction);
        Assert.Equal("1", SavingManager.getData(1, "crtv5"));
        Assert.False(Page(37));
    }

    // A restore lists what it brought back; a failed one says so.
    [Fact]
    public void RestoreListsItsItems()
    {
        Load("menu");
        MenuGame.Instance.setupEventRestoreIndicator();
        MenuGame.Instance.buyColorAction();
        MenuGame.Instance.buyExpAction();
        // The info text lists each restored item in the order granted, each in quotes and
        // separated by spaces, after the restore heading and a newline.
        MenuGame.Instance.restoreCompleted(true);

        string text = Field<Text>(InfoPopup.Instance, "info_text").text;
        Assert.Equal("Your purchases have been restored:\n'" + LocalizationSupport.GetString("Get_color1") + "' '" + LocalizationSupport.GetString("Cart4") + "'", text);
        Assert.True(Active(InfoPopup.Instance, "popup"));
        Assert.Equal("1", SavingManager.getDecData(0, "restored"));
        // During a restore the color purchase does not change the chosen ball, which stays at 28.
        Assert.Equal("28", SavingManager.getData(6, "pl_ball1"));

        // A failed restore replaces the text with the failure string.
        MenuGame.Instance.restoreCompleted(false);
        Assert.Equal(LocalizationSupport.GetString("restoreFail"), Field<Text>(InfoPopup.Instance, "info_text").text);
    }
}
