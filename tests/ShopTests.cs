using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityHost;
using Xunit;

// The shops (jobs.md I1-I8) through the Player's start against the server stand-in in this process: the cash
// shop's tabs, a real-money purchase (the billing stand-in answers "not paid" unless the test says otherwise),
// gem purchases, the shortage popups, the event bundle, the honor shop and its timer, the achievements button.
[Collection("Engine")]
public class ShopTests
{
    /// <summary>
    /// The menu bar has to be opened before its honor shop entry can be tapped. Each "wait 1" gives
    /// the screen a second to build before the next tap.
    /// </summary>
    private static readonly string[] HonorShop = { "tap Menu_Controller m_MenuMode=MENU_1", "wait 1", "tap MenuLR_Controller MenuNumber=MENU_HONOR_SHOP", "wait 1" };

    /// <summary>
    /// Counts non-overlapping occurrences of part: splitting on it yields one piece more than there
    /// are matches. For example, "a-b-a" split on "a" gives "", "-b-", "" (three pieces), so the
    /// count is 2.
    /// </summary>
    private static int Count(string text, string part) { return text.Split(new[] { part }, StringSplitOptions.None).Length - 1; }

    private static void AssertAlert(string text)
    {
        // The alert's title is matched in full between quotes, so a longer text that merely starts
        // the same does not pass.
        Assert.Contains("_Title_Contents \"" + text + "\"", Session.Screen("m_AlertFrame"));
    }

    // The menu's shop asks the server for its products; each tab lists its own, two each, with their prices.
    [Fact]
    public void CashShopAndEachTabListTheServersProductsWithPrices()
    {
        StringWriter log = new StringWriter();
        GameServer.Server server = Session.Start(log);
        try
        {
            Session.Play(Session.Boot);
            Session.Play(Session.CashShop);

            // Opening the shop asks the server once; the check after the tab loop shows the tabs
            // reuse that answer.
            Assert.Equal(1, Session.Logged(log, "search_cash_product").Length);
            Assert.Equal(GameStateManager.GAME_STATE.VIEW_GOODS_PRODUCE_SELECT, GameStateManager.instance.GetGameState());
            foreach (string tab in new[] { "HOT_ITEM_PACK", "GEM_PACK", "COIN_PACK", "ENERGY_PACK", "BOOST_PACK" })
            {
                // The shop opens on HOT_ITEM_PACK, so only the other tabs need a tap.
                if (tab != "HOT_ITEM_PACK") Session.Play("tap GoodTab_Button_Controller TabNumber=" + tab, "wait 1");
                CashManager.CASH_TAB cashTab = (CashManager.CASH_TAB)Enum.Parse(typeof(CashManager.CASH_TAB), tab);
                // A product belongs to the tab its iGoodsTap names. The hot tab also takes every
                // event product (iEventType != 0).
                GameServer.CashProductDto[] products = GameServer.Server.CashProducts
                    .Where(p => p.iGoodsTap == (int)cashTab || (cashTab == CashManager.CASH_TAB.HOT_ITEM_PACK && p.iEventType != 0)).ToArray();
                string grid = Session.Screen("In_Scroll_Grid");
                Assert.Equal(2, products.Length);
                Assert.Equal(2, Count(grid, "[Card]41_Goods(Clone)"));
                foreach (GameServer.CashProductDto p in products)
                {
                    Assert.Contains("m_LabelName \"" + TableManager.instance.GetUseItemTableOnStaticId(p.iStaticItemId).szName + "\"", grid);
                    // A real-money product shows its price; a gem product (fPrice 0) shows its gem
                    // cost instead.
                    Assert.Contains("m_LabelPrice \"" + (p.fPrice > 0 ? p.fPrice.ToString() : p.iBuyGem.ToString()) + "\"", grid);
                }
            }
            // Still one request after all five tabs: switching tabs never asks the server again.
            Assert.Equal(1, Session.Logged(log, "search_cash_product").Length);
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            server.Stop();
        }
    }

