/*
 * Opens the skill help page on click. It plays the list-click sound, sets SKILLHELP as the Android
 * back state, and has Total_Scroll_Manager create the HELP_SKILL_TYPE help frame.
 */
using UnityEngine;

public class Skill_Help_Button : MonoBehaviour {

	void OnClick()
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK,
		                                               Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		
		AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.SKILLHELP);
		
		Total_Scroll_Manager.instance.Create_Help_Scroll_Frame(Total_Scroll_Manager.HELP_TYPE.HELP_SKILL_TYPE);
	}
}
