/*
 * Follows the same flow as the PvP exit button but asks for the story world view. It plays the
 * cancel sound, sets the battle flag and SetViewStoryWorld(true), then opens the adventurer popup
 * for friend, stage, none, stage-event and hero battles. Guests with the DRATADEX hub on, and
 * every other battle type, end the battle schedule loop instead.
 */
using UnityEngine;

public class Battle_Out_Go_Story : MonoBehaviour
{
    void OnClick()
    {
		Sound_Effect_Manager_fix.instance.SetEffectandPlay (Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, 
			Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

        AndroidBackBtnManager.instance.SetBattleFlag(true);

        // Only the story-world flag is set here. The PvP and rebattle flags keep their earlier
        // values, unlike the home button, which clears all three.
        GameLoopManager.instance.SetViewStoryWorld(true);

        if (BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND == BattleManager.instance.BattleTypeValue ||
            BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE == BattleManager.instance.BattleTypeValue ||
            BattleManager.BATTLE_TYPE.BATTLE_TYPE_NONE == BattleManager.instance.BattleTypeValue ||
            BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT == BattleManager.instance.BattleTypeValue ||
            BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE == BattleManager.instance.BattleTypeValue)
        {
            // With the hub switch off, guest status is not checked and the popup always opens for
            // these battle types.
            if ( SettingManager.instance.m_eDRATADEXHub == SettingManager.SWITCH.ON )
            {
                if (C2SHub2Manager.instance.IsGuest() == true)
                {
                    AndroidBackBtnManager.instance.SetBattleStartFlag(false);

                    // Started on this component, so the loop stops if this GameObject is
                    // deactivated or destroyed first.
                    StartCoroutine(GameLoopManager.instance.EndBattleScheduleLoop());
                }
                else
                {
                    WinLose_Controller.instance.Set_Init_Adventuror_Popup();
                }
            }
            else
            {
                WinLose_Controller.instance.Set_Init_Adventuror_Popup();
            }
        }
        else
        {
            AndroidBackBtnManager.instance.SetBattleStartFlag(false);

            StartCoroutine(GameLoopManager.instance.EndBattleScheduleLoop());
        }
    }
}
