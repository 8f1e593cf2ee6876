/*
 * Builds the NGUI scroll lists for the friend list, friend invites, recommended friends, friend
 * units, help pages, and the present and mail boxes. Most builders first reset or hide the current
 * panel and turn on their own frame. They then clone a prefab card for each data entry, place it
 * in a grid and bind its UIDragPanelContents to the frame's UIPanel. Each card goes into the
 * shared m_Card_Array, and some builders pass that array and the full data list to a grid
 * component. The builders that show a list enable dragging only when the list is longer than a set
 * count. Several also set FriendManager's scroll loading flag once their cards exist.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class Total_Scroll_Manager : MonoBehaviour
{
	/// <summary>
	/// Shows the friend list with the owner entries first and the rest newest login first. Only the
	/// first ten entries get cards.
	/// </summary>
	public void Create_Friend_List_Scroll_Frame()
	{
		// Hides the other panels before this frame is shown, so only one list is visible at a
		// time.
		Hide_Panel();
		m_obj_Game_Friend_Scroll_Frame.gameObject.SetActive(true);

		// Owner entries are added first, in their original list order, because the sort below
		// reorders the source list.
		List<FriendManager.FriendDto> sorted_friend_list = new List<FriendManager.FriendDto>();
		List<FriendManager.FriendDto> friend_list = FriendManager.instance.GetFriendList();
		int iCardCount = 0;

		// 1. get owner
		for (int i = 0; i < friend_list.Count; ++i)
			if (friend_list[i].bOwner == true)
				sorted_friend_list.Add(friend_list[i]);

		// 2. sort rest by login date time
		friend_list.Sort(delegate(FriendManager.FriendDto m1, FriendManager.FriendDto m2)
		                 {
			// Comparing m2 to m1 gives descending order, so logins at 100 and 200 come out as 200
			// then 100.
			return m2.iLastLoginDateTime.CompareTo(m1.iLastLoginDateTime);
		});

		// 3. merge
		for (int i = 0; i < friend_list.Count; ++i)
			if (friend_list[i].bOwner == false)
				sorted_friend_list.Add(friend_list[i]);

		// At most ten cards are cloned. For example, 14 friends give cards for indices 0 to 9,
		// while the grid below still receives all 14 entries.
		int iCount = sorted_friend_list.Count;
		if(iCount > 10)
		{
			iCount = 10;
		}
		
		for(int i = 0; i < iCount; i++)
		{
			// Cards stack downward 135 units apart, so the fourth card (iCardCount 3) sits at y =
			// -405.
			Vector3 vPos = new Vector3((float)(0), (float)(iCardCount * -135), (float)(0));
			
			GameObject goCard = Instantiate(r_FriendList_Scroll_Item, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
			// The card is parented before its local position and scale are set, so those values
			// are relative to the grid.
			goCard.transform.parent = m_obj_Game_Friend_Scroll_Grid.transform;
			goCard.transform.localPosition = vPos;
			goCard.transform.localScale = new Vector3(1, 1, 1);
			// Binding the card to the frame's panel lets a drag that starts on the card scroll the
			// panel.
			goCard.GetComponent<UIDragPanelContents>().panel = m_obj_Game_Friend_Scroll_Frame.GetComponent<UIPanel>();
			goCard.GetComponent<Friend_Card>().SetFriendInfo(sorted_friend_list[i]);
			
			++iCardCount;
			m_Card_Array.Add(goCard);
		}
		
		// The grid gets both the cloned cards and the full sorted list, so it holds more entries
		// than there are cards.
		m_obj_Game_Friend_Scroll_Grid.GetComponent<Friend_Scroll_Grid>().SetArray(m_Card_Array);
		m_obj_Game_Friend_Scroll_Grid.GetComponent<Friend_Scroll_Grid>().FriendSetting(sorted_friend_list);

		// Dragging is turned on only when the whole list, not the capped card count, is longer
		// than m_iScroll_Drag_Enable_Count.
		if(sorted_friend_list.Count > m_iScroll_Drag_Enable_Count)
		{
			m_obj_Game_Friend_Scroll_Frame.GetComponent<UIDraggablePanel>().enabled = true;
		}
		else
		{
			m_obj_Game_Friend_Scroll_Frame.GetComponent<UIDraggablePanel>().enabled = false;
		}

        FriendManager.instance.SetFriendScorllLoadingFlag(true);
	}

	/// <summary>
	/// Shows the invitable friends, excluding anyone already invited, three per card, next to a
	/// list of invite reward cards.
	/// </summary>
	public void Create_Friend_Invite_Scroll_Frame()
	{
        Game_Ui_Controller.instance.Reset_Friend_Scroll();

		// Passing true to GetComponentsInChildren also returns inactive children, so the labels
		// are found even while their frame is hidden.
		Transform[] ChildList = FriendManager.instance.FriendFrame_New().GetComponentsInChildren<Transform>(true);
		
		foreach(Transform child in ChildList)
		{
			if(child.name == "_info_invite")
			{
				child.GetComponent<UILabel>().text = FriendManager.instance.GetFriendInviteCount().iInviteCount.ToString();
			}
			
			if(child.name == "_info_invite2")
			{
				LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_FRIEND_INVITE_COUNT_TEXT);
			}
		}

		Hide_Panel();
		m_obj_Friend_Invite_Frame.gameObject.SetActive(true);
		m_obj_Friend_Invite_Count_Frame.gameObject.SetActive(true);

		List<C2SHub2Manager.FriendDataInfo> listInviteFriendInfo = new List<C2SHub2Manager.FriendDataInfo>();
		List<C2SHub2Manager.FriendDataInfo> listQueryFriendInfo = C2SHub2Manager.instance.GetListQueryFriendInfo();
		List<FriendManager.InviteFriendDto> listInviteFriendUid = FriendManager.instance.GetFriendInviteList();

		// Keeps only the queried friends whose social UID matches no invited UID. This check
		// compares every pair, so its cost is the product of the two list sizes.
		for(int i = 0; i < listQueryFriendInfo.Count; ++i)
		{
			bool bInviteFriend = false;

			for(int j = 0; j < listInviteFriendUid.Count; ++j)
			{
				// Both UIDs are converted to Int64 and compared as numbers, so "007" and "7" count
				// as the same friend.
				if(System.Convert.ToInt64(listInviteFriendUid[j].szInviteFriendUid) == System.Convert.ToInt64(listQueryFriendInfo[i].strSocialUID))
					bInviteFriend = true;
			}

			if(!bInviteFriend)
				listInviteFriendInfo.Add(listQueryFriendInfo[i]);
		}
				
		int iCardCount = 0;
		
		// At most 21 entries are used, which fills seven cards of three.
		int iCount = listInviteFriendInfo.Count;
		if(iCount > 21)
		{
			iCount = 21;
		}
		
		// Each card takes the index of the first of its three entries. For example, eight entries
		// give cards at i = 0, 3 and 6, and the last card starts at entry 6.
		for(int i = 0; i < iCount; i+=3)
		{
			// Invite cards are spaced 180 units apart, using their own counter rather than i, so
			// they sit at 0, -180, -360 and so on.
			Vector3 vPos = new Vector3((float)(0), (float)(iCardCount * -180), (float)(0));
			
			GameObject goCard = Instantiate(r_Friend_Invite_Case_Scroll_Item, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
			goCard.transform.parent = m_obj_Friend_Invite_Grid.transform;
			goCard.transform.localPosition = vPos;
			goCard.transform.localScale = new Vector3(1, 1, 1);
			goCard.GetComponent<UIDragPanelContents>().panel = m_obj_Friend_Invite_Frame.GetComponent<UIPanel>();
			// The card gets the whole filtered list and its start index, and reads its own entries
			// from that list.
			goCard.GetComponent<Friend_Invite_Card>().SetFriendInviteInfo(listInviteFriendInfo, i);
			
			++iCardCount;
			m_Card_Array.Add(goCard);
		}
		
		m_obj_Friend_Invite_Grid.GetComponent<Friend_Invite_Scroll_Grid>().SetArray(m_Card_Array);
		m_obj_Friend_Invite_Grid.GetComponent<Friend_Invite_Scroll_Grid>().Friend_Invite_Setting(listInviteFriendInfo);
        
		// temp_array holds only the reward cards, so the reward grid does not see the invite cards
		// that m_Card_Array also holds.
		ArrayList temp_array = new ArrayList();

		List<FriendManager.InviteRewardDto> listInviteReward = FriendManager.instance.GetInviteRewardList();
		
		// At most eight reward cards are cloned, spaced 120 units apart.
		int iRewardCount = listInviteReward.Count;
		if(iRewardCount > 8)
		{
			iRewardCount = 8;
		}
		
		for(int i = 0; i < iRewardCount; i++)
		{
			Vector3 vPos = new Vector3((float)(0), (float)(i * -120), (float)(0));
			
			GameObject goCard = Instantiate(r_Friend_Invite_Reward_Scroll_Item, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
			goCard.transform.parent = m_obj_Friend_Invite_Count_Grid.transform;
			goCard.transform.localPosition = vPos;
			goCard.transform.localScale = new Vector3(1, 1, 1);
			goCard.GetComponent<UIDragPanelContents>().panel = m_obj_Friend_Invite_Count_Frame.GetComponent<UIPanel>();
			// Each reward card gets the current total invite count along with its reward entry.
			goCard.GetComponent<Friend_Invite_Reward_Card>().SetTotalInvite(FriendManager.instance.GetFriendInviteCount().iInviteCount);
			goCard.GetComponent<Friend_Invite_Reward_Card>().SetFriendRewardInfo(listInviteReward[i]);
			
			m_Card_Array.Add(goCard);
			
			temp_array.Add(goCard);
		}
		
		m_obj_Friend_Invite_Count_Grid.GetComponent<Friend_Invite_Reward_Scroll_Grid>().SetArray(temp_array);
		m_obj_Friend_Invite_Count_Grid.GetComponent<Friend_Invite_Reward_Scroll_Grid>().FriendRewardSetting(listInviteReward);

        FriendManager.instance.SetFriendScorllLoadingFlag(true);
	}

	/// <summary>
	/// Fills the recommended friend slots of the given find frame, reusing the invite card prefab.
	/// </summary>
	public void Create_Recom_Friend_Scroll_Frame(GameObject FriendFindFrame)
	{
		List<FriendManager.SearchUserDto> listRecomUser = FriendManager.instance.GetRecomFriendList();
		
		for(int i = 0; i < listRecomUser.Count; i++)
		{
			GameObject goCard = Instantiate(r_Friend_Invite_Card_Scroll_Item, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
			
			// Indices 0, 1 and 2 map to slots 1, 2 and 3. For any later index, this method sets no
			// parent for the card.
			if(i == 0)
			{
				goCard.transform.parent = FriendFindFrame.GetComponent<Friend_Find_Controller>().m_Recom_Friend_Slot1.transform;
			}
			else if(i == 1)
			{
				goCard.transform.parent = FriendFindFrame.GetComponent<Friend_Find_Controller>().m_Recom_Friend_Slot2.transform;
			}
			else if(i == 2)
			{
				goCard.transform.parent = FriendFindFrame.GetComponent<Friend_Find_Controller>().m_Recom_Friend_Slot3.transform;
			}
			
			// The clone takes the prefab's own local position and scale, so it keeps the prefab
			// layout inside its slot.
			goCard.transform.localPosition = r_Friend_Invite_Card_Scroll_Item.transform.localPosition;
			goCard.transform.localScale = r_Friend_Invite_Card_Scroll_Item.transform.localScale;
			
			goCard.GetComponent<Friend_Add_Button>().SetFriendInfo(listRecomUser[i]);
			
			// The card's child objects are switched so it shows a profile and an add control
			// instead of the invite options.
			Transform[] ChildList = goCard.GetComponentsInChildren<Transform>(true);
			
			foreach(Transform child in ChildList)
			{
				if(child.name == "1_SMS")
				{
					child.gameObject.SetActive(false);
				}
				
				if(child.name == "2_facebook")
				{
					child.gameObject.SetActive(false);
				}
				
				if(child.name == "3_more")
				{
					child.gameObject.SetActive(false);
				}
				
				if(child.name == "4_friend")
				{
					child.gameObject.SetActive(true);
				}
				
				if(child.name == "_id")
				{
					child.GetComponent<UILabel>().text = listRecomUser[i].szNickname;
				}
				
				if(child.name == "0_Profile")
				{
					child.gameObject.SetActive(true);
				}
				
				// "2_facebook" is also matched above, and both checks switch it off.
				if(child.name == "1_galrarex")
				{
					child.gameObject.SetActive(false);
				}
				
				if(child.name == "2_facebook")
				{
					child.gameObject.SetActive(false);
				}
				
				if(child.name == "3_add")
				{
					child.gameObject.SetActive(true);
				}

				
				if(child.name == "check_box")
				{
					child.gameObject.SetActive(false);
				}
				
				if(child.name == "User")
				{
                    // The user picture is set from the hub UID and inflow type.
                    ImageStreamManager.instance.SetFriendImage(child.gameObject, listRecomUser[i].hub_uid, listRecomUser[i].iInflowType);
				}
			}
			
			m_Card_Array.Add(goCard);
		}

        FriendManager.instance.SetFriendScorllLoadingFlag(true);
	}

	/// <summary>
	/// Builds a card for every friend, with no cap, showing the friend's picture, flag, name,
	/// level, equipped unit and time since last login.
	/// </summary>
	public void Create_Friend_Alliance_Scroll_Frame()
	{
		Hide_Panel();
		m_obj_Friend_Frame.gameObject.SetActive(true);

		// Both vectors are declared outside the loop, so each friend's lookup writes into the same
		// two values.
		Vector3 vScale = new Vector3(0,0,0);
		Vector3 vScale2 = new Vector3(0,0,0);

        List<FriendManager.FriendDto> friend_list = FriendManager.instance.GetFriendList();
        int iCardCount = 0;

		for(int i = 0; i < friend_list.Count; ++i)
		{
			Vector3 vPos = new Vector3((float)(0), (float)(iCardCount * -130), (float)(0));

			GameObject goCard = Instantiate(r_Alliance_Scroll_Item, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;

			int iLevel = friend_list[i].iUserLevel;
			long iHubUid = friend_list[i].hub_uid;
			int iInflowType = friend_list[i].iInflowType;
			string szCountry = friend_list[i].szCountry;
	
			// Looks up the unit table row for the friend's unit by converting its static id to an
			// int.
			UnitTable pcUnitTable = TableManager.instance.GetUnitTableOnStaticId(System.Convert.ToInt32(friend_list[i].unit.iStaticUnitId));

			bool bCheckSkinFile = false;

			// The scale prefab is cloned only to search its children for one named after the
			// unit's file, then destroyed at once.
			GameObject obj_card_full = Resources.Load("Prefab/UI_Card_(Balloon)/Card_Army_info/Card_Army_scale_info") as GameObject;

			GameObject goScale = Instantiate(obj_card_full, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0) )as GameObject;
			
			Transform[] ChildList2 = goScale.GetComponentsInChildren<Transform>(true);
			
			foreach(Transform child1 in ChildList2)
			{
				if(child1.name == pcUnitTable.szFileName)
				{
					bCheckSkinFile = true;
				}
			}

			Destroy(goScale);

			if(bCheckSkinFile)
			{
				// The prefab is cloned again to read that child's offsets. Its local x and y go
				// into vScale, and its z goes into both components of vScale2.
				GameObject obj_card_full2 = Resources.Load("Prefab/UI_Card_(Balloon)/Card_Army_info/Card_Army_scale_info") as GameObject;
				
				GameObject goScale2 = Instantiate(obj_card_full2, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0) )as GameObject;
				
				Transform[] ChildList3 = goScale2.GetComponentsInChildren<Transform>(true);
				
				foreach(Transform child2 in ChildList3)
				{
					if(child2.name == pcUnitTable.szFileName)
					{
						vScale.x = child2.transform.localPosition.x;
						vScale.y = child2.transform.localPosition.y;
						
						vScale2.x = child2.transform.localPosition.z;
						vScale2.y = child2.transform.localPosition.z;
					}
				}

				Destroy(goScale2);
			}
			else if(!bCheckSkinFile)
			{
				// When no child matches, the last digit of the unit id is replaced with "1", so id
				// 10032 becomes 10031. The search is then repeated with that row's file name.
				string szId = friend_list[i].unit.iStaticUnitId.ToString();
				
				string szFrontId = szId.Substring(0, szId.Length - 1);
				string szAwakId = string.Format("{0}{1}", szFrontId, "1");
				
				UnitTable pcAwakUnitTable = TableManager.instance.GetUnitTableOnStaticId(System.Convert.ToInt32(szAwakId));
				
				GameObject obj_card_full2 = Resources.Load("Prefab/UI_Card_(Balloon)/Card_Army_info/Card_Army_scale_info") as GameObject;
				
				GameObject goScale2 = Instantiate(obj_card_full2, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0) )as GameObject;
				
				Transform[] ChildList4 = goScale2.GetComponentsInChildren<Transform>(true);
				
				foreach(Transform child1 in ChildList4)
				{
					if(child1.name == pcAwakUnitTable.szFileName)
					{
						vScale.x = child1.transform.localPosition.x;
						vScale.y = child1.transform.localPosition.y;
						
						vScale2.x = child1.transform.localPosition.z;
						vScale2.y = child1.transform.localPosition.z;
					}
				}

				Destroy(goScale2);
			}
			goCard.transform.parent = m_obj_Friend_Grid.transform;
			goCard.transform.localPosition = vPos;
			goCard.transform.localScale = new Vector3(1, 1, 1);
			goCard.GetComponent<UIDragPanelContents>().panel = m_obj_Friend_Frame.GetComponent<UIPanel>();

			// These children are collected before the "_bt3" branch adds the time object, so that
			// object is not in this array.
			Transform[] ChildList = goCard.GetComponentsInChildren<Transform>(true);
			
			foreach(Transform child in ChildList)
			{
				if(child.name == "User")
				{
                    ImageStreamManager.instance.SetFriendImage(child.gameObject, iHubUid, iInflowType);
				}

				if(child.name == "Flag_Icon")
				{
					ImageStreamManager.instance.SetFlagImage(child.gameObject, szCountry);
				}

				if(child.name == "_bt_Info")
				{
					child.GetComponent<UIDragPanelContents>().panel = m_obj_Friend_Frame.GetComponent<UIPanel>();
					child.GetComponent<Friend_Info_Controller>().SetFriendUserID(friend_list[i].iUserId);
					child.GetComponent<Friend_Info_Controller>().SetViewMode(true);
				}
				
				if(child.name == "Label(Name)")
				{
					child.GetComponent<UILabel>().text = friend_list[i].szNickname;
				}
				
				if(child.name == "_Text_(info_level)")
				{
					child.gameObject.SetActive(true);
					child.GetComponent<UILabel>().text = iLevel.ToString();
				}
				
				if(child.name == "Label(win)")
				{
					// The win and loss label is set to fixed text rather than to data from the
					// friend entry.
					child.GetComponent<UILabel>().text = "Win" + " " + "100" + " " + "Lost" + " " + "500";
				}
				
				if(child.name == "_bt1")
				{
					// Destroy takes effect at the end of the frame, so the loop can still go on
					// over the array that holds this child.
					Destroy(child.gameObject);
				}
				
				if(child.name == "scale")
				{
					ArmyManager.instance.Set_Unit_Equip_Case_Setting(child.gameObject, friend_list[i].unit, false, true);
				}

				// Adds a time object under "_bt3" and binds it to the frame's panel so it scrolls
				// with the list.
				if(child.name == "_bt3")
				{
					GameObject go_city_info = Resources.Load("Prefab/UI/Friend/Friend_Time") as GameObject;
					
					GameObject goCityMsg = Instantiate(go_city_info, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
					goCityMsg.transform.parent = child.gameObject.transform;
					goCityMsg.transform.localPosition = go_city_info.gameObject.transform.localPosition;
					goCityMsg.transform.localScale = go_city_info.gameObject.transform.localScale;
					goCityMsg.gameObject.GetComponent<UIDragPanelContents>().panel = m_obj_Friend_Frame.GetComponent<UIPanel>();
					
					// The card's children are gathered again so the search includes the label
					// inside the time object just added.
					Transform[] ChildList2_Sub = goCard.GetComponentsInChildren<Transform>(true);
					
					foreach(Transform children2 in ChildList2_Sub)
					{
						if(children2.name == "_Label(Time)2")
						{
							long timeToday = UserManager.instance.GetCommandTime();
							long timeLast = friend_list[i].iLastLoginDateTime;
							// Elapsed time is the command time minus the last login. For example,
							// 5000 and 1400 give 3600, which is cast to int before formatting.
							long time = timeToday-timeLast;

							children2.GetComponent<UILabel>().text = GetTime_HourMin_Setting((int)time);
						}
					}
				}
			}
			
			++iCardCount;
			m_Card_Array.Add(goCard);
		}

		// The "no friends" marker in the bar frame is hidden only when at least one friend exists.
		// With no friends it is left as it is.
		if(friend_list.Count > 0)
		{
			GameObject obj_Bar_Frame = Ui_Link.instance.m_Bar_Frame;
			
			Transform[] ChildList = obj_Bar_Frame.GetComponentsInChildren<Transform>(true);

			foreach(Transform child in ChildList)
			{
				if(child.name == "Have_Not_Friend")
				{
					child.gameObject.SetActiveRecursively(false);
				}
			}
		}

		// This list uses its own drag threshold, m_iFriend_Post_Scroll_Drag_Enable_Count.
		if(friend_list.Count > m_iFriend_Post_Scroll_Drag_Enable_Count)
		{
			m_obj_Friend_Frame.GetComponent<UIDraggablePanel>().enabled = true;
		}
		else
		{
			m_obj_Friend_Frame.GetComponent<UIDraggablePanel>().enabled = false;
		}
	}

	/// <summary>
	/// Opens the help popup and shows only the page that matches Help_Type.
	/// </summary>
	public void Create_Help_Scroll_Frame(HELP_TYPE Help_Type)
	{
        Game_Ui_Controller.instance.Reset_Help_Scroll();
		Hide_Panel();
		m_obj_Help_Frame.gameObject.SetActive(true);

		GameObject obj_popup_frame = Ui_Link.instance.m_Popup_Frame;
		
		GameObject obj_help_back = Ui_Link.instance.m_Help_Back;
		
		// The background is placed under the popup frame, while the grid below is placed under the
		// help frame.
		GameObject goHelpBack = Instantiate(obj_help_back, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
		goHelpBack.transform.parent = obj_popup_frame.gameObject.transform;
		goHelpBack.transform.localPosition = obj_help_back.gameObject.transform.localPosition;
		goHelpBack.transform.localScale = obj_help_back.gameObject.transform.localScale;
		
		// Without the true argument, only active children are searched for the title.
		Transform[] ChildList = goHelpBack.GetComponentsInChildren<Transform>();
		
		foreach(Transform child in ChildList)
		{
			if(child.name == "_title")
			{
				LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_POPUP_HELP_MENU);
			}
		}
		
		GameObject obj_help_grid = Ui_Link.instance.m_Help_Scroll_Grid;

		GameObject goHelpGrid = Instantiate(obj_help_grid, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
		goHelpGrid.transform.parent = m_obj_Help_Frame.gameObject.transform;
		goHelpGrid.transform.localPosition = obj_help_grid.gameObject.transform.localPosition;
		goHelpGrid.transform.localScale = obj_help_grid.gameObject.transform.localScale;

		// Each of the three known pages is bound to the help panel and is active only for its
		// matching type. Any other type hides all three.
		Transform[] ChildList2 = goHelpGrid.GetComponentsInChildren<Transform>(true);
		
		foreach(Transform child in ChildList2)
		{
			if(child.name == "Popup_Help_info_skill")
			{
				child.gameObject.GetComponent<UIDragPanelContents>().panel = m_obj_Help_Frame.GetComponent<UIPanel>();

				if( Help_Type == HELP_TYPE.HELP_SKILL_TYPE)
				{
					child.gameObject.SetActive(true);
				}
				else
				{
					child.gameObject.SetActive(false);
				}

			}
			
			if(child.name == "Popup_Help_info_unit")
			{
				child.gameObject.GetComponent<UIDragPanelContents>().panel = m_obj_Help_Frame.GetComponent<UIPanel>();
				
				if(Help_Type == HELP_TYPE.HELP_UNIT_TYPE)
				{
					child.gameObject.SetActive(true);
				}
				else
				{
					child.gameObject.SetActive(false);
				}
				
			}

			if(child.name == "Popup_Help_info_item")
			{
				child.gameObject.GetComponent<UIDragPanelContents>().panel = m_obj_Help_Frame.GetComponent<UIPanel>();
				
				if(Help_Type == HELP_TYPE.HELP_ITEM_TYPE)
				{
					child.gameObject.SetActive(true);
				}
				else
				{
					child.gameObject.SetActive(false);
				}
				
			}

		}

		// Both help clones go into m_Temp_Array instead of m_Card_Array.
		m_Temp_Array.Add(goHelpBack);
		m_Temp_Array.Add(goHelpGrid);
	}

	/// <summary>
	/// Shows the present mailbox with at most nine cards, plus the mailbox counters, the empty
	/// notice and the delete tip.
	/// </summary>
	public void Create_Post_Present_Scroll_Frame()
	{
		Game_Ui_Controller.instance.Reset_Post_Scroll();
		Hide_Panel();
		m_obj_Post_Frame.gameObject.SetActive(true);

		List<MailManager.MailDto> mail_list = MailManager.instance.GetPresentMailList();

		Transform[] ChildList = MailManager.instance.GetPostFrame().GetComponentsInChildren<Transform>();
		
		foreach(Transform child in ChildList)
		{
			if(child.name == "_text(Count_Present)")
			{
				// The tab counts come from the manager's lists, not from mail_list.
				child.GetComponent<UILabel>().text = MailManager.instance.m_Present_Mail_List.Count.ToString();
			}
			
			if(child.name == "_text(Count_Post)")
			{
				child.GetComponent<UILabel>().text = MailManager.instance.m_Post_Mail_List.Count.ToString();
			}
			
			if(child.name == "_count")
			{
				// When the mailbox holds exactly the maximum count, the text is wrapped in NGUI
				// colour markup, so a maximum of 50 shows "50/50" in red. At any other count it
				// shows, for example, "12/50".
				if(MailManager.instance.m_MailList.Count == SettingManager.instance.m_iMaxPostCnt)
				{
					child.GetComponent<UILabel>().text = "[FF0000]" + SettingManager.instance.m_iMaxPostCnt.ToString() + "/" + SettingManager.instance.m_iMaxPostCnt.ToString() + "[-]";
				}
				else
				{
					child.GetComponent<UILabel>().text = MailManager.instance.m_MailList.Count.ToString() + "/" + SettingManager.instance.m_iMaxPostCnt.ToString();
				}
			}
			
			if(child.name == "Have_Not_Post")
			{
				// The empty notice gets localized text only when there are no presents. Otherwise
				// its label is cleared.
				if(mail_list.Count == 0)
				{
					LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_PRESENT_NOT_HAVE);
				}
				else
				{
					child.GetComponent<UILabel>().text = string.Empty;
				}
			}
		}

		Transform[] ChildList2 = MailManager.instance.GetPostBackFrame().GetComponentsInChildren<Transform>();
		
		foreach(Transform child in ChildList2)
		{
			if(child.name == "_info_tip")
			{
				// The tip text is localized with the mail deletion setting passed as its argument.
				LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_POST_TIP, SettingManager.instance.m_iDeleteMail);
			}
		}
		
		int iCount = mail_list.Count;
		if(mail_list.Count > 9)
		{
			iCount = 9;
		}
		
		for(int i = 0; i < iCount; i++)
		{
			// Post cards stack 135 units apart by index.
			Vector3 vPos = new Vector3((float)(0), (float)(i * -135), (float)(0));
			
			GameObject goCard = Instantiate(r_Post_Scroll_Item, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
			goCard.transform.parent = m_obj_Post_Grid.transform;
			goCard.transform.localPosition = vPos;
			goCard.transform.localScale = new Vector3(1, 1, 1);
			goCard.GetComponent<UIDragPanelContents>().panel = m_obj_Post_Frame.GetComponent<UIPanel>();
			goCard.GetComponent<Post_Card>().SetPostPresentInfo(mail_list[i]);
			
			m_Card_Array.Add(goCard);
		}
		
		// As with the friend list, the grid gets the capped cards together with the full mail
		// list.
		m_obj_Post_Grid.GetComponent<Post_Scroll_Grid>().SetArray(m_Card_Array);
		m_obj_Post_Grid.GetComponent<Post_Scroll_Grid>().PostPresentSetting(mail_list);

		if(mail_list.Count > m_iScroll_Drag_Enable_Count)
		{
			m_obj_Post_Frame.GetComponent<UIDraggablePanel>().enabled = true;
		}
		else
		{
			m_obj_Post_Frame.GetComponent<UIDraggablePanel>().enabled = false;
		}
	}

	/// <summary>
	/// Shows the regular mailbox in the same way as the present box, but with up to ten cards, its
	/// own empty text key and no tip update.
	/// </summary>
	public void Create_Post_Scroll_Frame()
	{
		Game_Ui_Controller.instance.Reset_Post_Scroll();
		Hide_Panel();
		m_obj_Post_Frame.gameObject.SetActive(true);

		List<MailManager.MailDto> mail_list = MailManager.instance.GetPostMailList();

		Transform[] ChildList = MailManager.instance.GetPostFrame().GetComponentsInChildren<Transform>();
		
		foreach(Transform child in ChildList)
		{
			if(child.name == "_text(Count_Present)")
			{
				child.GetComponent<UILabel>().text = MailManager.instance.m_Present_Mail_List.Count.ToString();
			}
			
			if(child.name == "_text(Count_Post)")
			{
				child.GetComponent<UILabel>().text = MailManager.instance.m_Post_Mail_List.Count.ToString();
			}
			
			if(child.name == "_count")
			{
				if(MailManager.instance.m_MailList.Count == SettingManager.instance.m_iMaxPostCnt)
				{
					child.GetComponent<UILabel>().text = "[FF0000]" + SettingManager.instance.m_iMaxPostCnt.ToString() + "/" + SettingManager.instance.m_iMaxPostCnt.ToString() + "[-]";
				}
				else
				{
					child.GetComponent<UILabel>().text = MailManager.instance.m_MailList.Count.ToString() + "/" + SettingManager.instance.m_iMaxPostCnt.ToString();
				}
			}
			
			if(child.name == "Have_Not_Post")
			{
				if(mail_list.Count == 0)
				{
					LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_MAIL_NOT_HAVE);
				}
				else
				{
					child.GetComponent<UILabel>().text = string.Empty;
				}
			}
		}
		
		// At most ten mail cards are cloned, one more than the present box allows.
		int iCount = mail_list.Count;
		if(mail_list.Count > 10)
		{
			iCount = 10;
		}
		
		for(int i = 0; i < iCount; i++)
		{
			Vector3 vPos = new Vector3((float)(0), (float)(i * -135), (float)(0));
			
			GameObject goCard = Instantiate(r_Post_Scroll_Item, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
			goCard.transform.parent = m_obj_Post_Grid.transform;
			goCard.transform.localPosition = vPos;
			goCard.transform.localScale = new Vector3(1, 1, 1);
			goCard.GetComponent<UIDragPanelContents>().panel = m_obj_Post_Frame.GetComponent<UIPanel>();
			// Mail cards use the same Post_Card setter as presents.
			goCard.GetComponent<Post_Card>().SetPostPresentInfo(mail_list[i]);
			
			m_Card_Array.Add(goCard);
		}
		
		m_obj_Post_Grid.GetComponent<Post_Scroll_Grid>().SetArray(m_Card_Array);
		m_obj_Post_Grid.GetComponent<Post_Scroll_Grid>().PostPresentSetting(mail_list);

		// Dragging uses the same threshold as the present box and counts the full mail list, not
		// just the cloned cards.
		if(mail_list.Count > m_iScroll_Drag_Enable_Count)
		{
			m_obj_Post_Frame.GetComponent<UIDraggablePanel>().enabled = true;
		}
		else
		{
			m_obj_Post_Frame.GetComponent<UIDraggablePanel>().enabled = false;
		}
	}
}
