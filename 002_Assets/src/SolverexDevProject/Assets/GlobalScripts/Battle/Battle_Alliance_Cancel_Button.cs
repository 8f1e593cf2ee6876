/*
 * Plays the cancel sound, starts GameLoopManager's battle-ending coroutine on this component, then
 * resets the Android back-button index and clears its battle-start flag.
 */
using UnityEngine;

public class Battle_Alliance_Cancel_Button : MonoBehaviour {

    public void OnClick()
    {
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
        // The coroutine runs on this component, so it stops if this object is disabled or
        // destroyed before the loop ends.
        StartCoroutine(GameLoopManager.instance.EndBattleScheduleLoop());
        AndroidBackBtnManager.instance.SetBtnIdxInit();
        AndroidBackBtnManager.instance.SetBattleStartFlag(false);
    }


}