    // A real-money product: ready_buy_cash_product, then the store, which answers "not paid": the game's
    // purchase-failed alert and nothing granted. The popup's other OK (PopupOK's debug path) sends
    // buy_cash_product without a receipt: refused. Only when the test makes the store answer paid does
    // buy_cash_product carry a receipt and the server grant the gems.
    [Fact]
    public void RealMoneyPurchaseIsAnsweredNotPaidAndGrantsNothingUnlessATestMakesTheStorePay()
    {
        StringWriter log = new StringWriter();
        GameServer.Server server = Session.Start(log);
        try
        {
            Session.Play(Session.Boot);
            Session.Play(Session.CashShop);
            Session.Play("tap GoodTab_Button_Controller TabNumber=GEM_PACK", "wait 1", "tap Cash_Controller m_iCash_Static_Product=1", "wait 1",
                "tap PopupOK_Move", "wait 2");

            // The store's "not paid" stops the purchase after the ready step, so buy_cash_product
            // is never sent.
            Assert.Equal(1, Session.Logged(log, "ready_buy_cash_product").Length);
            Assert.Equal(0, Session.Logged(log, "buy_cash_product").Length);
            AssertAlert(Session.Text(String_Define.T_String.INAPP_PURCHASE_FAILED));
            // The account keeps its 100 gems and the HUD agrees.
            Assert.Equal(100, server.Accounts.Single().State.user.iUserGem);
            Assert.Contains("m_N_Gem_Text \"100\"", Session.Screen("Game_Ui_Controller"));

            // the BUY_CASH popup's PopupOK sends buy_cash_product with no ticket and no receipt
            Session.Play("tap OK_Button", "wait 1", "tap Cash_Controller m_iCash_Static_Product=1", "wait 1", "tap PopupOK", "wait 2");
            // The server's log line ends with its answer. Without a receipt this is a nonzero
            // refusal, and the gems stay at 100.
            Assert.EndsWith("-> 12600", Session.Logged(log, "buy_cash_product").Last());
            Assert.Equal(100, server.Accounts.Single().State.user.iUserGem);

            // testAnswerPaid is static and shared with every test in the Engine collection. It is
            // reset here and again in the outer finally, so a failure anywhere cannot leave the
            // store paying.
            C2SInAppPlugin.testAnswerPaid = true;
            try
            {
                Session.Play("tap OK_Button", "wait 1", "tap Cash_Controller m_iCash_Static_Product=1", "wait 1", "tap PopupOK_Move", "wait 2");
            }
            finally { C2SInAppPlugin.testAnswerPaid = false; }
            // With a receipt the server answers 0 and grants the product: 100 + 10 = 110 gems.
            Assert.EndsWith("-> 0", Session.Logged(log, "buy_cash_product").Last());
            Assert.Equal(110, server.Accounts.Single().State.user.iUserGem);
            // The same completion alert as the gem purchase.
            AssertAlert(Session.Text(8002));
            Assert.Contains("m_N_Gem_Text \"110\"", Session.Screen("Game_Ui_Controller"));
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            // Covers an exception thrown before the inner try is reached.
            C2SInAppPlugin.testAnswerPaid = false;
            server.Stop();
        }
    }

