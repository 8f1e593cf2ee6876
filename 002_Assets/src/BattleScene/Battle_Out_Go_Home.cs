/*
 * Button that leaves the battle result screen toward home. After the cancel sound it resets the
 * back-button index, sets the battle flag and clears the story-world, PvP and story-rebattle view
 * flags. Friend, stage, none, stage-event and hero battles open the adventurer popup without any
 * hub or guest check. Other battle types clear the battle start flag and end the battle schedule
 * loop.
 */
using UnityEngine;

public class Battle_Out_Go_Home : MonoBehaviour
{
    public void OnClick()
    {
		Sound_Effect_Manager_fix.instance.SetEffectandPlay (Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, 
			Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

        AndroidBackBtnManager.instance.SetBtnIdxInit();

        AndroidBackBtnManager.instance.SetBattleFlag(true);

        // Clearing all three flags is what sets home apart from the story, PvP and rebattle exit
        // buttons, each of which sets only its own flag to true.
        GameLoopManager.instance.SetViewStoryWorld(false);
        GameLoopManager.instance.SetViewPVP(false);
        GameLoopManager.instance.SetViewStoryReBattle(false);

        // Unlike the other exit buttons, this branch never reads the DRATADEX hub switch or guest
        // status.
        if (BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND == BattleManager.instance.BattleTypeValue ||
            BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE == BattleManager.instance.BattleTypeValue ||
            BattleManager.BATTLE_TYPE.BATTLE_TYPE_NONE == BattleManager.instance.BattleTypeValue ||
            BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT == BattleManager.instance.BattleTypeValue ||
            BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE == BattleManager.instance.BattleTypeValue)
        {
            WinLose_Controller.instance.Set_Init_Adventuror_Popup();
        }
        else
        {
            AndroidBackBtnManager.instance.SetBattleStartFlag(false);

            StartCoroutine(GameLoopManager.instance.EndBattleScheduleLoop());
        }
    }

}
