using System.Linq;
using UnityHost;
using Xunit;

// The item jobs through the Player's own start against the server stand-in in this process: the inventory
// opened from the town's menu and its tabs, a card's equip, unequip and sell buttons with the moving popup's
// OK (item_inventory_function, then items_info), the slot "+" card's popup (expansion_item_slot) and the
// inventory refreshed from the server on leaving the honor shop (items_info).
[Collection("Engine")]
public class ItemsTests
{
    private static readonly string[] OpenItems = { "tap Menu_Controller m_MenuMode=MENU_1", "wait 1", "tap MenuLR_Controller MenuNumber=MENU_ITEM", "wait 1" };

    // the item bar's tab buttons: Item_Tab_00 all, 01 weapons, 02 head, 03 armor, 04 footwear, 05 rings, 06 use items
    private static readonly string[] WeaponTab = { "tap Item_Tab_01", "wait 1" };

    private static string Name(int staticItemId)
    {
        return staticItemId >= SettingManager.instance.m_ItemCutNumber ? ItemManager.instance.FindDropItemCacheInfo(staticItemId).szName
            : TableManager.instance.GetUseItemTableOnStaticId(staticItemId).szName;
    }

    [Fact]
    public void EachTabListsTheAccountsItemsOfItsKind()
    {
        GameServer.Server server = Session.Start();
        try
        {
            Session.Play(Session.Boot);
            Session.Play(OpenItems);
            GameServer.ItemInventoryDto inventory = server.Accounts.Single().State.itemInventory;
            Assert.Contains("_slot_count \"" + inventory.item_list.Count + "/" + inventory.iItemSlotNumber + "\"", Session.Screen("m_N_In_Item_Bar"));

            foreach (Game_Ui_Controller.ITEM_TAB tab in new[] { Game_Ui_Controller.ITEM_TAB.ITEM_TAB_HEAD, Game_Ui_Controller.ITEM_TAB.ITEM_TAB_USEITEM })
            {
                Session.Play(tab == Game_Ui_Controller.ITEM_TAB.ITEM_TAB_HEAD ? "tap Item_Tab_02" : "tap Item_Tab_06", "wait 1");
                string screen = Session.Screen("Item_Scroll_Panel");
                foreach (GameServer.ItemDto item in inventory.item_list)
                {
                    bool ofTab = item.iStaticItemId >= SettingManager.instance.m_ItemCutNumber
                        ? ItemManager.instance.FindDropItemCacheInfo(item.iStaticItemId).iCategory == (int)tab
                        : TableManager.instance.GetUseItemTableOnStaticId(item.iStaticItemId).iCategory == (int)tab;
                    Assert.Equal(ofTab, screen.Contains(Name(item.iStaticItemId) + "\""));
                }
                Assert.True(screen.Split("m_Item_Name").Length > 2);
            }
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void EquipAndUnequipThroughTheCardsPopupChangeTheHerosStatsAndTheEquippedMark()
    {
        GameServer.Server server = Session.Start();
        try
        {
            Session.Play(Session.Boot);
            Session.Play(OpenItems);
            Session.Play(WeaponTab);
            Session.Play("tap m_Item_Equip_Button", "wait 1", "tap bt_OK", "wait 3");

            GameServer.ItemDto worn = server.Accounts.Single().State.itemInventory.item_list.Single(i => i.bItemEquip);
            int attack = ItemManager.instance.FindDropItemCacheInfo(worn.iStaticItemId).iAttack;
            Assert.Contains("_Text_(Att)_data \"" + attack + "\"", Session.Screen("In_Menu_Bar"));
            string card = Session.Screen("Item_Scroll_Panel").Split("[Card]").Single(c => c.Contains(Name(worn.iStaticItemId)));
            Assert.Contains("m_Item_Equip\n", card.Replace("\r", ""));
            Assert.Contains("m_Item_UnEquip_Button", card);

            Session.Play("tap m_Item_UnEquip_Button", "wait 1", "tap bt_OK", "wait 3");
            Assert.DoesNotContain(server.Accounts.Single().State.itemInventory.item_list, i => i.bItemEquip);
            Assert.Contains("_Text_(Att)_data \"0\"", Session.Screen("In_Menu_Bar"));
            Assert.DoesNotContain("m_Item_UnEquip_Button", Session.Screen("Item_Scroll_Panel"));
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void SellingAnItemAddsItsSellPriceToTheCoinsAndTakesItAway()
    {
        GameServer.Server server = Session.Start();
        try
        {
            Session.Play(Session.Boot);
            Session.Play(OpenItems);
            Session.Play(WeaponTab);
            GameServer.AccountState state = server.Accounts.Single().State;
            int coin = state.user.iUserCoin;
            int[] before = state.itemInventory.item_list.Select(i => i.iStaticItemId).ToArray();

            Session.Play("tap m_Item_Sell_Button", "wait 1", "tap bt_OK", "wait 3");

            int sold = before.Except(state.itemInventory.item_list.Select(i => i.iStaticItemId)).Single();
            Assert.Equal(coin + ItemManager.instance.FindDropItemCacheInfo(sold).iSellCoin, state.user.iUserCoin);
            Assert.Contains("m_N_Menu_In_Coin_Text \"" + state.user.iUserCoin + "\"", Session.Screen("Game_Ui_Controller"));
            Assert.DoesNotContain(Name(sold), Session.Screen("Item_Scroll_Panel"));
            Assert.DoesNotContain(ItemManager.instance.m_AllItemInfoList, i => i.iStaticItemId == sold);
            Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.ITEM_SELL_CHECK, Popup_UI_Controller.instance.GetModeStyle());
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void ItemSlotsAreAddedForGemsAndTooFewGemsShowTheShortagePopup()
    {
        GameServer.Server server = Session.Start();
        try
        {
            Session.Play(Session.Boot);
            Session.Play(OpenItems);
            GameServer.AccountState state = server.Accounts.Single().State;
            int slots = state.itemInventory.iItemSlotNumber, gem = state.user.iUserGem;

            Session.Play("tap Item_Slot_Plus", "wait 1", "tap PopupOK", "wait 3");
            Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.SLOT_PLUS_SUCCESS, Popup_UI_Controller.instance.GetModeStyle());
            Session.Play("tap PopupOK", "wait 1");
            Assert.Equal(slots + SettingManager.instance.m_iAddSlotCnt, state.itemInventory.iItemSlotNumber);
            Assert.Equal(gem - GameServer.Server.ItemSlotGem, state.user.iUserGem);
            Assert.Contains("_slot_count \"" + state.itemInventory.item_list.Count + "/" + state.itemInventory.iItemSlotNumber + "\"", Session.Screen("m_N_In_Item_Bar"));

            state.user.iUserGem = GameServer.Server.ItemSlotGem - 1;
            Session.Play("tap Item_Slot_Plus", "wait 1", "tap PopupOK", "wait 3");
            Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE, Popup_UI_Controller.instance.GetModeStyle());
            Assert.Equal(slots + SettingManager.instance.m_iAddSlotCnt, state.itemInventory.iItemSlotNumber);
            Assert.Empty(Engine.Exceptions);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void LeavingTheHonorShopRefreshesTheInventoryFromTheServer()
    {
        GameServer.Server server = Session.Start();
        try
        {
            Session.Play(Session.Boot);
            GameServer.ItemInventoryDto inventory = server.Accounts.Single().State.itemInventory;
            inventory.item_list.Add(new GameServer.ItemDto { iItemId = 99, iStaticItemId = 3200001, iItemNumber = 1 });

            Session.Play("tap Menu_Controller m_MenuMode=MENU_1", "wait 1", "tap MenuLR_Controller MenuNumber=MENU_HONOR_SHOP", "wait 3",
                "tap Menu_Bar_Back_Button", "wait 3");

            Assert.Equal(inventory.item_list.Select(i => i.iItemId), ItemManager.instance.m_AllItemInfoList.Select(i => i.iItemId));
        }
        finally
        {
            server.Stop();
        }
    }
}
