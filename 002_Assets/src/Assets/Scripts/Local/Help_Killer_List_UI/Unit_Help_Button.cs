/*
 * Opens the unit help page on click, with the list-click sound and a HELP_UNIT_TYPE frame from
 * Total_Scroll_Manager.
 */
using UnityEngine;

public class Unit_Help_Button : MonoBehaviour {
	void OnClick()
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK,
		                                               Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		
		AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.ARMYHELP);
		
		Total_Scroll_Manager.instance.Create_Help_Scroll_Frame(Total_Scroll_Manager.HELP_TYPE.HELP_UNIT_TYPE);
		
		// The back state is set twice: ARMYHELP before the frame is created and UNITHELP after it,
		// so UNITHELP is the last value passed.
		AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.UNITHELP);
		
	}
}
