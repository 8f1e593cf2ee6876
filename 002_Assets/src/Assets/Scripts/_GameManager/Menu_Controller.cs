/*
 * Opens or closes the sub menu for one of four main-menu groups, picked per instance by
 * m_MenuMode. A click acts only in the NORMAL state; it moves to PUSH_MODE, plays the open sound,
 * then branches on the push-menu flag held by Game_Ui_Controller. With the flag set it hides the
 * alpha frame, clears the flag, returns to NORMAL and plays the closing clips. Otherwise it shows
 * the move bar and the mode's own object, relabels and toggles the sub bar's children by name,
 * hides the group's entry on the main bar, raises the sub bars and ends in SUB_MENU.
 */
using UnityEngine;

public class Menu_Controller : MonoBehaviour {
    /// <summary>
    /// Values start at 1 and are given explicitly; every branch below compares against one of them,
    /// so any other value matches no branch.
    /// </summary>
    public enum MENU_MODE
    {
        MENU_1 = 1,
        MENU_2 = 2,
        MENU_3 = 3,
        MENU_4 = 4,
    }

    /// <summary>
    /// Picks which group this button opens; it is read on every click and never changed here.
    /// </summary>
    public MENU_MODE m_MenuMode;
    /// <summary>
    /// Main bar that plays the MM_all clips and whose child named for the opened group is hidden.
    /// </summary>
    public GameObject m_Main_Bar;
    /// <summary>
    /// Moving bar that is activated and plays MM_moving_R when the sub menu opens.
    /// </summary>
    public GameObject m_Main_Move_Bar;
    /// <summary>
    /// One object per mode: on opening all four are hidden first and then the mode's one is shown,
    /// so at most one stays active.
    /// </summary>
    public GameObject m_Menu_1_R;
    public GameObject m_Menu_2_R;
    public GameObject m_Menu_3_R;
    public GameObject m_Menu_4_R;
    /// <summary>
    /// Sub bar whose children, inactive ones included, are relabeled and toggled by name for the
    /// chosen mode.
    /// </summary>
    public GameObject m_SubBar; 

