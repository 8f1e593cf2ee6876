using UnityEngine;

// The delete button of an active sub quest's popup (Ui_Link.m_Quest_Delete_Button, Button_Mode.QUEST_DELETE_BUTTON):
// the popup's quest is the one to cancel, which the button's PopupOK then sends (QUEST_DELETE).
public class Quest_Delete_Button : MonoBehaviour
{
	private void OnClick()
	{
		Popup_UI_Controller.instance.SetModeStyle(Popup_UI_Controller.Popup_Mode_Style.QUEST_DELETE);
	}
}
