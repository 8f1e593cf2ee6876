using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityHost;
using Xunit;

// ArmyBufferManager, through the job that uses it: the item inventory reply installs the equipped
// items' buffs (BattleUserManager), and the battle (BattlePlayerManager's story of the fight) makes
// each unit's card with the attack ArmyBufferManager sums from them.
[Collection("Engine")]
public class BattleBuffTests
{
    private const int Hero = 101, Soldier = 102;
    /// <summary>
    /// The same option value serves as both the leader skill's type and the items' option type.
    /// </summary>
    private const int ATTACK_MULTI = (int)ArmyBufferManager.OPTION_EFFECT_TYPE.ATTACK_MULTI;

    [Fact]
    public void TwoEquippedItemsAttackOptionsAreSummedAndTheLeaderSkillReachesOnlyItsTarget()
    {
        // A fresh scene, so no tables, caches or buffs remain from another test.
        Scene.Start();
        // the leader's skill: +100% attack for the army (soldiers) only
        TableManager.instance.GetUnitTableMap()[Hero] = new UnitTable { iID = Hero, bHero = 1, iAttack = 100, iHP = 10,
            iHeroSkill = ATTACK_MULTI, iHeroSkillParam1 = 100, iObjectType = (int)ArmyBufferManager.OPTION_APPLY_TYPE.ARMY };
        // The tables and the drop cache are filled before the reply, because the reply installs
        // the buffs from them.
        TableManager.instance.GetUnitTableMap()[Soldier] = new UnitTable { iID = Soldier, bHero = 0, iAttack = 40, iHP = 10 };
        // two items, +5 attack and +25% attack each
        foreach (int id in new[] { 4000001, 4000002 })
            ItemManager.instance.AddDropItemCache(id, new ItemManager.DropItemTable { iID = id, iAttack = 5, iOptionFirst = ATTACK_MULTI, iFirstParam01 = 25 });

        // Both items are marked as equipped.
        ItemsInfoPacket.instance.ReceiveMessage("{\"iErrorCode\":0,\"itemInventory\":{\"iItemSlotNumber\":30,\"item_list\":["
            + "{\"iItemId\":1,\"iStaticItemId\":4000001,\"iItemNumber\":1,\"bItemEquip\":true},"
            + "{\"iItemId\":2,\"iStaticItemId\":4000002,\"iItemNumber\":1,\"bItemEquip\":true}]}}");
        // The hero comes first, so the returned cards follow this order.
        ArmyManager.instance.SetOnlyFirstStoryArmyUnitList(new List<ArmyManager.UnitDto> {
            new ArmyManager.UnitDto { iUnitId = 1, iStaticUnitId = Hero, iUnitNumber = 1 },
            new ArmyManager.UnitDto { iUnitId = 2, iStaticUnitId = Soldier, iUnitNumber = 1 } });

        // the battle's set-up of the player's side (Start -> MakeWaveBattleStory -> CreateSlotMeCore), without the fight
        BattlePlayerManager battle = Engine.MakePlaceholder("BattlePlayerManager", typeof(BattlePlayerManager)).GetComponent<BattlePlayerManager>();
        // Calling this method directly builds the player's cards without starting the fight.
        List<GameObject> cards = (List<GameObject>)typeof(BattlePlayerManager)
            .GetMethod("CreateSlotMeCore", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(battle, null);

        // The leader's +100% targets only ARMY, so the hero himself gets only the items' +50%.
        Assert.Equal(165, cards[0].GetComponent<CardAniObject>().GetUnitInfo().iAttack);   // (100 + 5 + 5) x (1 + 25% + 25%)
        Assert.Equal(125, cards[1].GetComponent<CardAniObject>().GetUnitInfo().iAttack);   // (40 + 5 + 5) x (1 + 25% + 25% + 100%)
    }
}
