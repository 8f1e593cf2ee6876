/*
 * Closes the menu on click by resetting the back-button index, restoring the main bars and
 * lowering the sub bars, and hiding the alpha frame. It then clears the push-menu flag, sets the
 * state to NORMAL and resets and refreshes the tutorial.
 */
using UnityEngine;

public class MenuTouch : MonoBehaviour {

    public void OnClick()
    {
        AndroidBackBtnManager.instance.SetBtnIdxInit();

        Game_Ui_Controller.instance.Main_Move_Bar_Down_Button();
        Game_Ui_Controller.instance.MainBar_Up_Button();
        Game_Ui_Controller.instance.SubBar_Down_Button();
        Game_Ui_Controller.instance.SubBar_Right_Down_Button();
        Game_Ui_Controller.instance.LMainBar_View();
        GameObject pObj = Ui_Link.instance.m_Alpha_Frame;
        pObj.gameObject.SetActive(false);
        Game_Ui_Controller.instance.SetPushMenuBar(false);
        GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);

        Tutorial.instance.Tutorial_State_Reset();
        Tutorial.instance.RefreshTutorialMode();
    }
}
