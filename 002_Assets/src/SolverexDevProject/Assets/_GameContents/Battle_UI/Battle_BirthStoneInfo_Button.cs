/*
 * On click, plays the list-click sound and asks WinLose_Controller to open the birthstone info
 * popup, passing true and 6.
 */
using UnityEngine;

public class Battle_BirthStoneInfo_Button : MonoBehaviour {

    private void OnClick()
    {
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
        WinLose_Controller.instance.Open_BirthStoneInfo_Popup(true, 6);
    }


}
