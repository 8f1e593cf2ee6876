/*
 * Drives the ranking popup's widgets and switches them between a ranking view and a reward view.
 * SetTextInfo and SetRewardTextInfo each set the labels and toggle the panels for one of the two
 * views, reading rank type, current mode and whether a last reward exists from RankingManager. The
 * builder methods instantiate card prefabs under grids: a row of mode tabs kept in
 * m_TopMenu_Array, reward rows kept per arena in two lists, and ranking cards handed to a
 * RankingList_Scroll_Grid. Reward rows accumulate until the matching Destroy method clears them,
 * and ViewRankRewardList and GetRankRewardInfoCheck decide what to show from those list counts.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class RankingPopupInfo : MonoBehaviour
{
	/// <summary>
	/// Tab prefabs are loaded for indices 1 up to one less than this value, so 3 yields two tabs.
	/// </summary>
	private const int RankingTopMenuCount = 3;
	
	public GameObject ObjMyTopMenu;
	public GameObject ObjTeamTopMenu;
	public GameObject ObjConturyTopMenu;
	
	/// <summary>
	/// Holds the mode tab objects created by ViewRankingPopupInfo; entry i carries mode index i+1,
	/// which SetModeChoice relies on.
	/// </summary>
	public ArrayList m_TopMenu_Array = new ArrayList();
	public GameObject ObjTopScrollMenu;
	public GameObject ObjTopScrollGrid;
	
	public GameObject ObjRankingReward;
	
	public GameObject ObjRankingBtn;
	
	public GameObject ObjInfoLabel;
	
	public GameObject ObjGlobalBottom;
	public GameObject ObjConturyBottom;
	public GameObject ObjMyBottom;
		
	public GameObject ObjBackBtn;
	
	public GameObject ObjRankNotice;
	public GameObject ObjRankNoticeText;
	
	public GameObject ObjGoHonor;
	public GameObject ObjHonorNew;
	
	public GameObject OjbGoRanking;
	
	public GameObject ObjInfoWeek;
	public GameObject ObjInfoWeekText;
	
	public GameObject ObjUserClass;
	public GameObject ObjUserRank;
	public GameObject ObjUserRankPercent;
	public GameObject ObjUserRP;
	
	public GameObject ObjRewardOn;
	public GameObject ObjRewardOnText;
	
	public GameObject ObjRewardBorder;
	public GameObject ObjRewardOffText;
	
	public GameObject ObjBottomTabGB;
	public GameObject ObjBottomTabMy;
	public GameObject ObjBottomTabContury;
	
	public GameObject ObjRankRewardFrame_Taren; // 타렌
	public GameObject ObjRankRewardGrid_Taren;
	/// <summary>
	/// Reward rows built by RankRewardScrollMakeTaren; their count decides between showing the list
	/// and the coming-soon notice.
	/// </summary>
	List<GameObject> m_ArrObjRankReward_Taren = new List<GameObject>();
	
	public GameObject ObjRankRewardFrame_Lorensia; // 로렌시아
	public GameObject ObjRankRewardGrid_Lorensia;
	List<GameObject> m_ArrObjRankReward_Lorensia = new List<GameObject>();
	
	/// <summary>
	/// Set from the top grid's cell width and used as the horizontal spacing of the mode tabs.
	/// </summary>
	private int In_Scroll_Distance; // 스크롤간격
	private int DraggablePanel_X;
	private int DraggablePanel_Y;
	
	public GameObject ObjRankingListFrame; // 랭킹리스트
	public GameObject ObjRankingListGrid;
	/// <summary>
	/// Cell height of the ranking grid, used both for card spacing and for the initial scroll
	/// offset.
	/// </summary>
	private int In_Scroll_Distance_Vertical;

	GameObject ObjRankingList; // 랭킹리스트 셀
	
	#region 일반적인 팝업 정보 값 세팅
	
	/// <summary>
	/// Puts the popup into its ranking view: labels the top tabs, shows the loading text in the
	/// info label, shows the honor button, hides the go-ranking button and the weekly info, and
	/// keeps the ranking list frame on.
	/// </summary>
	public void SetTextInfo()
	{
		SetRankingMenuText(ObjMyTopMenu.gameObject, String_Define.T_String.TB_RANKING_MYRANK);
		SetRankingMenuText(ObjTeamTopMenu.gameObject, String_Define.T_String.TB_RANKING_TEAMRANK);
		SetRankingMenuText(ObjConturyTopMenu.gameObject, String_Define.T_String.TB_RANKING_CONTURYRANK);

		LocalizeManager.instance.SetLocalTextKey(ObjRankingReward.gameObject , String_Define.T_String.TB_RANKING_REWARD);
		LocalizeManager.instance.SetLocalTextKey(ObjInfoLabel.gameObject, String_Define.T_String.TB_RANKING_LOADING);

		// Bottom tabs are labelled only in the RANKING type; in any other type they are hidden
		// instead.
		if(RankingManager.instance.GetRankType() == (int)RankingManager.RANKTYPE.RANKING)
		{
			SetRankingMenuText(ObjGlobalBottom.gameObject, String_Define.T_String.TB_RANKING_GLOBAL);
			SetRankingMenuText(ObjMyBottom.gameObject, String_Define.T_String.TB_RANKING_MYRANKING);
		}
		else
		{
			ObjGlobalBottom.SetActive(false);
			ObjMyBottom.SetActive(false);
		}

		ObjRankNotice.SetActive(false);
		
		ObjGoHonor.SetActive(true);
		
		OjbGoRanking.SetActive(false);

		// The new badge on the honor button follows GoRankActive.
		if(RankingManager.instance.GoRankActive()) ObjHonorNew.SetActive(true);
		else ObjHonorNew.SetActive(false);
		
		ObjBottomTabGB.SetActive(true);
		ObjBottomTabMy.SetActive(true);
		ObjBottomTabContury.SetActive(false);
		
		ObjInfoWeek.SetActive(false);
		
		ObjRankingListFrame.SetActive(true);
	}
	
	/// <summary>
	/// Counterpart of SetTextInfo for the reward view: the honor controls hide, the go-ranking
	/// button and weekly info show, and the ranking list is emptied and hidden.
	/// </summary>
	public void SetRewardTextInfo()
	{
		// With a last reward pending for the current mode, the claim button shows and the header
		// uses the before-week text; otherwise the button hides and the current-week text is used.
		if(RankingManager.instance.GetLastRewardHave((int)RankingManager.instance.GetNowModeIdx()) == false)
		{
			ObjRewardOn.gameObject.SetActive(false);

			LocalizeManager.instance.SetLocalTextKey(ObjInfoWeekText.gameObject , String_Define.T_String.TB_RANKREWARD_WEEEK);
		}
		else
		{
			ObjRewardOn.gameObject.SetActive(true);
			
			LocalizeManager.instance.SetLocalTextKey( ObjInfoWeekText.gameObject , String_Define.T_String.TB_RANKREWARD_BEFOREWEEK);
		}
		
		LocalizeManager.instance.SetLocalTextKey(ObjRewardOnText.gameObject, String_Define.T_String.TB_RANKREWARD_REWARD) ;
		LocalizeManager.instance.SetLocalTextKey(ObjRewardOffText.gameObject, String_Define.T_String.TB_RANKREWARD_REWARD);
		
		LocalizeManager.instance.SetLocalTextKey(ObjRankingBtn.gameObject, String_Define.T_String.TB_RANKREWARD_RANK);
		
		SetRankingMenuText(ObjMyTopMenu.gameObject, String_Define.T_String.TB_RANKREWARD_MYREWARD);
		SetRankingMenuText(ObjTeamTopMenu.gameObject, String_Define.T_String.TB_RANKREWARD_TEAMREWARD);
		SetRankingMenuText(ObjConturyTopMenu.gameObject, String_Define.T_String.TB_RANKREWARD_COUNTRYREWARD);
	

		ObjGoHonor.SetActive(false);
		ObjHonorNew.SetActive(false);
		OjbGoRanking.SetActive(true);
		
		ObjBottomTabGB.SetActive(false);
		ObjBottomTabMy.SetActive(false);
		ObjBottomTabContury.SetActive(false);
		
		ObjInfoWeek.SetActive(true);

		// Removes the ranking cards through the grid before hiding their frame.
		DestoryRankingList();
		ObjRankingListFrame.SetActive(false);

		HideNoticeInfo();
	}
	
	/// <summary>
	/// Fills the user's rank summary for the current mode from its weekly rank info; when there is
	/// no info, the class icon hides, rank and points show "-" and the percent is blank.
	/// </summary>
	public void SetRankRewardRankInfo()
	{
		RankingManager.UserArenaRanking rakingUser = RankingManager.instance.GetWeeklyRankInfo((RankingManager.MODEIDX)RankingManager.instance.GetNowModeIdx());
		if(rakingUser != null)
		{
			ObjUserClass.gameObject.SetActive(true);
			
			RankingManager.instance.ViewArenaClass(ObjUserClass.gameObject, rakingUser.iRank, rakingUser.iTotalRanker);
			
			// A rank at or beyond RankingMaxCutNumber displays the cut number itself; with a cut
			// of 1000, rank 1500 shows 1000.
			if(rakingUser.iRank >= RankingManager.instance.RankingMaxCutNumber)
			{
				ObjUserRank.GetComponent<UILabel>().text = RankingManager.instance.RankingMaxCutNumber.ToString();
			}
			else
			{
				ObjUserRank.GetComponent<UILabel>().text = rakingUser.iRank.ToString();
			}			
			ObjUserRP.GetComponent<UILabel>().text = rakingUser.iRankPoint.ToString();

			List<ClassTable> arr_class_info = new List<ClassTable>(); 
			arr_class_info = TableManager.instance.GetClassTable(); 

			// If the rank falls within any class table entry whose iCalssNum is positive, the
			// percent label stays blank; entries with iCalssNum of 0 or less are skipped.
			bool bIsRankClass = false;
			for(int i = 0 ; i < arr_class_info.Count ; i++)
			{
				if(arr_class_info[i].iCalssNum > 0)
				{
					if(rakingUser.iRank <= arr_class_info[i].iCalssNum)
					{
						bIsRankClass = true;
						ObjUserRankPercent.GetComponent<UILabel>().text = string.Empty;
					}
				}
			}

			// Otherwise the percent is rank*100/total, rounded; rank 30 of 200 gives 15%.
			if(!bIsRankClass)
			{
				float iExPos = (float)(rakingUser.iRank*100) / (float)rakingUser.iTotalRanker;
				ObjUserRankPercent.GetComponent<UILabel>().text = Mathf.Round(iExPos).ToString() + "%";
			}
		}
		else
		{
			ObjUserClass.gameObject.SetActive(false);
			ObjUserRank.GetComponent<UILabel>().text = "-";
			ObjUserRP.GetComponent<UILabel>().text = "-";
			ObjUserRankPercent.GetComponent<UILabel>().text = string.Empty;
		}
	}

	/// <summary>
	/// Replaces any running temp timer with a new one of RankResetTime and shows its countdown in
	/// the info label.
	/// </summary>
	public void ResetRankTimerText(int RankResetTime)
	{
		TimerManager.instance.DestroyTempTimerObj();
		TimerManager.instance.InitLimitTimer(RankResetTime);
		
		TimerManager.instance.SetTimerDisplayObj(ObjInfoLabel);
	}
	#endregion
	#region 랭킹 팝업에 관과된 정보 세팅
	#region 상단 국가 랭킹 탑 메뉴
	/// <summary>
	/// Builds the mode tabs once, then refreshes their alarm marks on every call.
	/// </summary>
	public void ViewRankingPopupInfo()
	{
		In_Scroll_Distance = Convert.ToInt32(ObjTopScrollGrid.GetComponent<UIGrid>().cellWidth) ;
		// Creation is skipped when tabs already exist, so repeated calls do not duplicate them.
		if(m_TopMenu_Array.Count <= 0)
		{
			for(int i = 1 ; i < RankingTopMenuCount ; ++i)
			{
				GameObject ObjTopRankMenu = (GameObject)Resources.Load("Prefab/UI_Prefrb/[POPUP]Menu_Scroll/ranking/" + "Ranking_top_list_" + i.ToString());

				// Tabs line up left to right: i=1 sits at x 0 and i=2 at x equal to the cell
				// width.
				Vector3 pos = new Vector3((i-1) * In_Scroll_Distance , 0f , 0f);
				GameObject obj = (GameObject)Instantiate(ObjTopRankMenu , new Vector3(0.0f , 0.0f , 0.0001f) , Quaternion.Euler(0, 0,  0.0001f));
				obj.transform.parent = ObjTopScrollGrid.transform;
				obj.transform.localPosition = pos;
				
				obj.transform.localScale = new Vector3(1f , 1f , 1f);
				
				// Binds the tab to the top scroll panel so that dragging the tab scrolls that
				// panel.
				obj.GetComponent<UIDragPanelContents>().panel = ObjTopScrollMenu.GetComponent<UIPanel>();
				
				obj.GetComponent<RankingTopMenu_Click>().Set_MenuIdx((RankingManager.MODEIDX)i);
				
				m_TopMenu_Array.Add(obj);
			}
		}
		for( int i = 0 ; i < m_TopMenu_Array.Count ; ++i)
		{
			// The alarm turns on only when the tab's mode has a last reward and the popup is in
			// the RANKREWARD type.
			if( RankingManager.instance.GetLastRewardHave( (int)( ((GameObject)m_TopMenu_Array[i]).GetComponent<RankingTopMenu_Click>().MenuIdx ) ) == true && RankingManager.instance.GetRankType() == (int)RankingManager.RANKTYPE.RANKREWARD)
			{
				((GameObject)m_TopMenu_Array[i]).GetComponent<RankingTopMenu_Click>().TopMenuAlarmOn();
			}
			else
			{
				((GameObject)m_TopMenu_Array[i]).GetComponent<RankingTopMenu_Click>().TopMenuAlarmOff();
			}			
		}
	}
	#endregion

	#region 랭킹보상확인 보상 리스트
	/// <summary>
	/// Builds the reward rows for both arenas, Taren first.
	/// </summary>
	public void RankRewardScroll()
	{
		
		RankRewardScroll_Taren();
		RankRewardScroll_Lorensia();
	}
	
	public void RankRewardScroll_Taren()
	{
		// A pending last reward shows last week's reward list; otherwise the weekly reward list is
		// used.
		if(RankingManager.instance.GetLastRewardHave((int)RankingManager.MODEIDX.ARENAOFTAREN) == true)
		{
			RankRewardScrollMakeTaren(RankingManager.instance.GetLastRewardListMap((int)RankingManager.MODEIDX.ARENAOFTAREN));
		}
		else
			RankRewardScrollMakeTaren(RankingManager.instance.GetWeeklyRewardListMap((int)RankingManager.MODEIDX.ARENAOFTAREN));

	}
	
	public void RankRewardScroll_Lorensia()
	{
		if(RankingManager.instance.GetLastRewardHave((int)RankingManager.MODEIDX.ARENAOFRORENSIA) == true)
		{
			RankRewardScrollMakeLorensia(RankingManager.instance.GetLastRewardListMap((int)RankingManager.MODEIDX.ARENAOFRORENSIA));
		}
		else
			RankRewardScrollMakeLorensia(RankingManager.instance.GetWeeklyRewardListMap((int)RankingManager.MODEIDX.ARENAOFRORENSIA));
	}
	
	/// <summary>
	/// Appends one reward row per entry under the Taren grid; a null array adds nothing. Earlier
	/// rows are not removed here, only by DestroyRankingRewardList_Taren.
	/// </summary>
	public void RankRewardScrollMakeTaren( RankingManager.RankReward[] RewardList)
	{
		if(RewardList != null)
		{
			// Local spacing taken from the grid's cell height; it shadows the field of the same
			// name.
			int In_Scroll_Distance = Convert.ToInt32(ObjRankRewardGrid_Taren.GetComponent<UIGrid>().cellHeight) ;
			GameObject ObjRankRewardBox = (GameObject)Resources.Load("Prefab/UI/Card_Prefab/[Card]66_honor_list") as GameObject;

			for(int i = 0 ; i < RewardList.Length   ; ++i)
			{
				
				// Rows stack downward: with a cell height of 100, rows sit at y 0, -100 and -200.
				Vector3 pos = new Vector3(0 , i * In_Scroll_Distance * -1 , 0f );
				
				GameObject obj = (GameObject)Instantiate(ObjRankRewardBox , new Vector3(0.0f , 0.0f , 0.0001f) , Quaternion.Euler(0, 0,  0.0001f));
				obj.transform.parent = ObjRankRewardGrid_Taren.transform;
				
				obj.transform.localPosition = pos;
				obj.transform.localScale = new Vector3(1f , 1f , 1f);
				obj.GetComponent<UIDragPanelContents>().panel = ObjRankRewardFrame_Taren.GetComponent<UIPanel>();
				
				obj.GetComponent<HonorListInfo>().SetRewardItemInfo( RewardList[i].iRankClassId , RewardList[i].szUnworkedRewardList , RankingManager.MODEIDX.ARENAOFTAREN );
				
				m_ArrObjRankReward_Taren.Add(obj);
			}
			// After filling, the grid moves to x 140 and y 165 plus the height RankingManager
			// returns for this arena when given 110.
			ObjRankRewardGrid_Taren.transform.localPosition = new Vector3(140f , 165 + RankingManager.instance.GetWeekClassScrollHeight(RankingManager.MODEIDX.ARENAOFTAREN, 110) , 0);
		}
	}
	
	/// <summary>
	/// Same as the Taren builder, but fills the Lorensia grid and list and uses ARENAOFRORENSIA.
	/// </summary>
	public void RankRewardScrollMakeLorensia( RankingManager.RankReward[] RewardList)
	{
		if(RewardList != null)
		{
			int In_Scroll_Distance = Convert.ToInt32(ObjRankRewardGrid_Lorensia.GetComponent<UIGrid>().cellHeight) ;
			GameObject ObjRankRewardBox = (GameObject)Resources.Load("Prefab/UI/Card_Prefab/[Card]66_honor_list") as GameObject;

			for(int i = 0 ; i < RewardList.Length   ; ++i)
			{
				
				Vector3 pos = new Vector3(0 , i * In_Scroll_Distance * -1 , 0f );
				
				GameObject obj = (GameObject)Instantiate(ObjRankRewardBox , new Vector3(0.0f , 0.0f , 0.0001f) , Quaternion.Euler(0, 0,  0.0001f));
				obj.transform.parent = ObjRankRewardGrid_Lorensia.transform;
				
				obj.transform.localPosition = pos;
				
				obj.transform.localScale = new Vector3(1f , 1f , 1f);
				
				obj.GetComponent<UIDragPanelContents>().panel = ObjRankRewardFrame_Lorensia.GetComponent<UIPanel>();
				
				obj.GetComponent<HonorListInfo>().SetRewardItemInfo( RewardList[i].iRankClassId , RewardList[i].szUnworkedRewardList , RankingManager.MODEIDX.ARENAOFRORENSIA );
				
				m_ArrObjRankReward_Lorensia.Add(obj);
			}
			ObjRankRewardGrid_Lorensia.transform.localPosition = new Vector3(140f , 165 + RankingManager.instance.GetWeekClassScrollHeight(RankingManager.MODEIDX.ARENAOFRORENSIA, 110)  , 0)  ;
		}
	}
	
	
	/// <summary>
	/// Shows the reward frame of the current mode and hides the other, resetting the shown frame's
	/// position and scroll; modes other than the two arenas change nothing.
	/// </summary>
	public void ViewRankRewardList()
	{
		if((int)RankingManager.instance.GetNowModeIdx() == (int)RankingManager.MODEIDX.ARENAOFTAREN)
		{
			ObjRankRewardFrame_Taren.GetComponent<UIPanel>().transform.localPosition = new Vector3(-140f, -80f , 0f);
			ObjRankRewardFrame_Taren.GetComponent<UIPanel>().Set_Scroll_Pos_Y( 0f );
			ObjRankRewardFrame_Taren.GetComponent<UIPanel>().Set_Scroll_Pos_X( 0f );
			
			ObjRankRewardFrame_Taren.SetActive(true);
			ObjRankRewardFrame_Lorensia.SetActive(false);
	
			// An empty row list hides the weekly info and shows the coming-soon notice in its
			// place.
			if(m_ArrObjRankReward_Taren.Count > 0)
			{
				HideNoticeInfo();
			} else {
				ObjInfoWeek.SetActive(false);
				SetNoticeInfo(String_Define.T_String.TB_COMING_SOON );
			}
		}
		else if((int)RankingManager.instance.GetNowModeIdx() == (int)RankingManager.MODEIDX.ARENAOFRORENSIA)
		{
			ObjRankRewardFrame_Lorensia.GetComponent<UIPanel>().transform.localPosition = new Vector3(-140f, -80f , 0f);
			ObjRankRewardFrame_Lorensia.GetComponent<UIPanel>().Set_Scroll_Pos_Y( 0f );
			ObjRankRewardFrame_Lorensia.GetComponent<UIPanel>().Set_Scroll_Pos_X( 0f );
			
			ObjRankRewardFrame_Lorensia.SetActive(true);
			ObjRankRewardFrame_Taren.SetActive(false);
			
			if(m_ArrObjRankReward_Lorensia.Count > 0)
			{
				HideNoticeInfo();
			} else {
				ObjInfoWeek.SetActive(false);
				SetNoticeInfo(String_Define.T_String.TB_COMING_SOON );
			}
		}
	}
		
	/// <summary>
	/// True when either arena has at least one reward row built.
	/// </summary>
	public bool GetRankRewardInfoCheck()
	{
		if(m_ArrObjRankReward_Lorensia.Count > 0  || m_ArrObjRankReward_Taren.Count > 0)
		{
			return true;
		}
		
		return false;
	}
	
	public void HideRankRewardList()
	{
		ObjRankRewardFrame_Taren.SetActive(false);
		ObjRankRewardFrame_Lorensia.SetActive(false);
		
	}
	
	
	#endregion
	#region 랭킹팝업 랭킹리스트

	/// <summary>
	/// Builds the ranking cards for the current list. The initial scroll offset passed to
	/// RankingManager is my rank index times the cell height, so index 5 with 60-pixel cells gives
	/// 300.
	/// </summary>
	public void RankingListScroll()
	{
		In_Scroll_Distance_Vertical = Convert.ToInt32(ObjRankingListGrid.GetComponent<UIGrid>().cellHeight) ;
		
		RankingManager.instance.InitScrollRankingList( RankingManager.instance.GetMyRankIdx() * In_Scroll_Distance_Vertical);
		
		ObjRankingList = (GameObject)Resources.Load("Prefab/UI/Card_Prefab/[Card]66_ranking_list") as GameObject;
		
		ArrayList arrayList = new ArrayList();
		
		List<RankingManager.Ranker> RankingUser = new List<RankingManager.Ranker>(); 
		RankingUser = RankingManager.instance.GetNowRankingUserList();
		
		// Only up to GetLimitScrollList cards are created, even when the ranker list is longer.
		int iArrayCount = RankingUser.Count;
		if( iArrayCount > RankingManager.instance.GetLimitScrollList() )
		{
			iArrayCount = RankingManager.instance.GetLimitScrollList();
		}
		for(int i = 0 ; i < iArrayCount  ; ++i)
		{	
			Vector3 pos = new Vector3(0 , i * -In_Scroll_Distance_Vertical , 0 );
			
			GameObject obj = (GameObject)Instantiate(ObjRankingList , new Vector3(0.0f , 0.0f , 0.0001f) , Quaternion.Euler(0, 0,  0.0001f));
			obj.transform.parent = ObjRankingListGrid.transform;
			
			obj.transform.localPosition = pos;
			
			obj.transform.localScale = new Vector3(1f , 1f , 1f);

			obj.GetComponent<UIDragPanelContents>().panel = ObjRankingListFrame.GetComponent<UIPanel>();
			
			obj.GetComponent<RankingUserInfo>().InitUserInfo(RankingUser[i]);
			
			arrayList.Add(obj);
		}
		
		// The grid receives the created cards, then the full ranker list, then SetFixDiff, in that
		// order.
		ObjRankingListGrid.GetComponent<RankingList_Scroll_Grid>().SetArray(arrayList);
		
		ObjRankingListGrid.GetComponent<RankingList_Scroll_Grid>().RankingListSetting(RankingUser);
		
		ObjRankingListGrid.GetComponent<RankingList_Scroll_Grid>().SetFixDiff();
	}
	
	/// <summary>
	/// Card removal is left to the grid component.
	/// </summary>
	public void DestoryRankingList()
	{
		ObjRankingListGrid.GetComponent<RankingList_Scroll_Grid>().Destroy_Card();
	}
	
	public void HideRankingList()
	{
		ObjRankingListFrame.gameObject.SetActive(false);
	}
	
	public void ShowRankingList()
	{
		ObjRankingListFrame.gameObject.SetActive(true);
	}
	#endregion
	
	#region 주간 , 전체 버튼 컨트롤
	public void HideMyRankignMode()
	{
		ObjTopScrollMenu.gameObject.SetActive(false);
	}

	public void ShowMyRankingMode()
	{
		ObjTopScrollMenu.gameObject.SetActive(true);
	}
	#endregion
	#region 국가 랭킹 탑 메뉴
	/// <summary>
	/// Shows the selected top tab's highlight and hides the other two; an unlisted value changes
	/// nothing.
	/// </summary>
	public void ChoiceMenu( RankingManager.RANKINGTOPIDX Result )
	{
		switch(Result)
		{
		case RankingManager.RANKINGTOPIDX.MYRANKING:
			ShowMenu(ObjMyTopMenu);
			HideMenu(ObjTeamTopMenu);
			HideMenu(ObjConturyTopMenu);
			break;
		case RankingManager.RANKINGTOPIDX.TEAMRANKING:
			HideMenu(ObjMyTopMenu);
			ShowMenu(ObjTeamTopMenu);
			HideMenu(ObjConturyTopMenu);
			break;
		case RankingManager.RANKINGTOPIDX.CONTURYRANKING:
			HideMenu(ObjMyTopMenu);
			HideMenu(ObjTeamTopMenu);
			ShowMenu(ObjConturyTopMenu);
			break;
		}	
	}

	/// <summary>
	/// Same for the two bottom tabs.
	/// </summary>
	public void ChoiceMenu(RankingManager.RANKINGBOTTOMIDX Result)
	{
			switch(Result)
			{
			case RankingManager.RANKINGBOTTOMIDX.GLOBALRANKING:
				ShowMenu(ObjGlobalBottom);
				HideMenu(ObjMyBottom);
				break;
			case RankingManager.RANKINGBOTTOMIDX.MYRANKING:
				HideMenu(ObjGlobalBottom);
				ShowMenu(ObjMyBottom);
				break;
			}
		
	}
	
	/// <summary>
	/// Activates the menu and all its children first, because GetComponentsInChildren without
	/// includeInactive skips inactive objects; then it turns each "z_back" child on.
	/// </summary>
	public void ShowMenu (GameObject MenuObj)
	{
		MenuObj.gameObject.SetActiveRecursively(true);
		
		Transform[] AllChildObj = MenuObj.gameObject.GetComponentsInChildren<Transform>();
		foreach(Transform child in AllChildObj)
		{
			if(child.name == "z_back")
			{
				child.gameObject.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Also activates the whole menu first so that inactive "z_back" children are found, then turns
	/// them off; the menu itself stays active.
	/// </summary>
	public void HideMenu (GameObject MenuObj)
	{
		MenuObj.gameObject.SetActiveRecursively(true);
		
		Transform[] AllChildObj = MenuObj.gameObject.GetComponentsInChildren<Transform>();
		foreach(Transform child in AllChildObj)
		{
			if(child.name == "z_back")
			{
				child.gameObject.SetActive(false);
			}
		}
	}
	#endregion
	#region 일반 컨트롤
	/// <summary>
	/// Applies the same text key to every active descendant named "_tab" or "_tab_sub"; inactive
	/// children are not found and keep their text.
	/// </summary>
	public void SetRankingMenuText (GameObject MenuObj , String_Define.T_String StringKey)
	{	
		Transform[] AllChildObj = MenuObj.gameObject.GetComponentsInChildren<Transform>();
		foreach(Transform child in AllChildObj)
		{
			if(child.name == "_tab")
			{ 
				LocalizeManager.instance.SetLocalTextKey(child.gameObject , StringKey);
			}	
			if(child.name == "_tab_sub")
			{
				LocalizeManager.instance.SetLocalTextKey(child.gameObject , StringKey);
			}	
		}
	}
	
	public void ShowBottomMenu()
	{
		ObjGlobalBottom.gameObject.SetActive(true);
		ObjMyBottom.SetActive(true);
	}
	
	public void HideBottomMenu()
	{
		ObjGlobalBottom.gameObject.SetActive(false);
		ObjMyBottom.SetActive(false);
	}
	
	/// <summary>
	/// Resets the ranking list's drag and scroll, puts the frame at y -80 and the grid at y 180
	/// plus initHeight; an initHeight of 300 puts the grid at 480.
	/// </summary>
	public void InitScrollRankingList(int initHeight)
	{
		ObjRankingListFrame.GetComponent<UIDraggablePanel>().ResetPosition();
		ObjRankingListFrame.GetComponent<UIPanel>().Set_Scroll_Pos_Y( 0f ); // 스크롤 위치 
		ObjRankingListFrame.GetComponent<UIPanel>().transform.localPosition = new Vector3(0f , -80f , 0f);

		ObjRankingListGrid.transform.localPosition = new Vector3(0f , 180 + initHeight , 0f);
		
	}
	
	/// <summary>
	/// Turns on the tab whose position equals idx minus 1 and turns the others off; idx 1 selects
	/// the first tab.
	/// </summary>
	public void SetModeChoice(RankingManager.MODEIDX idx)
	{
		for(int i = 0 ; i < m_TopMenu_Array.Count ; ++i)
		{
			if(i ==  ((int)idx-1)) // 엘리스 0 , 타렌  1 로렌 2
			{
				((GameObject)m_TopMenu_Array[i]).GetComponent<RankingTopMenu_Click>().TopMenuClickOn();
			}
			else
			{
				((GameObject)m_TopMenu_Array[i]).GetComponent<RankingTopMenu_Click>().TopMenuClickOff();
			}
		}
	}
	
	/// <summary>
	/// Stops the countdown first so the timer no longer drives the info label, then writes the
	/// localized text directly and applies the localized font.
	/// </summary>
	public void ResetCompleteRank(String_Define.T_String idx)
	{
		TimerManager.instance.DestroyTempTimerObj();
		ObjInfoLabel.GetComponent<UILabel>().text = LocalizeManager.instance.GetLocalTextLanguage(idx);
		LocalizeManager.instance.SetLaocalizeFont(ObjInfoLabel.gameObject);
	}
	#endregion
	#region 랭킹 규칙
	public void SetNoticeInfo(String_Define.T_String idx)
	{
		ObjRankNotice.SetActive(true);
		LocalizeManager.instance.SetLocalTextKey(ObjRankNoticeText.gameObject, idx);
	}
	
	public void HideNoticeInfo()
	{
		ObjRankNotice.SetActive(false);
	}
	#endregion
	#endregion
	#region Reward_Destroy
	/// <summary>
	/// Resets the Lorensia frame's position and scroll, destroys every row and empties the list so
	/// its count reads zero afterward.
	/// </summary>
	public void DestroyRankRewardList_Lorensia()
	{
		ObjRankRewardFrame_Lorensia.GetComponent<UIPanel>().transform.localPosition = new Vector3(-140f, -80f , 0f);
		ObjRankRewardFrame_Lorensia.GetComponent<UIPanel>().Set_Scroll_Pos_Y( 0f );
		ObjRankRewardFrame_Lorensia.GetComponent<UIPanel>().Set_Scroll_Pos_X( 0f );
		
		if(m_ArrObjRankReward_Lorensia.Count > 0)
		{
			for(int i = 0 ; i < m_ArrObjRankReward_Lorensia.Count ; ++i)
			{
				Destroy(m_ArrObjRankReward_Lorensia[i]);
			}
		}
		
		m_ArrObjRankReward_Lorensia.Clear();
	}
	
	/// <summary>
	/// Same reset and teardown for the Taren frame and rows.
	/// </summary>
	public void DestroyRankingRewardList_Taren()
	{	
		ObjRankRewardFrame_Taren.GetComponent<UIPanel>().transform.localPosition = new Vector3(-140f, -80f , 0f);
		ObjRankRewardFrame_Taren.GetComponent<UIPanel>().Set_Scroll_Pos_Y( 0f );
		ObjRankRewardFrame_Taren.GetComponent<UIPanel>().Set_Scroll_Pos_X( 0f );
		
		if(m_ArrObjRankReward_Taren.Count > 0)
		{
			for(int i = 0 ; i < m_ArrObjRankReward_Taren.Count ; ++i)
			{
				Destroy(m_ArrObjRankReward_Taren[i]);
			}
		}
		
		m_ArrObjRankReward_Taren.Clear();
	}
	#endregion
}
