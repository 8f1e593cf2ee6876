/*
 * Switches the upgrade screen between the hero upgrade tab and the hero evolve tab. Clicks are
 * ignored while the manager's effect start flag is set.
 */
using UnityEngine;

public class UpGrade_Tab : MonoBehaviour {	
	public GameObject m_Tab_Frame;	
	
	public UnitUpgradeManager.UPGRADE_TYPE m_Tab;
	
	private void OnClick()
	{
		if(!UnitUpgradeManager.instance.Get_Effect_Start_Flag())
		{
			// 사운드 이펙트
			Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_CATEGORYCLICK, 
																  Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
			
			// The sound and scroll reset happen for any tab value. Only HERO_UPGRADE and
			// HERO_EVOLVE go on to change the manager's state.
			Game_Ui_Controller.instance.Reset_Upgrade_Scroll();
			
			if(m_Tab == UnitUpgradeManager.UPGRADE_TYPE.HERO_UPGRADE)
			{
				// The current hero selection is cancelled for the new tab's type before the tab
				// type and upgrade type are switched to it.
				UnitUpgradeManager.instance.Select_Hero_Cancel(UnitUpgradeManager.UPGRADE_TYPE.HERO_UPGRADE);
				
				UnitUpgradeManager.instance.Set_Select_Tab_Type(UnitUpgradeManager.UPGRADE_TYPE.HERO_UPGRADE);
				UnitUpgradeManager.instance.Set_Upgrade_Type(UnitUpgradeManager.UPGRADE_TYPE.HERO_UPGRADE);
			}
			else if(m_Tab == UnitUpgradeManager.UPGRADE_TYPE.HERO_EVOLVE)
			{
				UnitUpgradeManager.instance.Select_Hero_Cancel(UnitUpgradeManager.UPGRADE_TYPE.HERO_EVOLVE);
				
				UnitUpgradeManager.instance.Set_Select_Tab_Type(UnitUpgradeManager.UPGRADE_TYPE.HERO_EVOLVE);
				UnitUpgradeManager.instance.Set_Upgrade_Type(UnitUpgradeManager.UPGRADE_TYPE.HERO_EVOLVE);
			}		
		}
	}
}
