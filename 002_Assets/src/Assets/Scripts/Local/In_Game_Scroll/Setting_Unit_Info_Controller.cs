/*
 * Opens a unit info popup for the unit card it was set up with. Setting_UnitInfo and
 * Set_Card_Frame must both be called first. A click with a nonzero static unit id then passes the
 * frame to the popup and shrinks it to hide it.
 */
using UnityEngine;

public class Setting_Unit_Info_Controller : MonoBehaviour {

	private GameObject 					m_Card_Frame;
	private ArmyManager.UnitDto 		m_UnitInfo = new ArmyManager.UnitDto();
	
	void OnClick()
	{
		if(m_UnitInfo.iStaticUnitId != 0)
		{
			Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT,
		                                               Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		
			Popup_UI_Controller.instance.Set_Unit_Popup(m_Card_Frame, Popup_UI_Controller.Popup_Mode_Style.UNIT_SETTING_INFO, m_UnitInfo);
			m_Card_Frame.transform.localScale = new Vector3(0.0001f, 0.0001f, 1.0f);
		}
	}
	
	public void Setting_UnitInfo(ArmyManager.UnitDto UnitInfo)
	{
		m_UnitInfo = UnitInfo;
	}
	
	public void Set_Card_Frame(GameObject obj)
	{
		m_Card_Frame = obj;
	}
}
