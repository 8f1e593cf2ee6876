/*
 * OK button of the battle result popup. It disables the box-open button's collider, sets the
 * battle flag and plays the cancel sound, then chooses a path by battle type. Stage, stage-event
 * and hero battles start SetRewardResult, none and friend battles open the adventurer popup, and
 * all other types end the battle schedule loop. The back-button index is reset last on every path.
 */
using UnityEngine;

public class Battle_Popup_OK_Button : MonoBehaviour
{
    public void OnClick()
    {
        // Disabling the collider first means the box-open button gets no more clicks once OK is
        // pressed.
        WinLose_Controller.instance.m_Battle_Box_Open_Button.gameObject.collider.enabled = false;
        AndroidBackBtnManager.instance.SetBattleFlag(true);
		Sound_Effect_Manager_fix.instance.SetEffectandPlay (Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, 
			Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

        if (BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE == BattleManager.instance.BattleTypeValue || 
            BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT == BattleManager.instance.BattleTypeValue ||
            BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE == BattleManager.instance.BattleTypeValue)
        {
            // When the back state is BATTLEWIN, the battle flag set above is undone and the back
            // state returns to INIT. Otherwise the battle start flag is cleared instead. Both
            // cases start the same reward coroutine.
            if (AndroidBackBtnManager.instance.GetAndroidBackState() ==
                AndroidBackBtnManager.ANDROIDBACKINDEX.BATTLEWIN)
            {
                AndroidBackBtnManager.instance.SetBattleFlag(false);
                AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.INIT);

                StartCoroutine(WinLose_Controller.instance.SetRewardResult());
            }
            else
            {
                AndroidBackBtnManager.instance.SetBattleStartFlag(false);

                StartCoroutine(WinLose_Controller.instance.SetRewardResult());
            }
        }
        else if (BattleManager.BATTLE_TYPE.BATTLE_TYPE_NONE == BattleManager.instance.BattleTypeValue || 
            BattleManager.BATTLE_TYPE.BATTLE_TYPE_FRIEND == BattleManager.instance.BattleTypeValue)
        {
                // None and friend battles go only to the popup; no flag besides the ones set above
                // changes here.
                WinLose_Controller.instance.Set_Init_Adventuror_Popup();
        }
        else
        {
            AndroidBackBtnManager.instance.SetBattleStartFlag(false);

            StartCoroutine(GameLoopManager.instance.EndBattleScheduleLoop());
        }

        // Runs after the branch, so any coroutine started above has already run up to its first
        // yield when the index is reset.
        AndroidBackBtnManager.instance.SetBtnIdxInit();
    }
}
