/*
 * Setup starts a scene with StoryMapManager and registers one hero table. It fills the army with
 * the given number of heroes, sets the hero cap, and returns a stage placeholder. Each test taps
 * the stage between frames, then checks CheckUnitMax, the popup style and the battle type. Five
 * heroes against five slots is refused and four against five goes on, so a count equal to the cap
 * counts as full.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityHost;
using Xunit;

// ModuleManager's inventory caps, through the job that uses them: choosing a story stage
// (StorySelectStage, a tap on the stage) goes on to the battle only while the hero slots have room.
[Collection("Engine")]
public class InventoryCapTests
{
    private const int HeroUnitId = 101;

    private static GameObject Setup(int heroes, int heroSlots)
    {
        Scene.Start(typeof(StoryMapManager));

        TableManager.instance.GetUnitTableMap()[HeroUnitId] = new UnitTable { iID = HeroUnitId, bHero = 1 };
        List<ArmyManager.UnitDto> units = new List<ArmyManager.UnitDto>();
        // Unit ids run from 1 to heroes; every unit uses the same hero table.
        for (int i = 0; i < heroes; i++) units.Add(new ArmyManager.UnitDto { iUnitId = i + 1, iStaticUnitId = HeroUnitId });
        ArmyManager.instance.SetArmyUnitInfoReceiveOnServer(units);
        // No items and an item cap of 30 make sure only the hero cap can refuse the stage.
        ItemManager.instance.m_AllItemInfoList.Clear();
        SettingManager.instance.m_iNowMaxUnitSlot = heroSlots;
        SettingManager.instance.m_iNowMaxItemSlot = 30;
        // Starting from NONE means a BATTLE_TYPE_STAGE afterwards can only come from the tap.
        BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_NONE;

        return Engine.MakePlaceholder("Stage_1", typeof(StorySelectStage));
    }

    [Fact]
    public void StageSelectIsRefusedWhenTheHeroSlotsAreFull()
    {
        GameObject stage = Setup(5, 5);
        Engine.Frame();
        Engine.Tap(stage);
        Engine.Frame();

        Assert.True(ModuleManager.instance.CheckUnitMax());
        Assert.Equal(Popup_UI_Controller.Popup_Mode_Style.BATTLE_LIMIT_UNIT_SLOT, Popup_UI_Controller.instance.GetModeStyle());
        Assert.Equal(BattleManager.BATTLE_TYPE.BATTLE_TYPE_NONE, BattleManager.instance.BattleTypeValue);
    }

    [Fact]
    public void StageSelectGoesOnToTheBattleWhileTheHeroSlotsHaveRoom()
    {
        GameObject stage = Setup(4, 5);
        Engine.Frame();
        Engine.Tap(stage);
        Engine.Frame();

        Assert.False(ModuleManager.instance.CheckUnitMax());
        Assert.NotEqual(Popup_UI_Controller.Popup_Mode_Style.BATTLE_LIMIT_UNIT_SLOT, Popup_UI_Controller.instance.GetModeStyle());
        Assert.Equal(BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE, BattleManager.instance.BattleTypeValue);
    }
}
