/*
 * Builds a "moving case" info popup for a unit or hero card: it instantiates a frame prefab under
 * the shared popup container, clones the tapped card into it, places the frame and its tween by
 * mode, then fills an info panel prefab with tooltip or sell text. Popup_Mode drives almost every
 * branch: which buttons are destroyed or relabeled, whether the title shows, and which tooltip
 * text the info label gets. UnitInfo and User_ID are stored in m_Popup_Unit_Info and
 * m_Popup_Unit_UserID before SetModeStyle runs, so later popup handlers can read them. Both passes
 * find their targets by exact child object names, so renaming a child in the prefabs quietly skips
 * its branch.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

public partial class Popup_UI_Controller : MonoBehaviour 
{
	/// <summary>
	/// obj is the card to copy and must have a parent, since its parent and local position are
	/// read. UnitInfo is dereferenced in the delete modes and passed to the tooltip getters in most
	/// others. User_ID defaults to 0 when the caller gives none.
	/// </summary>
	public void Set_Unit_Popup(GameObject obj, Popup_Mode_Style Popup_Mode, ArmyManager.UnitDto UnitInfo, long User_ID = 0)
	{
        // The new popup is parented under this container from the Ui_Link singleton.
        GameObject kContent = Ui_Link.instance.m_Popup_Move_Frame;
        GameObject Tutorial_Ob_1 = Resources.Load("Prefab/UI_Prefrb/[POPUP]Popup/Popup/[Popup]moving_case/Popup_moving_case_Info") as GameObject;
        // Setting transform.parent keeps the world position, so the prefab's local position and
        // scale are copied back afterwards to keep its authored layout inside the container.
        GameObject Ob_1 = Instantiate(Tutorial_Ob_1, new Vector3(0,0,0.0001f), Quaternion.Euler(0,0,0.0001f)) as GameObject;
        Ob_1.transform.parent = kContent.transform ;
        Ob_1.transform.localPosition = Tutorial_Ob_1.gameObject.transform.localPosition ;
        Ob_1.transform.localScale = Tutorial_Ob_1.gameObject.transform.localScale ;
        // Registers the new popup with AndroidBackBtnManager before its contents are built.
        AndroidBackBtnManager.instance.SetParentObj(Ob_1);
        SetPopupBackStyle(POPUPBACKSTYLE.MOVINGBUTTON);
        // This array is a snapshot taken before the card clone is added, so the clone's own
        // children are not visited by this loop. Inactive children are not included, because
        // GetComponentsInChildren skips them by default.
        Transform[] target = Ob_1.GetComponentsInChildren<Transform>();
        foreach(Transform tar in target)
        {
            if(tar.name == "PopUp_moving_case")
            {
                // The clone is first parented to the original card's parent with the same local
                // position, so it overlaps the original exactly. Reparenting it to the moving case
                // then keeps that world position, which makes its new localPosition the card's
                // offset from the case.
                GameObject Temp_Card = Instantiate(obj, new Vector3(0,0,0.0001f), Quaternion.Euler(0,0,0.0001f)) as GameObject;
                Temp_Card.transform.parent = obj.transform.parent ;
                Temp_Card.transform.localPosition = obj.gameObject.transform.localPosition ;
                Temp_Card.transform.localScale = new Vector3(1,1,1) ;
                Temp_Card.transform.parent = tar.transform;
                Temp_Card.name = "Temp_Card";
                // Strips tutorial markers and the info icon from the copy and disables its _Script
                // child. Destroy is deferred to the end of the frame, so the array stays valid
                // while the loop continues.
                Transform[] Temps = Temp_Card.GetComponentsInChildren<Transform>();
                foreach(Transform Temp in Temps)
                {
                    if(Temp.name == "tutorial_point(Clone)")
                    {
                        Destroy(Temp.gameObject);
                    }
                    if (Temp.name == "tutorial_point_black(Clone)")
                    {
                        Destroy(Temp.gameObject);
                    }
                    if (Temp.name == "icon_info")
                    {
                        Destroy(Temp.gameObject);
                    }
                    if (Temp.name == "_Script")
                    {
                        Temp.gameObject.SetActive(false);
                    }
                }

                //------------------------[[위치 잡아주기]]------------------------
                tar.gameObject.GetComponent<TweenPosition>().from = new Vector3(Temp_Card.gameObject.transform.localPosition.x,Temp_Card.gameObject.transform.localPosition.y,tar.transform.localPosition.z) ;
                // The tween starts at the card's offset and keeps the case's own z, so the case
                // slides out from where the card sat. For unit make and setting modes and the
                // alliance and arena equip modes, the end x is forced to -305, while y and z come
                // from the prefab.
                if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UNIT_MAKE_INFO || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.NO_HAVE_MAKE_UNIT || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UNIT_SETTING_INFO ||
                    Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ALLIANCE_EQUIP || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ALLIANCE_UNEQUIP || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ARENA_ALLIANCE_EQUIP ||
                    Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ARENA_ALLIANCE_UNEQUIP || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ARENA_ADVENTURE_EQUIP || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ARENA_ADVENTURE_UNEQUIP)
                {
                    Vector3 Save_to_1 = tar.gameObject.GetComponent<TweenPosition>().to;
                    tar.gameObject.GetComponent<TweenPosition>().to = new Vector3(-305,Save_to_1.y,Save_to_1.z) ;
                }
                // Resetting the card to the case's origin happens only after its offset has been
                // captured as the tween start. Doing it earlier would make the tween start at
                // zero.
                Temp_Card.transform.localPosition = new Vector3(0,0,0);
                Temp_Card.transform.localScale = new Vector3(1,1,1) ;
            }
            // Matches a child with this exact name. The instantiated root carries Unity's
            // "(Clone)" suffix, so the root itself is not this object.
            if (tar.name == "Popup_moving_case_Info")
            {
                // The x offset depends on mode: 135 for make and setting, 140 for hero info and
                // delete, and 130 for unit delete, inventory and the setting or arena info modes.
                // Modes not listed keep the prefab position.
                if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UNIT_MAKE_INFO || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.NO_HAVE_MAKE_UNIT || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UNIT_SETTING_INFO)
                {
                    tar.transform.localPosition = new Vector3(135,40,-200);
                }
                if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.HERO_INFO || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.HERO_DELETE)
                {
                    tar.transform.localPosition = new Vector3(140, 40, -200);
                }
                if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UNIT_DELETE || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UNIT_INVEN_INFO 
                    || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.SETTING_FRIEND_INFO || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.SETTING_HERO_INFO
                    || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.SETTING_ARENA_INFO || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.SETTING_ARENA_HERO_INFO
                    || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.SETTING_ARENA_SECOND_HERO_INFO)
                {
                    tar.transform.localPosition = new Vector3(130,40,-200);
                }
            }
        }
        // The popup is handed to Ui_Link first. The unit data and user ID are then stored before
        // SetModeStyle so that mode setup can see them.
        Ui_Link.instance.Set_Popup_Card(Ob_1) ;
        m_Popup_Unit_Info = UnitInfo ;
        m_Popup_Unit_UserID = User_ID ;
        SetModeStyle(Popup_Mode);

        //----[[ Info 변경부분 ]]-----------------------------------------------------------------------------
        GameObject Info_Ob_1;
        // Delete modes get the sell panel. Every other mode, listed or not, loads 00_Info_scroll,
        // because both remaining branches load the same prefab.
        if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UNIT_DELETE || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.HERO_DELETE)
        {
            Info_Ob_1 = Resources.Load("Prefab/UI_Prefrb/[POPUP]Popup/Popup/[Popup]moving_case/03_Soldier_sell") as GameObject;
        }
        else if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.INVEN_UNIT_EQUIP || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.INVEN_UNIT_UNEQUIP ||
            Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ALLIANCE_UNEQUIP || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ALLIANCE_EQUIP ||
                 Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ARENA_ALLIANCE_EQUIP || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ARENA_ALLIANCE_UNEQUIP ||
                 Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ARENA_ADVENTURE_EQUIP || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ARENA_ADVENTURE_UNEQUIP ||
            Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UNIT_UNCHECK || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.NO_HAVE_MAKE_UNIT || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UNIT_MAKE_INFO ||
            Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UNIT_INVEN_INFO || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UNIT_SETTING_INFO || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.HERO_INFO ||
            Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.SETTING_FRIEND_INFO ||
            Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.SETTING_HERO_INFO ||
            Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.SETTING_ARENA_HERO_INFO || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.SETTING_ARENA_INFO ||
            Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.SETTING_ARENA_SECOND_HERO_INFO)

        {
            Info_Ob_1 = Resources.Load("Prefab/UI_Prefrb/[POPUP]Popup/Popup/[Popup]moving_case/00_Info_scroll") as GameObject;
        }
        else
        {
            Info_Ob_1 = Resources.Load("Prefab/UI_Prefrb/[POPUP]Popup/Popup/[Popup]moving_case/00_Info_scroll") as GameObject;
        }

        // A fresh snapshot now includes the card clone's children. Objects destroyed in the first
        // pass still appear here until the frame ends.
        Transform[] target_1 = Ob_1.GetComponentsInChildren<Transform>() ;
        foreach(Transform tar in target_1)
        {
            // These modes remove the remove and sell buttons. The equip, unequip, hero and
            // inventory modes have no use for them.
            if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.INVEN_UNIT_EQUIP || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.INVEN_UNIT_UNEQUIP ||
                Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UNIT_DELETE || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.HERO_DELETE ||
                Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ALLIANCE_EQUIP || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ALLIANCE_UNEQUIP ||
                Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ARENA_ALLIANCE_EQUIP || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ARENA_ALLIANCE_UNEQUIP ||
                Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ARENA_ADVENTURE_EQUIP || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ARENA_ADVENTURE_UNEQUIP ||
                Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.HERO_INFO || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UNIT_INVEN_INFO)
            {
                if (tar.name == "bt_Remove")
                {
                    Destroy(tar.gameObject);
                }
                if (tar.name == "bt_sell")
                {
                    Destroy(tar.gameObject);
                }
            }


            // For view-only modes the OK button is destroyed outright, leaving the popup with no
            // confirm action.
            if (tar.name == "bt_OK")
            {
                if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.NO_HAVE_MAKE_UNIT || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ALLIANCE_UNEQUIP || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UNIT_MAKE_INFO
                    || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.HERO_INFO || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UNIT_INVEN_INFO
                    || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UNIT_SETTING_INFO || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.SETTING_FRIEND_INFO
                    || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.SETTING_HERO_INFO || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.SETTING_ARENA_INFO
                    || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.SETTING_ARENA_HERO_INFO || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.SETTING_ARENA_SECOND_HERO_INFO)
                {
                    Destroy(tar.gameObject);
                }
                if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.INVEN_UNIT_EQUIP)
                {
                    // Counts occupied equip slots. The count starts at 1 and index 0 is never
                    // checked. Slots with iStaticUnitId > -1 add one. For example, slots 1 and 2
                    // filled and slot 3 at -1 gives 3, which removes OK. A single filled slot
                    // gives 2, and OK stays.
                    List<Total_Scroll_Manager.EquipUnitSlot> EquipUnitList = Total_Scroll_Manager.instance.GetUnitEquipList();
                    int UnitCount = 1;
                    for (int j = 1; j < EquipUnitList.Count; j++)
                    {
                        if (EquipUnitList[j].UnitInfo.iStaticUnitId > -1)
                        {
                            UnitCount++;
                        }
                    }
                    if (UnitCount >= 3)
                    {
                        Destroy(tar.gameObject);
                    }
                }
            }
            // The OK label gets an equip, unequip or sell localization key by mode. Other modes
            // keep the prefab text.
            if (tar.name == "_OK_text")
            {
                if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.INVEN_UNIT_EQUIP || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ALLIANCE_EQUIP ||
                    Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ARENA_ALLIANCE_EQUIP || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ARENA_ADVENTURE_EQUIP)
                {
                    LocalizeManager.instance.SetLocalTextKey(tar.gameObject, String_Define.T_String.TB_BUTTON_EQUIP);
                }
                if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.INVEN_UNIT_UNEQUIP || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ALLIANCE_UNEQUIP ||
                    Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ITEM_UNEQUIP || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ARENA_ALLIANCE_UNEQUIP ||
                    Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ARENA_ADVENTURE_UNEQUIP)
                {
                    LocalizeManager.instance.SetLocalTextKey(tar.gameObject, String_Define.T_String.TB_BUTTON_UNEQUIP);
                }
                if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UNIT_DELETE || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.HERO_DELETE)
                {
                    LocalizeManager.instance.SetLocalTextKey(tar.gameObject, String_Define.T_String.TB_POPUP_BUILD_SELL_SUBJECT);
                }
            }
            // SetActiveRecursively(false) deactivates the title object and all its descendants for
            // every listed mode. Only the modes left out keep a visible title.
            if (tar.name == "_OK_title")
            {
                if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.INVEN_UNIT_EQUIP || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.INVEN_UNIT_UNEQUIP ||
                    Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ALLIANCE_EQUIP || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ALLIANCE_UNEQUIP ||
                    Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UNIT_MAKE_INFO || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UNIT_INVEN_INFO ||
                    Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UNIT_SETTING_INFO || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.SETTING_ARENA_INFO ||
                    Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.HERO_INFO || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.SETTING_HERO_INFO ||
                    Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UNIT_DELETE || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.HERO_DELETE ||
                    Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.SETTING_FRIEND_INFO || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.SETTING_ARENA_HERO_INFO ||
                    Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.SETTING_ARENA_SECOND_HERO_INFO || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ARENA_ALLIANCE_EQUIP ||
                    Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ARENA_ALLIANCE_UNEQUIP ||
                    Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ARENA_ADVENTURE_EQUIP || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ARENA_ADVENTURE_UNEQUIP)
                {
                    tar.gameObject.SetActiveRecursively(false);
                }
            }
            // The info panel is instantiated under Pop_Info with the prefab's local layout. Its
            // transforms are then scanned once, and each mode branch fills only the children whose
            // names it matches.
            if (tar.name == "Pop_Info")
            {

                GameObject Info_Ob = Instantiate(Info_Ob_1, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
                Info_Ob.transform.parent = tar.transform;
                Info_Ob.transform.localPosition = Info_Ob_1.gameObject.transform.localPosition;
                Info_Ob.transform.localScale = Info_Ob_1.gameObject.transform.localScale;
                Transform[] target_ = Info_Ob.GetComponentsInChildren<Transform>();
                foreach (Transform tar_ in target_)
                {
                    if (tar_.name == "Info_scroll")
                    {
                        // Uses the legacy animation accessor to fade the panel in. This needs an
                        // Animation component holding that clip on Info_scroll.
                        tar_.animation.Play("FadeIn_moving_case_W");
                    }

                    // Alliance and arena equip modes use the hero tooltip, even though the same
                    // UnitInfo feeds the unit tooltip in inventory modes.
                    if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ALLIANCE_EQUIP || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ALLIANCE_UNEQUIP ||
                        Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ARENA_ALLIANCE_EQUIP || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ARENA_ALLIANCE_UNEQUIP ||
                        Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ARENA_ADVENTURE_EQUIP || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.ARENA_ADVENTURE_UNEQUIP)
                    {
                        if (tar_.name == "_text_(temp)")
                        {
                            tar_.GetComponent<UILabel>().text = Total_Scroll_Manager.instance.Get_Hero_Tooltip(UnitInfo);
                            LocalizeManager.instance.SetLaocalizeFont(tar_.gameObject);
                        }

                    }
                    else if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.INVEN_UNIT_EQUIP || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.INVEN_UNIT_UNEQUIP)
                    {
                        if (tar_.name == "_text_(temp)")
                        {
                            // The inventory equip and unequip modes call the unit tooltip with
                            // flags false and true. The make modes below pass different flag
                            // pairs.
                            tar_.GetComponent<UILabel>().text = Total_Scroll_Manager.instance.Get_Unit_Tooltip(UnitInfo, false, true);
                            LocalizeManager.instance.SetLaocalizeFont(tar_.gameObject);
                        }
                    }
                    else if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.HERO_INFO || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.SETTING_FRIEND_INFO
                        || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.SETTING_HERO_INFO || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.SETTING_ARENA_INFO
                        || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.SETTING_ARENA_HERO_INFO || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.SETTING_ARENA_SECOND_HERO_INFO)
                    {
                        if (tar_.name == "_text_(temp)")
                        {
                            tar_.GetComponent<UILabel>().text = Total_Scroll_Manager.instance.Get_Hero_Tooltip(UnitInfo);
                            LocalizeManager.instance.SetLaocalizeFont(tar_.gameObject);
                        }
                    }
                    else if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UNIT_DELETE || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.HERO_DELETE)
                    {
                        if (tar_.name == "_text_(info2)")
                        {
                            // The static unit table row supplies the display name that is inserted
                            // into the sell message. The message key is chosen by whether the mode
                            // is unit delete or hero delete.
                            UnitTable tab = TableManager.instance.GetUnitTableOnStaticId(UnitInfo.iStaticUnitId);
                            if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UNIT_DELETE)
                            {
                                LocalizeManager.instance.SetLocalTextKey(tar_.gameObject, String_Define.T_String.TB_SELL_UNIT, tab.szName);
                            }
                            if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.HERO_DELETE)
                            {
                                LocalizeManager.instance.SetLocalTextKey(tar_.gameObject, String_Define.T_String.TB_SELL_HERO, tab.szName);
                            }
                        }
                        if (tar_.name == "_use_coin")
                        {
                            // The sell price comes from the table row's iSellCoin. It is written
                            // as a plain number string, then given the localized font.
                            UnitTable tab1 = TableManager.instance.GetUnitTableOnStaticId(UnitInfo.iStaticUnitId);
                            if (tab1.bHero == 1)
                            {
                                // 한명만 판매다.
                                tar_.GetComponent<UILabel>().text = tab1.iSellCoin.ToString();
                                LocalizeManager.instance.SetLaocalizeFont(tar_.gameObject);
                            }
                            else
                            {
                                // A non-hero stack sells as a whole. For example, iSellCoin 50
                                // with iUnitNumber 4 shows 200.
                                tar_.GetComponent<UILabel>().text = (tab1.iSellCoin * UnitInfo.iUnitNumber).ToString();
                                LocalizeManager.instance.SetLaocalizeFont(tar_.gameObject);
                            }
                        }
                    }
                    else if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UNIT_MAKE_INFO || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UNIT_INVEN_INFO
                        || Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.UNIT_SETTING_INFO)
                    {
                        // The unit tooltip is used with both flags false for make, inventory and
                        // setting info.
                        if (tar_.name == "_text_(temp)")
                        {
                            tar_.GetComponent<UILabel>().text = Total_Scroll_Manager.instance.Get_Unit_Tooltip(UnitInfo, false, false);
                        }
                        // Unlike the other branches, this font call sits outside the name check,
                        // so it runs on every transform in the info panel.
                        LocalizeManager.instance.SetLaocalizeFont(tar_.gameObject);
                    }
                    else if (Popup_Mode == Popup_UI_Controller.Popup_Mode_Style.NO_HAVE_MAKE_UNIT)
                    {
                        // NO_HAVE_MAKE_UNIT differs from the make modes only by passing true as
                        // the tooltip's first flag. Its font call also runs on every transform in
                        // the panel.
                        if (tar_.name == "_text_(temp)")
                        {
                            tar_.GetComponent<UILabel>().text = Total_Scroll_Manager.instance.Get_Unit_Tooltip(UnitInfo, true, false);
                        }
                        LocalizeManager.instance.SetLaocalizeFont(tar_.gameObject);
                    }
                }
            }
        }
	}
}
