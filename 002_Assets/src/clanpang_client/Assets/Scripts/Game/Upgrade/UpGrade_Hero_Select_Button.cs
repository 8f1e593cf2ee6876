/*
 * On click, if the equipped hero has a positive static unit id, plays the list-click sound and has
 * the upgrade manager show the material view.
 */
using UnityEngine;

public class UpGrade_Hero_Select_Button : MonoBehaviour {
	private void OnClick()
	{		
		if(UnitUpgradeManager.instance.Get_Equip_Hero_Info().iStaticUnitId > 0)
		{
			// 사운드 이펙트
			Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, 
																  Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
			
			
			UnitUpgradeManager.instance.Select_Hero_View_Material();
		}
	}
}