    // A gem product: buy_gem_product takes its gems and gives its goods; one that costs more gems than the
    // player has shows the gem shortage popup and sends nothing.
    [Fact]
    public void GemPurchaseTradesGemsForGoodsAndTooFewGemsShowsTheShortagePopup()
    {
        StringWriter log = new StringWriter();
        GameServer.Server server = Session.Start(log);
        try
        {
            Session.Play(Session.Boot);
            Session.Play(Session.CashShop);
            Session.Play("tap GoodTab_Button_Controller TabNumber=COIN_PACK", "wait 1", "tap Cash_Controller m_iCash_Static_Product=2", "wait 1",
                "tap PopupOK_Move", "wait 2");

            // One buy_gem_product for the coin pack.
            Assert.Equal(1, Session.Logged(log, "buy_gem_product").Length);
            // 100 - 10 = 90 gems; the coins become 6000.
            Assert.Equal(90, server.Accounts.Single().State.user.iUserGem);
            Assert.Equal(6000, server.Accounts.Single().State.user.iUserCoin);
            AssertAlert(Session.Text(8002));
            string hud = Session.Screen("Game_Ui_Controller");
            Assert.Contains("m_N_Gem_Text \"90\"", hud);
            Assert.Contains("m_N_Coin_Text \"6000\"", hud);

            // the infinite boost costs 200 gems
            Session.Play("tap OK_Button", "wait 1", "tap GoodTab_Button_Controller TabNumber=BOOST_PACK", "wait 1", "tap Cash_Controller m_iCash_Static_Product=8", "wait 1");
            // The shortage is caught on the client: the popup offers OK (to the gem tab) instead
            // of a purchase.
            Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE, Popup_UI_Controller.instance.GetModeStyle());
            Assert.Contains("m_OK_Button(Clone)", Session.Screen("m_Popup_Frame"));
            // Still the one earlier request: the unaffordable boost sent nothing, and the server's
            // flag stays off.
            Assert.Equal(1, Session.Logged(log, "buy_gem_product").Length);
            Assert.False(server.Accounts.Single().State.user.bBattleBoostInfinite);
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            server.Stop();
        }
    }

    // OK on the coin shortage popup (the build menu's Golden Statue, dearer than the coins), the energy shortage
    // popup (a stage dearer than the mana) and the gem shortage popup (in the shop) opens the shop on the coin, mana
    // and gem tab.
    [Fact]
    public void ShortagePopupsOkOpensTheirShopTab()
    {
        StringWriter log = new StringWriter();
        GameServer.Server server = Session.Start(log);
        try
        {
            Session.Play(Session.Boot);
            Session.Play("tap Menu_Controller m_MenuMode=MENU_1", "wait 1", "tap MenuLR_Controller MenuNumber=MENU_BUILD", "wait 1",
                         "tap Build_TabBar_Controller TabNumber=DECORATION_BUILDING", "wait 1", "tap Build_Controller m_iStatic_Building_Number=21", "wait 1",
                         "tap PopupOK_Move", "wait 1");
            Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE, Popup_UI_Controller.instance.GetModeStyle());
            Session.Play("tap PopupOK", "wait 1");
            // The shortage OK opens the shop, which asks for its products like the menu does.
            Assert.Equal(1, Session.Logged(log, "search_cash_product").Length);
            // Two "Coin Sack" cards mean the shop opened on the coin tab.
            Assert.Equal(2, Count(Session.Screen("In_Scroll_Grid"), "m_LabelName \"Coin Sack\""));

            // A stage that asks for 999 mana gives the energy shortage popup.
            Session.Play("tap Menu_Bar_Back_Button", "wait 1", "tap StorySelectStage m_Mana=999", "wait 1");
            Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.ENERGY_SHORTAGE, Popup_UI_Controller.instance.GetModeStyle());
            Session.Play("tap PopupOK", "wait 1");
            // A second request: every opening of the shop asks the server again.
            Assert.Equal(2, Session.Logged(log, "search_cash_product").Length);
            Assert.Equal(2, Count(Session.Screen("In_Scroll_Grid"), "m_LabelName \"Mana Potion\""));

            // The gem shortage's OK switches the open shop to the gem tab.
            Session.Play("tap GoodTab_Button_Controller TabNumber=BOOST_PACK", "wait 1", "tap Cash_Controller m_iCash_Static_Product=8", "wait 1", "tap PopupOK", "wait 1");
            Assert.Equal(2, Count(Session.Screen("In_Scroll_Grid"), "m_LabelName \"Gem Pouch\""));
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            server.Stop();
        }
    }

    // The event bundle popup (closing a level-up at the bundle's level) shows the bundle; its OK asks the store,
    // which answers not paid; the back button closes it.
    [Fact]
    public void EventBundlePopupBuysThroughTheStoreAndItsBackButtonClosesIt()
    {
        StringWriter log = new StringWriter();
        GameServer.Server server = Session.Start(log);
        try
        {
            Session.Play(Session.Boot);
            // Closing the level-up at the bundle's level brings up the bundle popup.
            Session.Play("tap Level_Up_Back_Button", "wait 1");
            string popup = Session.Screen("m_Popup_EventComplexBox(Clone)");
            Assert.Contains("_Contents_title \"Event Bundle\"", popup);
            Assert.Contains("_price \"4.99\"", popup);
            // The popup's product comes from a search for idx 6, which the server answers with 0.
            Assert.Contains("search_cash_product idx=6 -> 0", log.ToString());

            Session.Play("tap bt_ok", "wait 1", "tap Popup_OK_Button", "wait 2");
            Assert.Equal(1, Session.Logged(log, "ready_buy_cash_product").Length);
            Assert.Equal(0, Session.Logged(log, "buy_cash_product").Length);
            AssertAlert(Session.Text(String_Define.T_String.INAPP_PURCHASE_FAILED));
            // An empty dump means the popup is gone: a failed purchase closes it.
            Assert.Equal("", Session.Screen("m_Popup_EventComplexBox(Clone)"));
            Assert.Equal(100, server.Accounts.Single().State.user.iUserGem);

            // Closing the level-up again shows the bundle again.
            Session.Play("tap OK_Button", "wait 1", "tap Level_Up_Back_Button", "wait 1");
            Assert.NotEqual("", Session.Screen("m_Popup_EventComplexBox(Clone)"));
            Session.Play("tap Event_ComplexBox_Back_Button", "wait 1");
            Assert.Equal("", Session.Screen("m_Popup_EventComplexBox(Clone)"));
            // Its back button returns the game to the normal state.
            Assert.Equal(GameStateManager.GAME_STATE.NORMAL, GameStateManager.instance.GetGameState());
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            server.Stop();
        }
    }

    // The honor shop lists the trophy products; one the player has the trophies for is bought (the item goes
    // to the inventory), one he has too few for gets the game's alert and is not sent.
    [Fact]
    public void HonorShopListsTrophyProductsAndSellsThemForTrophies()
    {
        StringWriter log = new StringWriter();
        GameServer.Server server = Session.Start(log);
        // With the start an hour back, the ready period is over and the shop opens selling, as the
        // PURCHASE timer text shows.
        server.RankingStart -= 3600;   // the week's sale began
        try
        {
            Session.Play(Session.Boot);
            Session.Play(HonorShop);
            string shop = Session.Screen("Honor_1_Scroll_Grid");
            Assert.Equal(2, Count(shop, "[Card]42_Item_honor(Clone)"));
            Assert.Contains("m_Honor_Price \"30\"", shop);
            // The [FF0000] colour markup marks a price the player cannot pay.
            Assert.Contains("m_Honor_Price \"[FF0000]80\"", shop);   // more than the 50 trophies the player has
            Assert.Contains("m_N_HonorShopTimer_Text \"" + Session.Text(String_Define.T_String.TB_RANKSHOP_PURCHASE) + "\"", Session.Screen("m_N_HonorShopTimer_Text"));

            Session.Play("tap Honor_Controller m_iHonor_ID=1", "wait 1");
            Assert.Contains(ItemManager.instance.FindDropItemCacheInfo(4000002).szTooltip, Session.Screen("Pop_Info"));   // the item's tooltip
            Session.Play("tap PopupOK_Move", "wait 2");
            Assert.Equal(1, Session.Logged(log, "buy_trophy_product").Length);
            AssertAlert(Session.Text(5202));
            // 50 - 30 = 20 trophies; the item is in the inventory and the menu shows 20.
            Assert.Equal(20, server.Accounts.Single().State.user.iTrophy);
            Assert.Contains(server.Accounts.Single().State.itemInventory.item_list, i => i.iStaticItemId == 4000002);
            Assert.Contains("m_N_Menu_Arena_Trophy_Text \"20\"", Session.Screen("m_N_Menu_Arena_Trophy_Text"));

            Session.Play("tap OK_Button", "wait 1", "tap Honor_Controller m_iHonor_ID=2", "wait 1", "tap PopupOK_Move", "wait 2");
            // The second product is refused on the client: the count stays 1 and the trophies stay
            // 20.
            Assert.Equal(1, Session.Logged(log, "buy_trophy_product").Length);
            Assert.Equal(5203, SysComManager.instance.GetAlertErrorCode());
            Assert.Equal(20, server.Accounts.Single().State.user.iTrophy);
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            server.Stop();
        }
    }

    // Opened while the week's ranking is tallied, the honor shop is "ready" and its items show the time to the
    // sale; when that runs out the shop sells.
    [Fact]
    public void HonorShopTimerRunsDownToTheSale()
    {
        StringWriter log = new StringWriter();
        GameServer.Server server = Session.Start(log);
        try
        {
            Session.Play(Session.Boot);
            // The ready period runs from RankingStart for RankingReadySeconds: now - 3 + 11 = now
            // + 8.
            server.RankingStart = server.Now() - 3;   // the week began 3 s ago; it sells 8 s from now
            server.RankingReadySeconds = 11;
            Session.Play(HonorShop);
            Assert.Contains("\"" + Session.Text(String_Define.T_String.TB_RANKSHOP_READY) + "\"", Session.Screen("m_N_HonorShopTimer_Text"));

            Session.Play("tap Honor_Controller m_iHonor_ID=1", "wait 1", "tap PopupOK_Move", "wait 2");
            Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.RANK_SHOP_TIMER_INFO, Popup_UI_Controller.instance.GetModeStyle());
            // Formatted with an empty argument, the text gives only its part before the seconds,
            // so the changing count is not matched.
            Assert.Contains("_time \"" + string.Format(Session.Text(String_Define.T_String.TB_RANKSHOP_SECLEFT), ""), Session.Screen("m_Popup_Info_Time_Frame(Clone)"));
            Assert.Equal(0, Session.Logged(log, "buy_trophy_product").Length);

            Session.Play("tap PopupOK", "wait 1");
            // the client's clock (whole seconds from the login's server time, itself whole seconds) is the wall clock, up to 2 s behind
            Thread.Sleep((int)Math.Max(0, server.RankingStart + server.RankingReadySeconds - server.Now()) * 1000 + 3000);
            Session.Play("wait 2");
            Assert.Contains("\"" + Session.Text(String_Define.T_String.TB_RANKSHOP_PURCHASE) + "\"", Session.Screen("m_N_HonorShopTimer_Text"));
            Session.Play("tap Honor_Controller m_iHonor_ID=1", "wait 1", "tap PopupOK_Move", "wait 2");
            Assert.Equal(1, Session.Logged(log, "buy_trophy_product").Length);
            // The purchase now goes through: 50 - 30 = 20 trophies.
            Assert.Equal(20, server.Accounts.Single().State.user.iTrophy);
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            server.Stop();
        }
    }

    // The achievements button opens the game center's achievements (the stand-in device has a game center).
    [Fact]
    public void AchievementsButtonOpensTheGameCenter()
    {
        GameServer.Server server = Session.Start();
        // Console.Out is process-wide. It is captured only after the boot and restored in finally,
        // so no other test's output is swallowed.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        try
        {
            Session.Play(Session.Boot);
            Console.SetOut(output);
            Session.Play("tap Trophy_Button", "wait 1");
            Assert.Contains("[GameCenter] ShowAchievementUI", output.ToString());
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            Console.SetOut(console);
            server.Stop();
        }
    }
}
