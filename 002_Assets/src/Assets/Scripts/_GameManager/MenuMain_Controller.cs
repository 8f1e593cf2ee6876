/*
 * Handles a click on a main-menu entry chosen by MenuNumber. The click sound plays in every state,
 * but the menu acts only from NORMAL, which it leaves for PUSH_MODE at once. The arena entry is
 * gated on player level and, when allowed, switches music, battle type and state before sending
 * the come-in-battle packet. Ranking opens its popup and moves the bars aside, and any other entry
 * opens the in-menu bar for its number.
 */
using UnityEngine;

public class MenuMain_Controller : MonoBehaviour {

    public Game_Ui_Controller.SCROLL_TYPE MenuNumber;
    void OnClick()
    {
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(
            Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK,
            Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

        if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL)
        {
            GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.PUSH_MODE);

            if(MenuNumber == Game_Ui_Controller.SCROLL_TYPE.MENU_ARENA)
            {
                // The level check is inclusive: level 9 gets the PVP_LOW_LEVEL notice in
                // NORMAL_POPUP, while level 10 enters the arena.
                if (Game_Ui_Controller.instance.GetLevel() >= 10)
                {
                    Sound_BGM_Manager_fix.instance.SetBGMandPlay(
                        Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_TITLE,
                        Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);

                    Game_Ui_Controller.instance.Set_Arena_Init();
                    // Battle type and the VIEW_BATTLE_ARENA state are both set before the
                    // come-in-battle packet goes out with argument 0.
                    BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA;
                    GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_BATTLE_ARENA);
                    ComeInBattlePacket.instance.ComeInBattlePacketSendMessage(0);
                }
                else
                {
                    GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);
                    Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.PVP_LOW_LEVEL);
                }
            }
            else if (MenuNumber == Game_Ui_Controller.SCROLL_TYPE.MENU_RANKING)
            {
                Total_Scroll_Manager.instance.RankingPopup();
                Game_Ui_Controller.instance.TopBar_Up_Button();
                Game_Ui_Controller.instance.LMainBar_Hide();
                Game_Ui_Controller.instance.MainBar_Down_Button();
                GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_RANKING);
            }
            else
            {
                Game_Ui_Controller.instance.Set_Open_In_Menu_Bar((int)MenuNumber);
            }
        }
    }
}
