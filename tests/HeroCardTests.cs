/*
 * OpenHeroInventory starts a scene with GameStateManager, registers two hero tables and caps the
 * hero slots so no add-a-slot card appears. It sets the game state to the item inventory, then
 * hands an info_pack reply straight to InfoPackPacket. That reply must move the state to the army
 * inventory and fill Total_Scroll_Manager.m_Card_Array, which the helper copies out. One test
 * reads each card's labels; the other taps the back button and checks that the cards are
 * destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityHost;
using Xunit;

// The hero inventory screen: the info_pack reply that brings the player from the item inventory to
// the army inventory builds one Hero_Card per hero (Total_Scroll_Manager.Create_Hero_Scroll_Frame),
// each showing its hero's values; the menu's back button (Menu_Bar_Back_Button) closes the screen
// and its cards (Total_Scroll_Manager.Destroy_Card).
[Collection("Engine")]
public class HeroCardTests
{
    private const int Archer = 101, Knight = 102;

    private static List<GameObject> OpenHeroInventory()
    {
        Scene.Start(typeof(GameStateManager));
        TableManager.instance.GetUnitTableMap()[Archer] = new UnitTable { iID = Archer, bHero = 1, szName = "Archer", szFileName = "hero_archer" };
        TableManager.instance.GetUnitTableMap()[Knight] = new UnitTable { iID = Knight, bHero = 1, szName = "Knight", szFileName = "hero_knight" };
        SettingManager.instance.m_iNowMaxUnitSlot = SettingManager.instance.m_iMaxHeroSlot;   // no add-a-slot card
        BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_NONE;
        // The move to VIEW_ARMY_INVENTORY is asserted from this starting state.
        GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_ITEM_INVENTORY);

        // Knight is listed before Archer, but Archer is equipped in slot 0. The card order check
        // therefore shows that equipped heroes come first regardless of list order. Masteries 7
        // and 3 come back as the levels "7&" and "3&".
        InfoPackPacket.instance.ReceiveMessage("{\"iErrorCode\":0,\"unitInventory\":{\"iUnitSlotNumber\":100,\"unit_list\":["
            + "{\"iUnitId\":2,\"iStaticUnitId\":102,\"iUnitMastery\":3,\"iUnitNumber\":1},"
            + "{\"iUnitId\":1,\"iStaticUnitId\":101,\"iUnitMastery\":7,\"iUnitNumber\":1}],"
            + "\"equipUnitSlot_list\":[{\"iUnitEquipSlotIdx\":0,\"iUnitId\":1,\"iStaticUnitId\":101}]}}");
        Assert.Equal(GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY, GameStateManager.instance.GetGameState());

        // The cards are copied into a new list so the test keeps its references after Destroy_Card
        // empties the array.
        List<GameObject> cards = new List<GameObject>();
        foreach (GameObject card in Total_Scroll_Manager.instance.m_Card_Array) cards.Add(card);
        return cards;
    }

    private static string Label(GameObject obj) { return obj.GetComponent<UILabel>().text; }

    [Fact]
    public void EachHeroCardShowsItsHerosNameLevelAndEquippedMark()
    {
        List<GameObject> cards = OpenHeroInventory();

        Assert.Equal(2, cards.Count);
        Hero_Card equipped = cards[0].GetComponent<Hero_Card>(), other = cards[1].GetComponent<Hero_Card>();   // the equipped hero first
        Assert.Equal("Archer", Label(equipped.m_Hero_Name));
        Assert.Equal("7&", Label(equipped.m_Hero_Level));
        Assert.True(equipped.m_Hero_Equip.activeSelf);
        Assert.False(equipped.m_Hero_Sell_Button.activeSelf);   // an equipped hero can't be taken apart
        Assert.Equal("Knight", Label(other.m_Hero_Name));
        Assert.Equal("3&", Label(other.m_Hero_Level));
        Assert.False(other.m_Hero_Equip.activeSelf);
        Assert.True(other.m_Hero_Sell_Button.activeSelf);
    }

    [Fact]
    public void TheBackButtonDestroysTheScreensCards()
    {
        List<GameObject> cards = OpenHeroInventory();
        // A frame before the tap lets the screen settle; the frame after lets Unity carry out its
        // deferred Destroy calls. card == null then holds through UnityEngine.Object's overloaded
        // equality for destroyed objects.
        Engine.Frame();

        Engine.Tap(Engine.MakePlaceholder("Back_Button", typeof(Menu_Bar_Back_Button)));
        Engine.Frame();

        Assert.Empty(Total_Scroll_Manager.instance.m_Card_Array);
        Assert.All(cards, card => Assert.True(card == null));
        Assert.Equal(GameStateManager.GAME_STATE.NORMAL, GameStateManager.instance.GetGameState());
    }
}
