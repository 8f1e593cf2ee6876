/*
 * Handles OK on the post-battle popup: plays the OK sound, hides the shared back, button and
 * info-back frames, then branches on the mode read from WinLose_Controller. Gem shortage hides the
 * normal frame. The new-unit modes hide the info frame and release the card sprite, and only the
 * hero mode goes on to unseal handling.
 */
using UnityEngine;

public class PopupOK_Battle : MonoBehaviour {
	
	//概要
	//バトル後のポップアップのOK

	public GameObject	m_Popup_Back_Frame;
	public GameObject	m_Popup_Battle_Frame;
	public GameObject	m_Popup_Button_Frame;
	public GameObject	m_Popup_Normal_Frame;
	public GameObject	m_Popup_Info_Frame;
	public GameObject	m_Popup_Info_Back_Frame;

	WinLose_Controller.BATTLE_POPUP_MODE m_Popup_Mode;

	void OnClick( )
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay( Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONOK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL );

		m_Popup_Back_Frame.gameObject.SetActiveRecursively( false );
		m_Popup_Button_Frame.gameObject.SetActiveRecursively( false );
		m_Popup_Info_Back_Frame.gameObject.SetActiveRecursively( false );

		m_Popup_Mode = WinLose_Controller.instance.GetBattlePopupMode();

		if( m_Popup_Mode == WinLose_Controller.BATTLE_POPUP_MODE.GEM_SHORTAGE )
		{
			m_Popup_Normal_Frame.gameObject.SetActiveRecursively( false );
		}
		else if(m_Popup_Mode == WinLose_Controller.BATTLE_POPUP_MODE.UNIT_NEW)
		{
			m_Popup_Info_Frame.gameObject.SetActiveRecursively( false );
			
			//カードのスプライト破棄
			WinLose_Controller.instance.Destroy_Card_Image();
		}
		else if(m_Popup_Mode == WinLose_Controller.BATTLE_POPUP_MODE.UNIT_NEW_HERO)
		{
			m_Popup_Info_Frame.gameObject.SetActiveRecursively( false );
			
			//カードのスプライト破棄
			WinLose_Controller.instance.Destroy_Card_Image();
			
			// With 3 unseal entries and a check count of 1, 3 > 2, so the next entry is checked;
			// at a count of 2 the list is cleared instead.
			if(WinLose_Controller.instance.m_UnsealUnitInfo.Count > WinLose_Controller.instance.Get_UnSeal_CheckCount() + 1)
			{
				WinLose_Controller.instance.UnSeal_Check();
			}
			else
			{
				WinLose_Controller.instance.UnSeal_Clear();
			}
		}


	}
}
