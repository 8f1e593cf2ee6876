/*
 * Revive button at battle end. If the user has at least m_iReviveGem gems, it resets the back
 * state to INIT, plays the revival sound, hands the revive to
 * BattlePlayerManager.BattleEndOKBtnProcess and logs a gem-sink event. Otherwise it starts the gem
 * purchase path for the battle pack. BattleKontagentAnalize reads the current story stage and
 * sends one event for stage, hero and stage-event battles, and none for other types.
 */
using UnityEngine;

public class Battle_Reset_Button : MonoBehaviour
{

    void OnClick()
    {
        // Equal counts pass: with m_iReviveGem at 50, a user with exactly 50 gems revives and a
        // user with 49 goes to the purchase path. No gems are taken off in this class.
        if (UserManager.instance.UserInfoValue.iUserGem >= SettingManager.instance.m_iReviveGem)
        {
            AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.INIT);
			Sound_Effect_Manager_fix.instance.SetEffectandPlay (Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.BATTLE_REVIVAL, 
				Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
            BattlePlayerManager.instance.BattleEndOKBtnProcess();

            // Logged after the revive call. The revive cost is recorded as a negative amount, so
            // m_iReviveGem 50 is sent as -50.
            BattleKontagentAnalize();
        }
        else
        {
            // The purchase path goes on only when CallDRATADEXMarketCheck returns false for the
            // battle pack tab.
            if (false == ModuleManager.instance.CallDRATADEXMarketCheck(CashManager.CASH_TAB.BATTLE_PACK,ModuleManager.LEBICALLINDEX.BATTLEGEM,-1))
            {
                // A guest whose in-app market id equals 8 gets an alert and no product search is
                // sent.
                if (true == C2SHub2Manager.instance.IsGuest() &&
                    8 == ModuleManager.instance.m_InAppMarketID)
                {
                    SysComManager.instance.ViewAlertFrame((int)String_Define.T_String.INAPP_LEBI_HUB_CALL, SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON,
                        SysComManager.ALERTERROR_TYPE.INAPPERROR);
                    return;
                }

                // Sends the product search for the battle pack tab.
                SearchCashPodPacket.instance.SearchCashPodSendMessage(CashManager.CASH_TAB.BATTLE_PACK);
            }
        }
    }
    
    void BattleKontagentAnalize()
    {
        // The stage table entry is read before the battle type check, so it is fetched even for
        // types that log nothing.
        BattleManager.StageStoryInfo m_Stage_Story_Table_Info = BattleManager.instance.GetStoryStageTable();
        
        if(BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE == BattleManager.instance.BattleTypeValue)
        {         
            // Sends Gem_Sink with subtype Scenario_Battle_Continue, the value from
            // KontagentGetBattleType, the stage index as text and the negated revive cost.
            KontagentManager.instance.CallC2SKontagentEvent(
                    KontagentManager.ST1INDEX.Gem_Sink,
                    KontagentManager.ST2INDEX.Scenario_Battle_Continue,
                    KontagentManager.instance.KontagentGetBattleType(BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE,m_Stage_Story_Table_Info.iStageIndex,0),
                    m_Stage_Story_Table_Info.iStageIndex.ToString(),
                    SettingManager.instance.m_iReviveGem*-1);
        }
        else if (BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE == BattleManager.instance.BattleTypeValue)
        {
            // Same arguments as the stage call. The type passed to KontagentGetBattleType is still
            // BATTLE_TYPE_STAGE, so hero revives are reported under the stage type.
            KontagentManager.instance.CallC2SKontagentEvent(
                    KontagentManager.ST1INDEX.Gem_Sink,
                    KontagentManager.ST2INDEX.Scenario_Battle_Continue,
                    KontagentManager.instance.KontagentGetBattleType(BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE,m_Stage_Story_Table_Info.iStageIndex,0),
                    m_Stage_Story_Table_Info.iStageIndex.ToString(),
                    SettingManager.instance.m_iReviveGem * -1);
        }
        else if (BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT == BattleManager.instance.BattleTypeValue)
        {
            // Same arguments again, so stage-event revives are reported the same way as stage
            // revives.
            KontagentManager.instance.CallC2SKontagentEvent(
                    KontagentManager.ST1INDEX.Gem_Sink,
                    KontagentManager.ST2INDEX.Scenario_Battle_Continue,
                    KontagentManager.instance.KontagentGetBattleType(BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE,m_Stage_Story_Table_Info.iStageIndex,0),
                    m_Stage_Story_Table_Info.iStageIndex.ToString(),
                    SettingManager.instance.m_iReviveGem * -1);
        }             
    }

}
