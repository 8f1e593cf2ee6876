/*
 * Handles the ranking back button: plays the cancel sound, hides the ranking and destroys its
 * reward list, and resets the Android back-button index. It then restores the top and main bars,
 * hides the dim frame, and returns the game state to NORMAL.
 */
using UnityEngine;
using RANKING = RankingManager;

public class RankingBack_Click : MonoBehaviour {
    public void OnClick()
    {
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

        RANKING.instance.HideRanking();
        RANKING.instance.DestroyRankRewardList();

        AndroidBackBtnManager.instance.SetBtnIdxInit();

        Game_Ui_Controller.instance.TopBar_Down_Button();
        Game_Ui_Controller.instance.MainBar_Up_Button();
        Game_Ui_Controller.instance.LMainBar_View();

        GameObject Black = Ui_Link.instance.m_Alpha_Frame;
        Black.gameObject.SetActive( false );

        Game_Ui_Controller.instance.SetPushMenuBar(false);
        GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
    }
}
