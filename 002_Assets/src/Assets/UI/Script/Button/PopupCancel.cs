/*
 * Closes the current popup and undoes what opening it did, based on the popup mode read at click
 * time. Depending on the mode, it stops a gem countdown, returns to the village bars and the
 * NORMAL state, ends an in-app purchase, shows ads again or reopens the guest login choice. Every
 * click except the guest login reselect, which returns early, ends by resetting the back style and
 * the Android back button index.
 */
using UnityEngine;

public class PopupCancel : MonoBehaviour
{
    private Popup_UI_Controller.Popup_Mode_Style m_Popup_Mode;

	//This is to check, whether popup is close or not.
	private bool m_bPush = true;
    public void OnClick()
	{
        if (m_bPush)
        {
            Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
            m_Popup_Mode = Popup_UI_Controller.instance.GetModeStyle();

            // The popup card is destroyed first, before any mode-specific cleanup, whatever the
            // mode.
            Ui_Link.instance.Destroy_Popup_Card();

            //즉시 완료 취소 (gem countdown stop)
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.USE_GEM_ARMY ||
                m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.USE_GEM_CORP ||
                m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.USE_GEM_BUSINESS ||
                m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.USE_GEM_MAGETOWER)
            {
                Popup_UI_Controller.instance.Set_UseGem_Flag(false);
            }

            //DRATADEX Hub login later : back to the village
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.HUB_LOGIN_POPUP)
            {
                Popup_UI_Controller.instance.SetHubWebClickFlag(false);

                // The alpha background is turned off only when the hub popup was opened from the
                // friend mode.
                if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.HUB_POPUP_FRIEND_MODE)
                {
                    Game_Ui_Controller.instance.Alpha_BackGround_Button(false);
                }

                Game_Ui_Controller.instance.TopBar_Down_Button();
                Game_Ui_Controller.instance.MainBar_Up_Button();
                Game_Ui_Controller.instance.LMainBar_View();
                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
            }

            //퀘스트 시작 취소
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_MAIN_START ||
                m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_SUB_START ||
                m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.QUEST_LEVEL_START)
            {
                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);

                Game_Ui_Controller.instance.TopBar_Down_Button();
                Game_Ui_Controller.instance.MainBar_Up_Button();
                Game_Ui_Controller.instance.LMainBar_View();
            }

            //Guest login select : choose again
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.GUESTLOGIN_SELECT_NOW_DATA ||
                m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.GUESTLOGIN_SELECT_HUB_DATA)
            {
                // This return leaves OnClick at once, so the mode is not reset to POPUP_NORMAL,
                // and the back style and Android back button resets at the end are skipped as
                // well.
                Popup_UI_Controller.instance.Set_Popup_GuestLogin_Select(Popup_UI_Controller.Popup_Mode_Style.GUESTLOGIN_SELECT);
                return;
            }

            //복합상자 구매 취소
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.EVENT_COMPLEXBOX_PURCHASE)
            {
                // Cancelling the complex box purchase also ends the in-app flow through the
                // module.
                ModuleManager.instance.CallC2SInAppEnd();
                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
                Game_Ui_Controller.instance.MainBar_Up_Button();
                Game_Ui_Controller.instance.LMainBar_View();
            }

            //상점, 건설 화면의 광고 다시 보이기
            if (m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE ||
                m_Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE)
            {
                // Ads come back only if the shortage popup was raised over a produce select
                // screen.
                if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_GOODS_PRODUCE_SELECT ||
                    GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BUILD_PRODUCE_SELECT)
                {
                    ModuleManager.instance.CallC2SMopubShowSize();
                }
            }

            //마을에서 띄운 팝업 : back to the village
            if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL_POPUP)
            {
                Game_Ui_Controller.instance.MainBar_Up_Button();
                Game_Ui_Controller.instance.TopBar_Down_Button();
                Game_Ui_Controller.instance.LMainBar_View();
                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
            }

            // The mode is reset only on the cancel path; a blocked click leaves it unchanged.
            Popup_UI_Controller.instance.SetModeStyle(Popup_UI_Controller.Popup_Mode_Style.POPUP_NORMAL);
        }
        else
        {
            // Push is disabled: only a warning sound plays, and the popup stays open.
            Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_WARNING, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
        }

        Popup_UI_Controller.instance.SetPopupBackStyle(Popup_UI_Controller.POPUPBACKSTYLE.NONE);
        AndroidBackBtnManager.instance.SetBtnIdxInit();
   }
	public void SetPushSetting(bool Flag)
	{
		m_bPush = Flag;
	}
}
