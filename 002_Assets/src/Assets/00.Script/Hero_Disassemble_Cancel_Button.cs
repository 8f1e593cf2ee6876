/*
 * Back button of the disassemble popup, driven by flags that Hero_Disassemble_Info sets. While the
 * animation flag is true, clicks are ignored. Otherwise a click destroys the popup cards and
 * returns the state to VIEW_ARMY_INVENTORY. If the check flag is true, the click also deletes the
 * stored unit and refreshes the hero tab.
 */
using UnityEngine;

public class Hero_Disassemble_Cancel_Button : MonoBehaviour {
	
	bool Hero_Disasseble_Animation;
	long HeroDisassembleID;
	bool HeroDisassembleCheck;
	
	public void OnClick () {
		
		if(Hero_Disasseble_Animation == false)
		{
			
			Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
			if(HeroDisassembleCheck == false)
			{
				Ui_Link.instance.Destroy_Popup_Card();
			}
			else
			{
				ArmyManager.instance.DeleteArmyUnit(HeroDisassembleID, true);
				Ui_Link.instance.Destroy_Popup_Card();
				Game_Ui_Controller.instance.Set_Unit_Button_Setting(Game_Ui_Controller.UNIT_TAB.HERO_6_TAB);
			}
			AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.INIT);
			GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY);
		}
	}
	public void SetHeroDisassembleAnimation(bool flag)
	{
		Hero_Disasseble_Animation = flag;
	}
	
	public void SetHeroDisassembleChekc(bool flag)
	{
		HeroDisassembleCheck = flag;
	}
	public void SetHeroDisassemble(long HeroID)
	{
		HeroDisassembleID = HeroID;
	}
}
