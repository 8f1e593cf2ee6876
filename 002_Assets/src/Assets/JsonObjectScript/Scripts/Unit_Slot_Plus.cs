/*
 * Opens the HERO_SLOT_PLUS popup, quoting the gem price from SettingManager's m_iAddSlotGem.
 */
using UnityEngine;

public class Unit_Slot_Plus : MonoBehaviour {

	void OnClick(){
		Popup_UI_Controller.instance.Set_Popup_Other(Popup_UI_Controller.Popup_Mode_Style.HERO_SLOT_PLUS, 
				SettingManager.instance.m_iAddSlotGem, 0);
	}
}
