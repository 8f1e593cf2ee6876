/*
 * Confirm button of the disassemble popup, which works in two phases set by Hero_Disassemble_Info.
 * With the check flag true, a click sends the disassemble packet, locks both buttons (the
 * animation flag here, SetCancelAnimationHide on the cancel button) and grays this one. Once the
 * reward is shown the check flag is false, and a click closes the popup, deletes the unit and
 * returns to the hero tab of the army inventory.
 */
using UnityEngine;

public class Hero_Disassemble_OK_Button : MonoBehaviour {
	
	long HeroDisassembleID;
	int HeroStaticID;
	GameObject PopupBreakobj;
	bool HeroDisassembleCheck;
	bool HeroDisassembleAnimation;
	void OnClick () {
		
		// The sound plays before the animation check, so clicks made while the buttons are locked
		// are still heard.
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		
		if(HeroDisassembleAnimation == false)
		{
			if(HeroDisassembleCheck == true)
			{
				HeroDisassemblePacket.instance.HeroDisassemblePacketSendMessage(PopupBreakobj, HeroDisassembleID, HeroStaticID);
				
				SetHeroAnimation(true);
				
				PopupBreakobj.GetComponent<Hero_Disassemble_Info>().SetCancelAnimationHide();
				PopupBreakobj.GetComponent<Hero_Disassemble_Info>().HideDisassembleButton();
			}
			else
			{
				Ui_Link.instance.Destroy_Popup_Card();
				ArmyManager.instance.DeleteArmyUnit(HeroDisassembleID, true);
				AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.INIT);	
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY);
 
				Game_Ui_Controller.instance.Set_Unit_Button_Setting(Game_Ui_Controller.UNIT_TAB.HERO_6_TAB);
			}
		}
	}
	
	public void SetHeroDisaasembleID(GameObject obj, long HeroID, int HeroStatidId)
	{
		HeroDisassembleID = HeroID;
		PopupBreakobj = obj;
		HeroStaticID = HeroStatidId;
	}
	
	public void SetHeroDisassembleCheck(bool flag)
	{
		HeroDisassembleCheck = flag;
	}
	public void SetHeroAnimation(bool flag)
	{
		HeroDisassembleAnimation = flag;
	}
}
