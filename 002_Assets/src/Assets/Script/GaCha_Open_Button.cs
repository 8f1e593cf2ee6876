/*
 * Opens the gacha screen from the main state. After refreshing the storage limits, it either shows
 * a full-storage popup or asks the server to open the gacha popup.
 */
using UnityEngine;

public class GaCha_Open_Button : MonoBehaviour {

	/* OnClick
	 * 가챠 화면을 여는 버튼이다.
	 * 가챠 화면을 연다.
	 * [Parameters]
	 * 
	 */
	void OnClick()
	{
		//메인 게임 상태일때만 열린다
		if( GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL ){
			// Clicks in any state other than NORMAL do nothing.
			Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, 
			                                                Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

			// The limit check is reset and recomputed with a null argument before it is read.
			ModuleManager.instance.InitItemMaxCheck ();
			//합연산에 대한 저장량 조정
			ModuleManager.instance.ItemUnitMaxCheck (null);

			// The click stops here only when item and unit storage are both full, and it then
			// always shows the item-limit popup. With just one full, the request still goes out,
			// and GaCha_Box_Click blocks the matching box type later.
			if(ModuleManager.instance.CheckItemMax() == true && ModuleManager.instance.CheckUnitMax() == true)
			{
				if(ModuleManager.instance.CheckItemMax() == true)
				{
					Game_Ui_Controller.instance.MainBar_Down_Button();
					Game_Ui_Controller.instance.TopBar_Up_Button();
					Game_Ui_Controller.instance.LMainBar_Hide();

					GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);
					Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.ITEM_LIMIT_SLOT, 0);
				}
				else if(ModuleManager.instance.CheckUnitMax() == true)
				{
					Game_Ui_Controller.instance.MainBar_Down_Button();
					Game_Ui_Controller.instance.TopBar_Up_Button();
					Game_Ui_Controller.instance.LMainBar_Hide();
					
					GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);
					Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.UNIT_LIMIT_SLOT, 0);
				}
			}
			else
			{	//팝업창 오픈을 위한 한방 패킷 서버로의 요청! ComeInGachaPacket
				ComeInGachaPacket.instance.ComeInGachaPacketSendMessage(ComeInGachaPacket.GACHPROCESS.GACHABUTTON);
			}
		}
	}
}
