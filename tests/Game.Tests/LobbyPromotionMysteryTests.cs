using System.Linq;
using DORVOZA.Common;
using UnityEngine;
using Xunit;

/// Lobby jobs from LoginView's buttons against the game server stand-in: the activity store (J19).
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
        LoginJobTests.BootToLobby();
        Host.Command("click LoginView(Clone)/btnPromotion");
        OnScreen(item + "/LblPrice  [UILabel 5]", item + "/LblGot  [UILabel Not got]", "PromotionView(Clone)/LblCost  [UILabel 12]");

        Host.Command("click " + item);
        OnScreen("ConfirmView(Clone)/BtnSure");
        Host.Command("click ConfirmView(Clone)/BtnSure");
        LoginJobTests.Until(() => Singleton<PromotionModel>.Instance.totalCostNum == 7);
        OnScreen(item + "/LblGot  [UILabel Got 1]");
    }

    /// Waits until, for each end, a line of the screen ends so.
    private static void OnScreen(params string[] ends) =>
        LoginJobTests.Until(() => ends.All(e => Host.Screen().Any(l => l.EndsWith(e))));

    /// 12 Tokens, nothing got; the exchange is accepted, then 7 Tokens are left and the stamp is got once.
    private const string StoreReplies = "on 2900\n  send 2900 i16:1 u32:9001 u32:12 i16:0\n"
        + "on 2901\n  send 2901 u32:9001 u32:2 u8:0\n  after 0.5 send 2900 i16:1 u32:9001 u32:7 i16:1 u32:2 u32:1\n";
}
