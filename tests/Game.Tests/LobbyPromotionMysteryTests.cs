using System.Linq;
using DORVOZA.Common;
using UnityEngine;
using Xunit;

/// Lobby jobs from LoginView's buttons against the game server stand-in: the activity store (J19), the mystery shop (J9).
[Collection(LoginJobTests.Proxy)]
public class LobbyPromotionMysteryTests
{
    /// The store shows activity_store row 1, the Green pear stamp for 5 Tokens, and exchanges it.
    [Fact]
    public void PromotionStoreShowsTheStampAndTheExchangeIsAnswered() =>
        LoginJobTests.Run(typeof(LobbyPromotionMysteryTests), nameof(Promotion), LoginJobTests.LoginScript + StoreReplies);

    public static void Promotion()
    {
        const string item = "PromotionView(Clone)/ShoppingList/ShoppingItem(Clone)";
        OpenFromLobby("btnPromotion", item + "/LblPrice  [UILabel 5]", item + "/LblGot  [UILabel Not got]", "PromotionView(Clone)/LblCost  [UILabel 12]");

        ClickAndConfirm(item);
        LoginJobTests.Until(() => Singleton<PromotionModel>.Instance.totalCostNum == 7);
        OnScreen(item + "/LblGot  [UILabel Got 1]");
    }

    /// Round 1 of the mystery shop sells mall_discount row 1, 10 candies for 10 of the 30 gold leaves;
    /// buying is answered, then 20 leaves and 99 left.
    [Fact]
    public void MysteryShopShowsTheRoundAndBuyingIsAnswered() =>
        LoginJobTests.Run(typeof(LobbyPromotionMysteryTests), nameof(Mystery), LoginJobTests.LoginScript + ShopReplies);

    /// The mystery shop's first product.
    private const string ShopItem = "MysteryShopView(Clone)/MShopItem(Clone)/";

    public static void Mystery()
    {
        OpenFromLobby("btnMystery", ShopItem + "LblCount  [UILabel 100 left]", ShopItem + "BtnBuy/lblCurPrice  [UILabel 10]", "BtnTime(Clone)/Label  [UILabel 00:00 on sale]");

        ClickAndConfirm(ShopItem + "BtnBuy");
        LoginJobTests.Until(() => World.myInfo.goldLeaves == 20);
        OnScreen(ShopItem + "LblCount  [UILabel 99 left]");
    }

    /// Boots to the lobby, clicks the lobby button and waits for what it shows.
    private static void OpenFromLobby(string button, params string[] shows)
    {
        LoginJobTests.BootToLobby();
        Host.Command("click LoginView(Clone)/" + button);
        OnScreen(shows);
    }

    /// Clicks the button, then the confirm view's Sure button once it shows.
    private static void ClickAndConfirm(string button)
    {
        Host.Command("click " + button);
        OnScreen("ConfirmView(Clone)/BtnSure");
        Host.Command("click ConfirmView(Clone)/BtnSure");
    }

    /// Waits until, for each end, a line of the screen ends so.
    private static void OnScreen(params string[] ends) =>
        LoginJobTests.Until(() => ends.All(e => Host.Screen().Any(l => l.EndsWith(e))));

    /// 12 Tokens, nothing got; the exchange is accepted, then 7 Tokens are left and the stamp is got once.
    private const string StoreReplies = "on 2900\n  send 2900 i16:1 u32:9001 u32:12 i16:0\n"
        + "on 2901\n  send 2901 u32:9001 u32:2 u8:0\n  after 0.5 send 2900 i16:1 u32:9001 u32:7 i16:1 u32:2 u32:1\n";

    /// 30 gold leaves with the shop; buying is accepted, then 20 leaves and 99 left.
    private const string Purse = " u32:50 u32:20 u32:{0} i16:1 u32:140001 i16:2 u8:1 u8:2 i16:0 u8:1 u32:0 i16:0 u32:0\n";
    private static readonly string ShopReplies = "on 1518\n  send 1500" + string.Format(Purse, 30)
        + "  send 1518 i16:1 u8:1 i16:1 u32:1 u32:100 u8:1 i8:0\non 1519\n  send 1519 u8:1 u32:1 i8:0\n"
        + "  after 0.5 send 1500" + string.Format(Purse, 20) + "  after 0.5 send 1518 i16:1 u8:1 i16:1 u32:1 u32:99 u8:1 i8:0\n";
}