    void OnClick()
    {
        // Only NORMAL reacts, so a click while the state is SUB_MENU, PUSH_MODE or any other state
        // does nothing.
        if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL)
        {
            // PUSH_MODE is set first; each branch below replaces it, with NORMAL when closing and
            // SUB_MENU when opening.
            GameStateManager.instance.SetGameState(
                GameStateManager.GAME_STATE.PUSH_MODE);

            // The open sound plays on every click from NORMAL, including a click that ends up
            // closing the menu.
            Sound_Effect_Manager_fix.instance.SetEffectandPlay(
                Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTOPEN,
                Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

            bool isOpen = Game_Ui_Controller.instance.GetPushMenuBar();
            // The push-menu flag kept by Game_Ui_Controller, not the game state, decides whether
            // this click closes or opens.
            if (Game_Ui_Controller.instance.GetPushMenuBar())
            {
                // Closing undoes the opening steps: the alpha frame is hidden, the flag cleared,
                // the state set to NORMAL, the main bar raised with MM_all_UP and the sub bar
                // lowered with SM_Down.
                Ui_Link.instance.m_Alpha_Frame.gameObject.SetActive(false);
                Game_Ui_Controller.instance.SetPushMenuBar(false);
                GameStateManager.instance.SetGameState(
                    GameStateManager.GAME_STATE.NORMAL);

                m_Main_Bar.animation.Play("MM_all_UP");
                m_SubBar.animation.Play("SM_Down");
                // The left main bar hidden while opening is shown again here.
                Game_Ui_Controller.instance.LMainBar_View();
            }
            else
            {
                // Opening activates the move bar and hides all four mode objects, so the one shown
                // next is the only one left on from any earlier opening.
                m_Main_Move_Bar.gameObject.SetActive(true);
                m_Menu_1_R.gameObject.SetActive(false);
                m_Menu_2_R.gameObject.SetActive(false);
                m_Menu_3_R.gameObject.SetActive(false);
                m_Menu_4_R.gameObject.SetActive(false);
                // The chain checks one mode at a time; with a value outside 1 to 4 none of the
                // four objects is shown.
                if (m_MenuMode == MENU_MODE.MENU_1)
                {
                    m_Menu_1_R.gameObject.SetActive(true);
                }
                else if (m_MenuMode == MENU_MODE.MENU_2)
                {
                    m_Menu_2_R.gameObject.SetActive(true);
                }
                else if (m_MenuMode == MENU_MODE.MENU_3)
                {
                    m_Menu_3_R.gameObject.SetActive(true);
                }
                else if (m_MenuMode == MENU_MODE.MENU_4)
                {
                    m_Menu_2_R.gameObject.SetActive(true);
                }
                // The alpha frame and the push-menu flag are turned on together here and turned
                // off together when closing, as MenuTouch also does.
                GameObject pObj = Ui_Link.instance.m_Alpha_Frame;
                pObj.gameObject.SetActive(true);
                Game_Ui_Controller.instance.SetPushMenuBar(true);
                // The sub bar is activated before its children are searched, and LMainBar_Hide
                // here pairs with LMainBar_View in the close branch.
                m_SubBar.gameObject.SetActive(true);
                Game_Ui_Controller.instance.LMainBar_Hide();

                // Without an includeInactive argument only active children are returned; each one
                // named Edit_Name gets the edit-name text, whichever mode is open.
                Transform[] ChildList1 = Game_Ui_Controller.instance.m_N_MenuBar_Move_Bar.GetComponentsInChildren<Transform>();
                foreach (Transform Child in ChildList1)
                {
                    if (Child.name == "Edit_Name")
                    {
                        LocalizeManager.instance.SetLocalTextKey(Child.gameObject, String_Define.T_String.TB_MENU_MOVEBAR_EDIT_NAME);
                    }
                }


                // Passing true includes inactive children, so icons, backgrounds and buttons
                // hidden by an earlier mode can be found and turned back on.
                Transform[] ChildList2 = m_SubBar.GetComponentsInChildren<Transform>(true);
                foreach (Transform Child in ChildList2)
                {
                    // Every child is compared with every name in the mode's block, so all children
                    // sharing a name are changed and children with other names keep their state.
                    // In each mode exactly one of the four numbered bt_icon children and one of
                    // the z_back children end up active.
                    if (m_MenuMode == MENU_MODE.MENU_1)
                    {
                        if (Child.name == "bt_icon1")
                        {
                            Child.gameObject.SetActive(true);
                        }
                        if (Child.name == "bt_icon2")
                        {
                            Child.gameObject.SetActive(false);
                        }
                        if (Child.name == "bt_icon3")
                        {
                            Child.gameObject.SetActive(false);
                        }
                        if (Child.name == "bt_icon4")
                        {
                            Child.gameObject.SetActive(false);
                        }
                        if (Child.name == "z_back_1")
                        {
                            Child.gameObject.SetActive(true);
                        }
                        if (Child.name == "z_back_2")
                        {
                            Child.gameObject.SetActive(false);
                        }
                        if (Child.name == "z_back_3")
                        {
                            Child.gameObject.SetActive(false);
                        }
                        if (Child.name == "z_back_4")
                        {
                            Child.gameObject.SetActive(false);
                        }
                        // MENU_1 is the only mode that gives _name_6 a text key; MENU_4 blanks it,
                        // and MENU_2 and MENU_3 leave it with whatever text it last had.
                        if (Child.name == "_name_1")
                        {
							LocalizeManager.instance.SetLocalTextKey(Child.gameObject, String_Define.T_String.TB_SUB_BUILD);
                        }
                        if (Child.name == "_name_2")
                        {
                            LocalizeManager.instance.SetLocalTextKey(Child.gameObject, String_Define.T_String.TB_SUB_ITEMS);
                        }
                        if (Child.name == "_name_3")
                        {
                            LocalizeManager.instance.SetLocalTextKey(Child.gameObject, String_Define.T_String.TB_SUB_UNIT);
                        }
                        if (Child.name == "_name_4")
                        {
                            LocalizeManager.instance.SetLocalTextKey(Child.gameObject, String_Define.T_String.TB_SUB_REDISIGN);
                        }
                        if (Child.name == "_name_5")
                        {
                            LocalizeManager.instance.SetLocalTextKey(Child.gameObject, String_Define.T_String.TB_SUB_STORE);
                        }
                        if (Child.name == "_name_6")
                        {
                            LocalizeManager.instance.SetLocalTextKey(Child.gameObject, String_Define.T_String.TB_OPTION_TEXT);
                        }
                        // bt_4 and bt_5 are shown in modes 1 to 3 and hidden only in MENU_4.
                        if (Child.name == "bt_4")
                        {
                            Child.gameObject.SetActive(true);
                        }
                        if (Child.name == "bt_5")
                        {
                            Child.gameObject.SetActive(true);
                        }

                    }
                    else if (m_MenuMode == MENU_MODE.MENU_2)
                    {
                        // MENU_2 activates bt_icon2 and z_back_2, labels _name_1 to _name_4 and
                        // blanks _name_5.
                        if (Child.name == "bt_icon1")
                        {
                            Child.gameObject.SetActive(false);
                        }
                        if (Child.name == "bt_icon2")
                        {
                            Child.gameObject.SetActive(true);
                        }
                        if (Child.name == "bt_icon3")
                        {
                            Child.gameObject.SetActive(false);
                        }
                        if (Child.name == "bt_icon4")
                        {
                            Child.gameObject.SetActive(false);
                        }
                        if (Child.name == "z_back_1")
                        {
                            Child.gameObject.SetActive(false);
                        }
                        if (Child.name == "z_back_2")
                        {
                            Child.gameObject.SetActive(true);
                        }
                        if (Child.name == "z_back_3")
                        {
                            Child.gameObject.SetActive(false);
                        }
                        if (Child.name == "z_back_4")
                        {
                            Child.gameObject.SetActive(false);
                        }
                        if (Child.name == "_name_1")
                        {
                            LocalizeManager.instance.SetLocalTextKey(Child.gameObject, String_Define.T_String.TB_SUB_STORY);
                        }
                        if (Child.name == "_name_2")
                        {
                            LocalizeManager.instance.SetLocalTextKey(Child.gameObject, String_Define.T_String.TB_MAIN_MENU);
                        }
                        if (Child.name == "_name_3")
                        {
                            LocalizeManager.instance.SetLocalTextKey(Child.gameObject, String_Define.T_String.TB_SUB_RANKING);
                        }
                        if (Child.name == "_name_4")
                        {
                            LocalizeManager.instance.SetLocalTextKey(Child.gameObject, String_Define.T_String.TB_SUB_LOG);
                        }
                        if (Child.name == "_name_5")
                        {
                            // Blank entries are cleared through the UILabel directly rather than
                            // with a text key, so that child is expected to carry a UILabel.
                            UILabel pLabel = Child.GetComponent<UILabel>();
                            pLabel.text = string.Empty;
                        }
                        if (Child.name == "bt_4")
                        {
                            Child.gameObject.SetActive(true);
                        }
                        if (Child.name == "bt_5")
                        {
                            Child.gameObject.SetActive(true);
                        }
                    }
                    else if (m_MenuMode == MENU_MODE.MENU_3)
                    {
                        // MENU_3 activates bt_icon3 and z_back_3, labels _name_1 to _name_4 and,
                        // as in MENU_2, blanks _name_5.
                        if (Child.name == "bt_icon1")
                        {
                            Child.gameObject.SetActive(false);
                        }
                        if (Child.name == "bt_icon2")
                        {
                            Child.gameObject.SetActive(false);
                        }
                        if (Child.name == "bt_icon3")
                        {
                            Child.gameObject.SetActive(true);
                        }
                        if (Child.name == "bt_icon4")
                        {
                            Child.gameObject.SetActive(false);
                        }
                        if (Child.name == "_name_1")
                        {
                            LocalizeManager.instance.SetLocalTextKey(Child.gameObject, String_Define.T_String.TB_SUB_REAL_FRIEND);
                        }
                        if (Child.name == "_name_2")
                        {
                            LocalizeManager.instance.SetLocalTextKey(Child.gameObject, String_Define.T_String.TB_SUB_SOCIAL_FRIEND);
                        }
                        if (Child.name == "_name_3")
                        {
                            LocalizeManager.instance.SetLocalTextKey(Child.gameObject, String_Define.T_String.TB_SUB_MAIL);
                        }
                        if (Child.name == "_name_4")
                        {
                            LocalizeManager.instance.SetLocalTextKey(Child.gameObject, String_Define.T_String.TB_SUB_ACHIEVEMENTS);
                        }
                        if (Child.name == "_name_5")
                        {
                            UILabel pLabel = Child.GetComponent<UILabel>();
                            pLabel.text = string.Empty;
                        }
                        if (Child.name == "z_back_1")
                        {
                            Child.gameObject.SetActive(false);
                        }
                        if (Child.name == "z_back_2")
                        {
                            Child.gameObject.SetActive(false);
                        }
                        if (Child.name == "z_back_3")
                        {
                            Child.gameObject.SetActive(true);
                        }
                        if (Child.name == "z_back_4")
                        {
                            Child.gameObject.SetActive(false);
                        }
                        if (Child.name == "bt_4")
                        {
                            Child.gameObject.SetActive(true);
                        }
                        if (Child.name == "bt_5")
                        {
                            Child.gameObject.SetActive(true);
                        }
                    }

                    else if (m_MenuMode == MENU_MODE.MENU_4)
                    {
                        // MENU_4 shows bt_icon2 together with z_back_4, gives _name_1 and _name_2
                        // the same store key and _name_3 the treasure-box key, and blanks _name_4
                        // to _name_6.
                        if (Child.name == "bt_icon1")
                        {
                            Child.gameObject.SetActive(false);
                        }
                        if (Child.name == "bt_icon2")
                        {
                            Child.gameObject.SetActive(true);
                        }
                        if (Child.name == "bt_icon3")
                        {
                            Child.gameObject.SetActive(false);
                        }
                        if (Child.name == "bt_icon4")
                        {
                            Child.gameObject.SetActive(false);
                        }
                        if (Child.name == "z_back_1")
                        {
                            Child.gameObject.SetActive(false);
                        }
                        if (Child.name == "z_back_2")
                        {
                            Child.gameObject.SetActive(false);
                        }
                        if (Child.name == "z_back_3")
                        {
                            Child.gameObject.SetActive(false);
                        }
                        if (Child.name == "z_back_4")
                        {
                            Child.gameObject.SetActive(true);
                        }
                        if (Child.name == "_name_1")
                        {
                            LocalizeManager.instance.SetLocalTextKey(Child.gameObject, String_Define.T_String.TB_SUB_STORE);
                        }
                        if (Child.name == "_name_2")
                        {
                            LocalizeManager.instance.SetLocalTextKey(Child.gameObject, String_Define.T_String.TB_SUB_STORE);
                        }
                        if (Child.name == "_name_3")
                        {
                            LocalizeManager.instance.SetLocalTextKey(Child.gameObject, String_Define.T_String.TB_SUB_TREASURE_BOX);
                        }
                        if (Child.name == "_name_4")
                        {
                            UILabel pLabel = Child.GetComponent<UILabel>();
                            pLabel.text = string.Empty;
                        }
                        if (Child.name == "_name_5")
                        {
                            UILabel pLabel = Child.GetComponent<UILabel>();
                            pLabel.text = string.Empty;
                        }
                        if (Child.name == "_name_6")
                        {
                            UILabel pLabel = Child.GetComponent<UILabel>();
                            pLabel.text = string.Empty;
                        }
                        // Once bt_4 and bt_5 are hidden here, a later opening in another mode can
                        // reach them only because the sub bar search above includes inactive
                        // children.
                        if (Child.name == "bt_4")
                        {
                            Child.gameObject.SetActive(false);
                        }
                        if (Child.name == "bt_5")
                        {
                            Child.gameObject.SetActive(false);
                        }
                    }
                }

                // Both clips are started before the main bar's children are searched.
                m_Main_Bar.animation.Play("MM_all_Down");
                m_Main_Move_Bar.animation.Play("MM_moving_R");

                // This call also returns the main bar itself and skips inactive children; the loop
                // only hides the entry named for the opened group and never turns any entry back
                // on.
                Transform[] ChildList = m_Main_Bar.GetComponentsInChildren<Transform>();
                foreach (Transform Child in ChildList)
                {
                    if (m_MenuMode == MENU_MODE.MENU_1)
                    {
                        if (Child.name == "Menu_1")
                        {
                            Child.gameObject.SetActive(false);
                        }
                    }
                    else if (m_MenuMode == MENU_MODE.MENU_2)
                    {
                        if (Child.name == "Menu_2")
                        {
                            Child.gameObject.SetActive(false);
                        }
                    }
                    else if (m_MenuMode == MENU_MODE.MENU_3)
                    {
                        if (Child.name == "Menu_3")
                        {
                            Child.gameObject.SetActive(false);
                        }

                    }
                    else if (m_MenuMode == MENU_MODE.MENU_4)
                    {
                        if (Child.name == "Menu_2")
                        {
                            Child.gameObject.SetActive(false);
                        }
                    }
                }
                // The sub bars are raised last and the state becomes SUB_MENU, the state
                // MenuLR_Controller requires before its entries react.
                Game_Ui_Controller.instance.SubBar_Up_Button();
                Game_Ui_Controller.instance.SubBar_Right_Up_Button();
                GameStateManager.instance.SetGameState(
                    GameStateManager.GAME_STATE.SUB_MENU);
            }
        }
    }
}
