using UnityEngine;

public class Item_Slot_Plus : MonoBehaviour {

	// 아이템 슬롯 추가 카드 (확인은 PopupOK 에서 슬롯 확장 패킷을 보낸다)
	void OnClick(){
		Popup_UI_Controller.instance.Set_Popup_Other(Popup_UI_Controller.Popup_Mode_Style.ITEM_SLOT_PLUS, 
				SettingManager.instance.m_iAddSlotGem, 0);
	}
}
