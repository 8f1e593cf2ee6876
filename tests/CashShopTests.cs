using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityHost;
using Xunit;

// CashManager, through the job that uses it: the shop's search_cash_product reply fills the product
// list and the coin tab's cards; the OK of a card's buy popup (PopupOK_Move) looks the product up
// by its id to check the coin cap before the purchase goes on to ready_buy_cash_product.
[Collection("Engine")]
public class CashShopTests
{
    /// <summary>
    /// Every product in the reply below names this item id, and the use-item row registered for it
    /// carries the same id.
    /// </summary>
    private const int CoinItem = 30002;

    [Fact]
    public void TheBuyPopupLooksUpTheTappedProductByItsIdFromTheShopReply()
    {
        Scene.Start();
        TableManager.instance.GetUseItemTableMap()[CoinItem] = new UseItemTable { iID = CoinItem, szName = "Coins", iCategory = 42 };
        // The coin balance and cap set the outcome: 500 + 900 = 1400 is over the cap of 1000,
        // while 500 + 100 = 600 fits.
        UserManager.instance.UserInfoValue.iUserCoin = 500;
        SettingManager.instance.m_iMaxCoin = 1000;
        BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_NONE;   // the shop of the town

        // the coin shop opens (as its shortcut opens it) and asks for its products
        Game_Ui_Controller.instance.Set_Open_In_Menu_Bar((int)Game_Ui_Controller.SCROLL_TYPE.MENU_COIN);
        SearchCashPodPacket.instance.SearchCashPodSendMessage(CashManager.CASH_TAB.COIN_PACK);
        // The reply lists 502 before 501 and adds a gem product (iGoodsTap 2), so this checks both
        // the tab filter and the ordering.
        SearchCashPodPacket.instance.ReceiveMessage("{\"iErrorCode\":0,\"cashProduct_list\":["
            + "{\"iStaticCashProductId\":502,\"iStaticItemId\":30002,\"iGoodsTap\":3,\"szPid\":\"coin_900\",\"fPrice\":1.99,\"iRealGiveCoin\":900},"
            + "{\"iStaticCashProductId\":501,\"iStaticItemId\":30002,\"iGoodsTap\":3,\"szPid\":\"coin_100\",\"fPrice\":0.99,\"iRealGiveCoin\":100},"
            + "{\"iStaticCashProductId\":601,\"iStaticItemId\":30002,\"iGoodsTap\":2,\"szPid\":\"gem_10\",\"fPrice\":0.99,\"iRealGiveGem\":10}]}");
        ArrayList cards = Total_Scroll_Manager.instance.m_Card_Array;
        Assert.Equal(2, cards.Count);   // the coin tab's products, by id

        // the popup's OK button sits three levels under the popup it closes
        GameObject popup = new GameObject("Popup"), frame = new GameObject("Frame"), buttons = new GameObject("Buttons");
        frame.transform.parent = popup.transform;
        buttons.transform.parent = frame.transform;
        GameObject ok = Engine.MakePlaceholder("bt_OK", typeof(PopupOK_Move));
        ok.transform.parent = buttons.transform;

        // 900 coins would pass the cap of 1000: refused
        Engine.Tap((GameObject)cards[1]);
        // cards[1] is product 502 even though 502 comes first in the reply; the popup keeps the id
        // of the card tapped.
        Assert.Equal(502, Popup_UI_Controller.instance.GetStaticNumber());
        Engine.Tap(ok);
        Engine.Run(0.2f);
        // The refusal shows up only as this alert code plus the absence of any purchase message.
        Assert.Equal(8005, SysComManager.instance.GetAlertErrorCode());
        Assert.DoesNotContain(Scene.Sent(), c => c.Key == NetProcManager.NetMessageType.READY_BUY_CASH_PRODUCT);

        // 100 coins fit: the purchase starts with that product
        Engine.Tap((GameObject)cards[0]);
        Engine.Tap(ok);
        Engine.Run(0.2f);
        // Both the in-app switch and the sent message are checked, so a purchase that starts
        // without reaching the server would fail the test.
        Assert.True(ModuleManager.instance.CallDRATADEXGetInAppSwitchFlag());
        Assert.Contains(Scene.Sent(), c => c.Key == NetProcManager.NetMessageType.READY_BUY_CASH_PRODUCT && c.Value.Contains("\"iStaticCashProductId\":501"));
    }
}
