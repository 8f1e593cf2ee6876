using System.Collections.Generic;
using UnityEngine;
using UnityHost;
using Xunit;

// The purchase check: the store's answer to ready_buy_cash_product's purchase goes through
// ModuleManager to the billing stand-in, which answers "not paid" unless a test says otherwise.
[Collection("Engine")]
public class PurchaseTests
{
    private const int ProductId = 1001, ItemId = 30001, TicketId = 7;
    /// <summary>
    /// The reply's product id, item id, pid and ticket match the constants and the product Setup
    /// registers, so the reply names a known product.
    /// </summary>
    private const string ReadyReply = "{\"iErrorCode\":0,\"iTicketId\":7,\"cashProduct\":{\"iStaticCashProductId\":1001,\"iStaticItemId\":30001,\"szPid\":\"gem_pack_1\"}}";

    private static void Setup()
    {
        Scene.Start();
        // The flag is static, so each test resets it rather than inheriting another test's value.
        C2SInAppPlugin.testAnswerPaid = false;

        TableManager.instance.GetUseItemTableMap()[ItemId] = new UseItemTable { iID = ItemId, szName = "Gem Pack" };
        CashManager.CashProductDto product = new CashManager.CashProductDto { iStaticCashProductId = ProductId, iStaticItemId = ItemId, szPid = "gem_pack_1" };
        CashManager.instance.Cash_Setting(new List<CashManager.CashProductDto> { product });

        // PopupOK_Move (BUY_CASH) marks the purchase as running, then sends ready_buy_cash_product
        ModuleManager.instance.CallC2SInAppResendProcess(true);
        ModuleManager.instance.CallC2SInAppSwitchProcess(true);
    }

    [Fact]
    public void EveryPurchaseIsAnsweredNotPaidThroughTheFailedPurchasePath()
    {
        Setup();
        ReadyCashPodPacket.instance.ReceiveMessage(ReadyReply);

        Assert.Equal((int)String_Define.T_String.INAPP_PURCHASE_FAILED, SysComManager.instance.GetAlertErrorCode());
        Assert.Equal(SysComManager.ALERTERROR_TYPE.INAPPERROR, SysComManager.instance.m_ErrorType);
        Assert.False(ModuleManager.instance.CallDRATADEXInAppResendCheck());
        Assert.False(ModuleManager.instance.CallDRATADEXGetInAppSwitchFlag());
        Assert.Equal(string.Empty, SecretManager.instance.GetSecretPlayerPref("BuyPodInfo"));
    }

    [Fact]
    public void OnlyATestMakesTheStoreAnswerPaidAndTheReceiptGoesToTheServer()
    {
        Setup();
        C2SInAppPlugin.testAnswerPaid = true;
        // The finally puts the flag back to false even if ReceiveMessage throws, so later tests in
        // the Engine collection still see an unpaid store.
        try { ReadyCashPodPacket.instance.ReceiveMessage(ReadyReply); }
        finally { C2SInAppPlugin.testAnswerPaid = false; }

        // BuyCashPodPacket keeps the purchase with its receipt and sends it as buy_cash_product
        Assert.True(ModuleManager.instance.CallDRATADEXGetInAppSwitchFlag());
        string buyPodInfo = SecretManager.instance.GetSecretPlayerPref("BuyPodInfo");
        Assert.Contains("standin-receipt-gem_pack_1", buyPodInfo);
        Assert.Contains("\"iTicketId\":" + TicketId, buyPodInfo);
    }
}
