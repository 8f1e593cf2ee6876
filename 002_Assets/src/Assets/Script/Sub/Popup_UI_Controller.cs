/*
 * Builds and fills a notice popup for a given popup mode, with an optional numeric id whose
 * meaning depends on the mode (item id, mail id, user id, reward amount or a level). Every call
 * plays the open sound and passes the mode to SetModeStyle. It then clones one of three frame
 * prefabs from Ui_Link under the shared popup frame and hands the clone to Ui_Link.Set_Popup_Card.
 * Next it walks every child transform of the clone, matching children by name to toggle sections
 * or set their text through LocalizeManager. Finally it picks a one- or two-button back style.
 * Text values come from the singleton managers, such as SettingManager, ItemManager, FriendManager
 * and MailManager, so their lists must already be filled when a mode that reads them is shown.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using JsonFx.Json;

public partial class Popup_UI_Controller : MonoBehaviour
{
    // POPUP COMON INFO SETTING
    public void Set_Notice_Info(Popup_Mode_Style Popup_Mode, long lID = 0)
    {
        // The open sound plays first, for every mode, including the hub login mode when the game
        // state stops the frame from being built.
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_NORAMLOPEN, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

        // Every frame clone below is parented under this shared popup frame.
        GameObject Popup_Frame = Ui_Link.instance.m_Popup_Frame;

        // The mode is passed on before any branch runs, so it is recorded even on paths that build
        // no frame.
        SetModeStyle(Popup_Mode);

        // These two modes share the notice info prefab, which holds one section per mode under the
        // children named "0_Hub" to "3_Upgrade_Center_info". Exactly one section is shown and the
        // other three are hidden.
        if (Popup_Mode == Popup_Mode_Style.HUB_LOGIN_SUCCESS || Popup_Mode == Popup_Mode_Style.UC_METERIAL_INFO)
        {
            GameObject Popup_Frame_Info = Ui_Link.instance.m_Popup_Notice_Info_Frame;
            // The clone is first made in world space with a tiny z offset and rotation. Assigning
            // transform.parent keeps its world position, so the two lines after the reparent copy
            // the prefab's local position and scale onto it.
            GameObject Popup_Notice_Info_Frame = UnityEngine.Object.Instantiate(Popup_Frame_Info, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
            Popup_Notice_Info_Frame.transform.parent = Popup_Frame.transform;
            Popup_Notice_Info_Frame.transform.localPosition = Popup_Frame_Info.gameObject.transform.localPosition;
            Popup_Notice_Info_Frame.transform.localScale = Popup_Frame_Info.gameObject.transform.localScale;
            Ui_Link.instance.Set_Popup_Card(Popup_Notice_Info_Frame);

            // Passing true includes inactive children, so sections the prefab keeps hidden can
            // still be found and switched on. The list also holds the root transform.
            Transform[] Popup_Notice_Info_Frame_trans = Popup_Notice_Info_Frame.GetComponentsInChildren<Transform>(true);

            // Each child is tested against every known name, and the mode is checked again for
            // each child. Children whose names match nothing are left as they are.
            foreach (Transform tem in Popup_Notice_Info_Frame_trans)
            {
                if (Popup_Mode == Popup_Mode_Style.HUB_LOGIN_SUCCESS)
                {
                    if (tem.name == "0_Hub")
                    {
                        tem.gameObject.SetActive(true);
                    }
                    if (tem.name == "1_Social_info")
                    {
                        tem.gameObject.SetActive(false);
                    }
                    if (tem.name == "2_Download_info")
                    {
                        tem.gameObject.SetActive(false);
                    }
                    if (tem.name == "3_Upgrade_Center_info")
                    {
                        tem.gameObject.SetActive(false);
                    }

                    if (tem.name == "_title")
                    {
                        LocalizeManager.instance.SetLocalTextKey(tem.gameObject, String_Define.T_String.TB_POPUP_GALRAREX_HUB_SUBJECT);
                    }
                    if (tem.name == "_info")
                    {
                        LocalizeManager.instance.SetLocalTextKey(tem.gameObject, String_Define.T_String.TB_HUB_LOGIN_SUCCESS_TEXT);
                    }
                    if (tem.name == "_present")
                    {
                        // The bonus is shown raw, not localized, behind an asterisk. For example,
                        // a bonus of 50 shows "*50".
                        tem.GetComponent<UILabel>().text = "*" + SettingManager.instance.m_iHubLoginBonus.ToString();
                    }
                }

                if (Popup_Mode == Popup_Mode_Style.UC_METERIAL_INFO)
                {
                    if (tem.name == "0_Hub")
                    {
                        tem.gameObject.SetActive(false);
                    }
                    if (tem.name == "1_Social_info")
                    {
                        tem.gameObject.SetActive(false);
                    }
                    if (tem.name == "2_Download_info")
                    {
                        tem.gameObject.SetActive(false);
                    }
                    if (tem.name == "3_Upgrade_Center_info")
                    {
                        tem.gameObject.SetActive(true);
                    }

                    // In this mode lID is an item static id, and the same number also serves as
                    // the localization key for the description text.
                    if (tem.name == "_info")
                    {
                        LocalizeManager.instance.SetLocalTextKey(tem.gameObject, (int)lID);
                    }

                    if (tem.name == "z_texture")
                    {
                        // Loads the item's image onto the texture child, using the -10.0f value
                        // for the image.
                        ItemManager.instance.SetUseItemImage(tem, (int)lID, -10.0f);
                    }

                    if (tem.name == "_title")
                    {
                        // The title takes the item's name from the use-item table as plain text.
                        // The localized font is applied afterwards so the label uses the right
                        // font for the current language.
                        UseItemTable tableinfo = TableManager.instance.GetUseItemTableOnStaticId((int)lID);
                        tem.GetComponent<UILabel>().text = tableinfo.szName;
                        LocalizeManager.instance.SetLaocalizeFont(tem.gameObject);
                    }

                    if (tem.name == "_counter")
                    {
                        // The required amount is read from the hero growth table for the same id,
                        // while the owned amount comes from the player's item list.
                        UnitUpgradeManager.HeroGrowthList tableinfo = UnitUpgradeManager.instance.GetHeroGrowthInfo((int)lID);

                        int itemcount = 0;

                        List<ItemManager.ItemDto> tempitemlist = ItemManager.instance.m_AllItemInfoList;

                        // The loop has no break, so if the item appears more than once the last
                        // entry wins. If the item is not found, the count stays 0.
                        for (int i = 0; i < tempitemlist.Count; i++)
                        {
                            if (tempitemlist[i].iStaticItemId == (int)lID)
                            {
                                itemcount = tempitemlist[i].iItemNumber;
                            }
                        }

                        // Shows owned over required. For example, 3 items owned against a growth
                        // count of 10 shows "3/10".
                        tem.GetComponent<UILabel>().text = itemcount.ToString() + "/" + tableinfo.iCount.ToString();
                    }
                }
            }
            // A single-button back is set once all children are filled.
            SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);
        }
        else if (Popup_Mode == Popup_Mode_Style.HUB_LOGIN_POPUP)
        {
            // The login frame is built only in these three game states. In any other state nothing
            // is cloned, but the two-button back style below is still applied.
            if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL
                || GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.SUB_MENU
                || GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FRIEND)
            {
                GameObject Popup_Hub_Login_Frame = Ui_Link.instance.m_Popup_Hub_Login_Frame;
                GameObject Popup_Notice_Hub_Login_Frame = UnityEngine.Object.Instantiate(Popup_Hub_Login_Frame, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
                Popup_Notice_Hub_Login_Frame.transform.parent = Popup_Frame.transform;
                Popup_Notice_Hub_Login_Frame.transform.localPosition = Popup_Hub_Login_Frame.gameObject.transform.localPosition;
                Popup_Notice_Hub_Login_Frame.transform.localScale = Popup_Hub_Login_Frame.gameObject.transform.localScale;
                Ui_Link.instance.Set_Popup_Card(Popup_Notice_Hub_Login_Frame);

                // The same inactive-inclusive walk as above. Here no sections are toggled and only
                // the four labels are filled.
                Transform[] Hub_Login_Popup_Trans = Popup_Notice_Hub_Login_Frame.GetComponentsInChildren<Transform>(true);

                foreach (Transform tem in Hub_Login_Popup_Trans)
                {
                    if (tem.name == "_title")
                    {
                        LocalizeManager.instance.SetLocalTextKey(tem.gameObject, String_Define.T_String.TB_HUB_LOGIN_TEXT);
                    }
                    if (tem.name == "Label_(info)")
                    {
                        // The hub login bonus is passed as a format argument both here and in
                        // "_result_gem" below, so both labels show the same amount.
                        LocalizeManager.instance.SetLocalTextKey(tem.gameObject, String_Define.T_String.TB_HUB_LOGIN_POPUP_TEXT, SettingManager.instance.m_iHubLoginBonus.ToString());
                    }
                    if (tem.name == "Label_(info)2")
                    {
                        LocalizeManager.instance.SetLocalTextKey(tem.gameObject, String_Define.T_String.TB_GUESTLOGIN_NOW_USER_PRESENT);
                    }
                    if (tem.name == "_result_gem")
                    {
                        LocalizeManager.instance.SetLocalTextKey(tem.gameObject, String_Define.T_String.TB_POPUP_REWARD_TEXT, SettingManager.instance.m_iHubLoginBonus.ToString());
                    }
                }
            }

            SetPopupBackStyle(POPUPBACKSTYLE.TWOBUTTON);
        }
        else
        {
            // Every mode not handled above uses the plain notice prefab.
            GameObject Popup_Notice_Info_Frame = Ui_Link.instance.m_Popup_Notice_Frame;
            GameObject Popup_Notice_Frame = UnityEngine.Object.Instantiate(Popup_Notice_Info_Frame, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
            Popup_Notice_Frame.transform.parent = Popup_Frame.transform;
            Popup_Notice_Frame.transform.localPosition = Popup_Notice_Info_Frame.gameObject.transform.localPosition;
            Popup_Notice_Frame.transform.localScale = Popup_Notice_Info_Frame.gameObject.transform.localScale;
            Ui_Link.instance.Set_Popup_Card(Popup_Notice_Frame);

            // lID is stored in the field so that SKILL_TAB_OPEN_LOW_LEVEL below, and any other
            // code reading m_long_Static_Number, can compare against it.
            m_long_Static_Number = lID;
            // Unlike the other two branches, the back style here is set before the children are
            // filled.
            SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);

            Transform[] tem = Popup_Notice_Frame.GetComponentsInChildren<Transform>(true);

            foreach (Transform temp in tem)
            {
                // In the story mode every child is checked by name, so the "_Title_Contents"
                // branch below never runs for it. All other modes act only on the child named
                // "_Title_Contents".
                if (Popup_Mode == Popup_Mode_Style.STORY_HERO_BATTLE_LOW_LEVEL)
                {
                    if (temp.name == "scenario_hero_wars")
                    {
                        temp.gameObject.SetActive(true);
                    }

                    // Hides the "Scale" child, shown for the other modes, in favour of the
                    // "scenario_hero_wars" child enabled just above.
                    if (temp.name == "Scale")
                    {
                        temp.gameObject.SetActive(false);
                    }
                    if (temp.name == "_info")
                    {
                        // The gate open level from SettingManager is passed as the text argument.
                        LocalizeManager.instance.SetLocalTextKey(temp.gameObject, String_Define.T_String.TB_STORY_HERO_BATTLE_LOW_LEVEL, SettingManager.instance.m_iGateOpen);
                    }
                }
                else if (temp.name == "_Title_Contents")
                {
                    // Each mode maps to one string key, and some pass an extra format value. A
                    // mode with no branch here leaves the title text as it is in the prefab.
                    if (Popup_Mode == Popup_Mode_Style.PVP_LOW_LEVEL)
                    {
                        LocalizeManager.instance.SetLocalTextKey(temp.gameObject, String_Define.T_String.TB_PVP_IN_LEVEL_LOW);

                    }
                    else if (Popup_Mode == Popup_Mode_Style.FRIEND_INVITE_REWARD)
                    {
                        LocalizeManager.instance.SetLocalTextKey(temp.gameObject, String_Define.T_String.TB_FRIEND_INVITE_REWARD);

                    }
                    else if (Popup_Mode == Popup_Mode_Style.FRIEND_NOT_FIND)
                    {
                        LocalizeManager.instance.SetLocalTextKey(temp.gameObject, String_Define.T_String.TB_FRIEND_NOT_FIND);
                    }
                    else if (Popup_Mode == Popup_Mode_Style.FRIEND_HAVE_FRIEND)
                    {
                        LocalizeManager.instance.SetLocalTextKey(temp.gameObject, String_Define.T_String.TB_FRIEND_HAVE_FRIEND);

                    }
                    else if (Popup_Mode == Popup_Mode_Style.FRIEND_ADD_USER_OVER)
                    {
                        LocalizeManager.instance.SetLocalTextKey(temp.gameObject, String_Define.T_String.TB_FRIEND_INVITE_MAX);

                    }
                    else if (Popup_Mode == Popup_Mode_Style.FRIEND_ADD_OTHER_OVER)
                    {
                        LocalizeManager.instance.SetLocalTextKey(temp.gameObject, String_Define.T_String.TB_FRIEND_USER_INVITE_MAX);

                    }

                    else if (Popup_Mode == Popup_Mode_Style.SLOT_PLUS_SUCCESS)
                    {
                        LocalizeManager.instance.SetLocalTextKey(temp.gameObject, String_Define.T_String.TB_SLOT_PLUS_SUCCESS);

                    }
                    else if (Popup_Mode == Popup_Mode_Style.COMING_SOON)
                    {
                        LocalizeManager.instance.SetLocalTextKey(temp.gameObject, String_Define.T_String.TB_COMING_SOON);

                    }
                    else if (Popup_Mode == Popup_Mode_Style.NO_MAKE_UNIT)
                    {
                        LocalizeManager.instance.SetLocalTextKey(temp.gameObject, String_Define.T_String.TB_NO_MAKE_UNIT);

                    }
                    else if (Popup_Mode == Popup_Mode_Style.NO_MAKE_UC_BUILDING)
                    {
                        LocalizeManager.instance.SetLocalTextKey(temp.gameObject, String_Define.T_String.TB_UC_NO_BUILDING);

                    }
                    else if (Popup_Mode == Popup_Mode_Style.FRIEND_FULL)
                    {
                        // Uses the same key as FRIEND_ADD_USER_OVER, but also passes the maximum
                        // friend count as an argument.
                        LocalizeManager.instance.SetLocalTextKey(temp.gameObject, String_Define.T_String.TB_FRIEND_INVITE_MAX, SettingManager.instance.m_iMaxFriendCnt);

                    }
                    else if (Popup_Mode == Popup_Mode_Style.NOT_OPEN_STAGE_NODE)
                    {
                        LocalizeManager.instance.SetLocalTextKey(temp.gameObject, String_Define.T_String.TB_STORY_NOT_OPEN_COMEING_SOON);

                    }
                    else if (Popup_Mode == Popup_Mode_Style.ITEM_SELL_CHECK)
                    {
                        LocalizeManager.instance.SetLocalTextKey(temp.gameObject, String_Define.T_String.TB_ITEM_SELL_CHECK_POPUP_TEXT);

                    }
                    else if (Popup_Mode == Popup_Mode_Style.RESET_NOTICE_INFO)
                    {
                        // The reset open value from SettingManager fills the text's argument.
                        LocalizeManager.instance.SetLocalTextKey(temp.gameObject, String_Define.T_String.TB_RESET_OPEN_TEXT, SettingManager.instance.m_iResetOpen);

                    }
                    else if (Popup_Mode == Popup_Mode_Style.ALL_GET_PRESENT_POST)
                    {
                        LocalizeManager.instance.SetLocalTextKey(temp.gameObject, String_Define.T_String.TB_PRESENT_ALL_GET);
                    }
                    else if (Popup_Mode == Popup_Mode_Style.FRIEND_INVITE_SUCCESS)
                    {
                        // Matches the first invite acknowledgement against the pending add-friend
                        // list by parsing each social UID string as a 64-bit number. A non-numeric
                        // UID makes Convert.ToInt64 throw.
                        List<C2SHub2Manager.FriendDataInfo> tempaddfriendlist = FriendManager.instance.GetAddCheckFriendList();
                        List<InvFriendPacket.InviteInfo> tempaddfriendAck = FriendManager.instance.GetInviteSuccessList();

                        // With no acknowledgements the title is not set. For example, with three
                        // acknowledgements, the first one's friend game ID is shown with "2", the
                        // number of other invites.
                        if (tempaddfriendAck.Count > 0)
                        {
                            for (int i = 0; i < tempaddfriendlist.Count; i++)
                            {
                                if (Convert.ToInt64(tempaddfriendlist[i].strSocialUID) == tempaddfriendAck[0].szInviteFriendUid)
                                {
                                    LocalizeManager.instance.SetLocalTextKey(temp.gameObject, String_Define.T_String.TB_FRIEND_INVITE_SUCCESS, tempaddfriendlist[i].strGameID, (tempaddfriendAck.Count - 1).ToString());
                                }
                            }
                        }
                    }
                    else if (Popup_Mode == Popup_Mode_Style.POST_GET_FRIEND_ACCEPT)
                    {
                        // Here lID is a mail id, matched against the post mail list.
                        List<MailManager.MailDto> tempaddfriendlist = MailManager.instance.GetPostMailList();

                        for (int i = 0; i < tempaddfriendlist.Count; i++)
                        {
                            if (tempaddfriendlist[i].iMailId == lID)
                            {
                                LocalizeManager.instance.SetLocalTextKey(temp.gameObject, String_Define.T_String.TB_FRIEND_INVITE_ACCPTE, tempaddfriendlist[i].szNickname);
                                // Sends a server push with code 20002 to the user who sent the
                                // matched mail. This happens as a side effect of filling the text.
                                ServerPushPacket.instance.ServerPushSendPacket(20002, tempaddfriendlist[i].iFromUserId);
                                // Stops after the first matching mail, so the text is set and the
                                // push is sent at most once for each "_Title_Contents" child.
                                break;
                            }
                        }
                    }
                    else if (Popup_Mode == Popup_Mode_Style.SKILL_SELECT_SAVE)
                    {
                        LocalizeManager.instance.SetLocalTextKey(temp.gameObject, String_Define.T_String.TB_SUB_UNIT);
                    }
                    else if (Popup_Mode == Popup_Mode_Style.SKILL_UP_OPEN_LOW_LEVEL)
                    {
                        // The mastery level setting is a ';'-separated string, and the first entry
                        // is used here. For example, "10;20;30" shows "10".
                        string tempchar = SettingManager.instance.m_iMasteryPossibleLv;
                        string[] tempvalue = tempchar.Split(new Char[] { ';' });
                        LocalizeManager.instance.SetLocalTextKey(temp.gameObject, String_Define.T_String.TB_SKILL_LOW_LEVEL, tempvalue[0].ToString());
                    }
                    else if (Popup_Mode == Popup_Mode_Style.SKILL_POINT_RESET_NO_SKILL)
                    {
                        LocalizeManager.instance.SetLocalTextKey(temp.gameObject, String_Define.T_String.TB_SKILL_POINT_NOT_USE);
                    }
                    else if (Popup_Mode == Popup_Mode_Style.SKILL_SELECT_SAVE_NO_SELECT)
                    {
                        LocalizeManager.instance.SetLocalTextKey(temp.gameObject, String_Define.T_String.TB_SUB_BUILD);
                    }
                    else if (Popup_Mode == Popup_Mode_Style.SKILL_POINT_SHORTAGE)
                    {
                        LocalizeManager.instance.SetLocalTextKey(temp.gameObject, String_Define.T_String.TB_SKILL_POINT_SHORTAGE);
                    }
                    else if (Popup_Mode == Popup_Mode_Style.SKILL_BOUNT_UPGRADE_LOW_GEM)
                    {
                        LocalizeManager.instance.SetLocalTextKey(temp.gameObject, String_Define.T_String.TB_SKILL_PLUS_OPTION_LOW_GEM);
                    }
                    else if (Popup_Mode == Popup_Mode_Style.SKILL_BOUNT_UPGRADE_LOW_ITEM)
                    {
                        LocalizeManager.instance.SetLocalTextKey(temp.gameObject, String_Define.T_String.TB_SKILL_PLUS_OPTION_LOW_ITEM);
                    }
                    else if (Popup_Mode == Popup_Mode_Style.UC_EVOLVE_ITEM_SHORTAGE)
                    {
                        LocalizeManager.instance.SetLocalTextKey(temp.gameObject, String_Define.T_String.TB_UC_EVOLVE_ITEM_SHORTAGE);
                    }
                    else if (Popup_Mode == Popup_Mode_Style.UC_EVOLVE_LEVEL_SHORTAGE)
                    {
                        LocalizeManager.instance.SetLocalTextKey(temp.gameObject, String_Define.T_String.TB_UC_EVOLVE_LOW_LEVEL);
                    }
                    else if (Popup_Mode == Popup_Mode_Style.RANK_SHOP_CONNECT_FAIL)
                    {
                        LocalizeManager.instance.SetLocalTextKey(temp.gameObject, String_Define.T_String.TB_RANSHOP_CONNECT_FAIL);
                    }
                    else if (Popup_Mode == Popup_Mode_Style.RANK_SHOP_REFRESH)
                    {
                        // This mode reuses the coming-soon text.
                        LocalizeManager.instance.SetLocalTextKey(temp.gameObject, String_Define.T_String.TB_COMING_SOON);
                    }
                    else if (Popup_Mode == Popup_Mode_Style.RANKINGREWARD_TAREN)
                    {
                        // Here lID is passed as the format argument, not as an id to look up.
                        LocalizeManager.instance.SetLocalTextKey(temp.gameObject, String_Define.T_String.TB_RANKINGREWARD_TARENARENA, lID);
                    }
                    else if (Popup_Mode == Popup_Mode_Style.RANKINGREWARD_LORENSIA)
                    {
                        LocalizeManager.instance.SetLocalTextKey(temp.gameObject, String_Define.T_String.TB_RANKINGREWARD_LORENSIA, lID);
                    }
                    else if (Popup_Mode == Popup_Mode_Style.RANKINGREWARD_ALREADY)
                    {
                        LocalizeManager.instance.SetLocalTextKey(temp.gameObject, String_Define.T_String.TB_RANKINGREWARD_ALREADY);
                    }
                    else if (Popup_Mode == Popup_Mode_Style.RANKINGREWARDING)
                    {
                        LocalizeManager.instance.SetLocalTextKey(temp.gameObject, String_Define.T_String.TB_RANKINGREWARDING);
                    }
                    else if (Popup_Mode == Popup_Mode_Style.FRIEND_ADD)
                    {
                        // Looks for the user first among recommended friends, then in the last
                        // search result. A match in the search result sets the text again.
                        List<FriendManager.SearchUserDto> tempuseraccont = FriendManager.instance.GetRecomFriendList();

                        for (int i = 0; i < tempuseraccont.Count; i++)
                        {
                            if (tempuseraccont[i].iUserId == lID)
                            {
                                LocalizeManager.instance.SetLocalTextKey(temp.gameObject, String_Define.T_String.TB_FRIEND_INVITE_SEND_TEXT, tempuseraccont[i].szNickname);
                                break;
                            }
                        }

                        FriendManager.SearchUserDto tempsearchuser = FriendManager.instance.GetSearchFriendInfo();

                        if (tempsearchuser.iUserId == lID)
                        {
                            LocalizeManager.instance.SetLocalTextKey(temp.gameObject, String_Define.T_String.TB_FRIEND_INVITE_SEND_TEXT, tempsearchuser.szNickname);
                            // This break leaves the loop over child transforms, so once the search
                            // result matches, no later child of the frame is visited.
                            break;
                        }
                    }
                    else if (Popup_Mode == Popup_Mode_Style.SKILL_TAB_OPEN_LOW_LEVEL)
                    {
                        // Reads the same ';'-separated setting as SKILL_UP_OPEN_LOW_LEVEL, but
                        // uses entries 1 and 2. The string needs at least three entries, or the
                        // indexing below throws.
                        string tempchar = SettingManager.instance.m_iMasteryPossibleLv;
                        string[] tempvalue = tempchar.Split(new Char[] { ';' });

                        // Compares the stored id with entry 2 for the unit text and entry 1 for
                        // the hero text. For example, with "10;20;30", an id of 30 gives the unit
                        // text with "30" and an id of 20 gives the hero text. If both entries are
                        // equal, the hero text, set second, wins.
                        if (m_long_Static_Number == Convert.ToInt32(tempvalue[2]))
                        {
                            LocalizeManager.instance.SetLocalTextKey(temp.gameObject, String_Define.T_String.TB_SKILL_LEVEL_LOW_UNIT, tempvalue[2].ToString());
                        }

                        if (m_long_Static_Number == Convert.ToInt32(tempvalue[1]))
                        {
                            LocalizeManager.instance.SetLocalTextKey(temp.gameObject, String_Define.T_String.TB_SKILL_LEVEL_LOW_HERO, tempvalue[1].ToString());
                        }
                    }
                    else if (Popup_Mode == Popup_Mode_Style.FIREND_PRESENT_SEND_SUCCESS)
                    {
                        LocalizeManager.instance.SetLocalTextKey(temp.gameObject, String_Define.T_String.TB_FRIEND_PRESENT_SEND_SUCCESS);
                    }
                    else if (Popup_Mode == Popup_Mode_Style.PRESENT_GET)
                    {
                        // An id of 0 means all gifts, shown with a fixed English string instead of
                        // a localized key.
                        if (lID == 0)
                        {
                            temp.GetComponent<UILabel>().text = "All gifts received";
                        }
                        else
                        {
                            // Otherwise the id is a mail id in the present mail list. Each
                            // matching mail writes the label from its reward type.
                            List<MailManager.MailDto> tempaddfriendlist = MailManager.instance.GetPresentMailList();

                            for (int i = 0; i < tempaddfriendlist.Count; i++)
                            {
                                if (tempaddfriendlist[i].iMailId == lID)
                                {
                                    #region

                                    // Each reward type picks a label key and an amount field, and
                                    // these fill the present text's two format arguments. For
                                    // example, a coin reward of 500 passes the coin label and
                                    // "+500". The type checks are separate ifs, but a single value
                                    // matches at most one of them, and an unlisted type leaves the
                                    // label as it is.
                                    if (tempaddfriendlist[i].reward.iRewardType == 1)
                                    {
                                        string tempstr = string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_PRESENT_GET_TEXT), LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_COIN), ("+" + tempaddfriendlist[i].reward.iCoin.ToString()));
                                        temp.GetComponent<UILabel>().text = tempstr;
                                        LocalizeManager.instance.SetLaocalizeFont(temp.gameObject);
                                    }
                                    if (tempaddfriendlist[i].reward.iRewardType == 2)
                                    {
                                        string tempstr = string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_PRESENT_GET_TEXT), LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_GEM), ("+" + tempaddfriendlist[i].reward.iGem.ToString()));
                                        temp.GetComponent<UILabel>().text = tempstr;
                                        LocalizeManager.instance.SetLaocalizeFont(temp.gameObject);

                                    }

                                    if (tempaddfriendlist[i].reward.iRewardType == 11)
                                    {
                                        string tempstr = string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_PRESENT_GET_TEXT), LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MONTH_JEWEL_FRIENDPOINT), ("+" + tempaddfriendlist[i].reward.iFriendshipPoint.ToString()));
                                        temp.GetComponent<UILabel>().text = tempstr;
                                        LocalizeManager.instance.SetLaocalizeFont(temp.gameObject);
                                    }


                                    if (tempaddfriendlist[i].reward.iRewardType == 3)
                                    {
                                        string tempstr = string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_PRESENT_GET_TEXT), LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MENU_MANA), ("+" + tempaddfriendlist[i].reward.iMana.ToString()));
                                        temp.GetComponent<UILabel>().text = tempstr;
                                        LocalizeManager.instance.SetLaocalizeFont(temp.gameObject);
                                    }
                                    if (tempaddfriendlist[i].reward.iRewardType == 10)
                                    {
                                        string tempstr = string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_PRESENT_GET_TEXT), LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_MONTH_JEWEL_COUPON), ("+" + tempaddfriendlist[i].reward.iCoupon.ToString()));
                                        temp.GetComponent<UILabel>().text = tempstr;
                                        LocalizeManager.instance.SetLaocalizeFont(temp.gameObject);
                                    }
                                    if (tempaddfriendlist[i].reward.iRewardType == 4)
                                    {
                                        string tempstr = string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_PRESENT_GET_TEXT), LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_QUEST_REWARD_EXP), ("+" + tempaddfriendlist[i].reward.iExp.ToString()));
                                        temp.GetComponent<UILabel>().text = tempstr;
                                        LocalizeManager.instance.SetLaocalizeFont(temp.gameObject);
                                    }


                                    // Item rewards have no amount, so an empty string fills the
                                    // second argument and only the item name is shown.
                                    if (tempaddfriendlist[i].reward.iRewardType == 20)
                                    {
                                        // Item ids above the cut number in SettingManager are
                                        // named from the drop item cache, while lower ids are
                                        // named from the use-item table.
                                        if (tempaddfriendlist[i].reward.item.iStaticItemId > SettingManager.instance.m_ItemCutNumber)
                                        {
                                            ItemManager.DropItemTable temptable = ItemManager.instance.FindDropItemCacheInfo(tempaddfriendlist[i].reward.item.iStaticItemId);

                                            string tempstr = string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_PRESENT_GET_TEXT), temptable.szName, (string.Empty));
                                            temp.GetComponent<UILabel>().text = tempstr;
                                            LocalizeManager.instance.SetLaocalizeFont(temp.gameObject);
                                        }
                                        else
                                        {
                                            UseItemTable temptable = TableManager.instance.GetUseItemTableOnStaticId(tempaddfriendlist[i].reward.item.iStaticItemId);

                                            string tempstr = string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_PRESENT_GET_TEXT), temptable.szName, (string.Empty));
                                            temp.GetComponent<UILabel>().text = tempstr;
                                            LocalizeManager.instance.SetLaocalizeFont(temp.gameObject);
                                        }
                                    }

                                    if (tempaddfriendlist[i].reward.iRewardType == 21)
                                    {
                                        // Unit rewards are named from the unit table, passing null
                                        // as the lookup's second argument.
                                        UnitTable temptable = TableManager.instance.GetUnitTableOnStaticId(tempaddfriendlist[i].reward.unit.iStaticUnitId, null);

                                        string tempstr = string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_PRESENT_GET_TEXT), temptable.szName, (string.Empty));
                                        temp.GetComponent<UILabel>().text = tempstr;
                                        LocalizeManager.instance.SetLaocalizeFont(temp.gameObject);
                                    }
                                    #endregion
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
