/*
 * Builds, restores, hides and destroys the card objects shown in the shared scroll frames, and
 * turns second counts into display strings. Cards made here go into m_Card_Array,
 * m_Make_Unit_Array or the upgrade lists, and the Destroy methods later walk those same lists.
 * Destroy_Card clears only m_Card_Array, so the pre-built unit cards from Before_Create_Scroll
 * survive it. Create_Quest_Scroll_Frame first calls Hide_Panel so that only the outgoing frame is
 * visible, then fills it. The time helpers all split a second count using the day, hour and minute
 * constants.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class Total_Scroll_Manager : MonoBehaviour
{
	// 하루 시간
	private const int m_iDay_Time = 86400;
	// 1시간
	private const int m_iHour_Time = 3600;
	// 1분
	private const int m_iMin_Time = 60;

	// 미리 만들어 두는 카드 수 (생산 유닛 카드, 영웅 강화/진화 카드)
	private int m_iBefore_Card_Count = 9;

	// 스크롤에 만든 카드들을 모두 지운다.
	public void Destroy_Card()
	{
		// Unity's Destroy takes effect at the end of the frame, so the objects briefly outlive
		// this loop; clearing the list afterwards drops the references so the next build starts
		// from an empty list.
		foreach(GameObject Card in m_Card_Array)
		{
			Destroy(Card);
		}
		// The pre-built unit cards in m_Make_Unit_Array and the upgrade lists are left alone so
		// they can be reused.
		m_Card_Array.Clear();
	}

	// 임시 카드 (도움말, 명예의 전당 메뉴) 를 지운다.
	public void Destroy_Temp_Card()
	{
		foreach(GameObject Card in m_Temp_Array)
		{
			Destroy(Card);
		}
		m_Temp_Array.Clear();
	}

	// 팝업으로 올렸던 카드를 스크롤에 다시 보여준다. (카드를 누르면 크기를 0.0001 로 줄여 둔다)
	public void Destroy_View()
	{
		// Both the per-screen cards and the pre-built unit-production cards are restored, since
		// either kind may have been shrunk when it was opened as a popup.
		foreach(GameObject Card in m_Card_Array)
		{
			View_Card(Card);
		}
		foreach(GameObject Card in m_Make_Unit_Array)
		{
			View_Card(Card);
		}
	}

	void View_Card(GameObject Card)
	{
		// Only a card still at the shrunk scale 0.0001 is touched, and a card at any other scale
		// is left as is. A card wrapped in Card_Resize goes back to the Card_Resize template's
		// scale; any other card goes back to 1.
		if(Card.transform.localScale.x == 0.0001f)
		{
			if(Card.GetComponent<Card_Resize>() != null)
			{
				Card.transform.localScale = Ui_Link.instance.m_Card_Resize.gameObject.transform.localScale;
			}
			else
			{
				Card.transform.localScale = new Vector3(1f, 1f, 1f);
			}
		}
	}

	// 모든 스크롤 패널을 숨긴다.
	public void Hide_Panel()
	{
		// Every scroll frame is switched off, so a caller that then activates one frame leaves
		// only that frame visible.
		m_obj_In_Frame.gameObject.SetActive(false);
		m_obj_Out_Frame.gameObject.SetActive(false);

		m_obj_Friend_Frame.gameObject.SetActive(false);
		m_obj_Friend_Invite_Frame.gameObject.SetActive(false);
		m_obj_Friend_Invite_Count_Frame.gameObject.SetActive(false);
		m_obj_Game_Friend_Scroll_Frame.gameObject.SetActive(false);

		m_obj_Setting_Hero_Frame.gameObject.SetActive(false);
		m_obj_Setting_Second_Hero_Arena_Frame.gameObject.SetActive(false);
		m_obj_Setting_Friend_Arena_Frame.gameObject.SetActive(false);
		m_obj_Setting_Friend_Frame.gameObject.SetActive(false);
		m_obj_Setting_Unit_Frame.gameObject.SetActive(false);

		m_obj_Post_Frame.gameObject.SetActive(false);
		m_obj_GaCha_Frame.gameObject.SetActive(false);
		m_obj_Help_Frame.gameObject.SetActive(false);

		m_obj_Upgrade_Hero_Frame.gameObject.SetActive(false);
		m_obj_Upgrade_Hero_Evolve_Frame.gameObject.SetActive(false);
		m_obj_Upgrade_Material_Frame.gameObject.SetActive(false);
		m_obj_Upgrade_Evolve_Frame.gameObject.SetActive(false);

		m_obj_Scenario_Scroll_Frame.gameObject.SetActive(false);

		m_obj_Unit_Inven_Scroll_Frame.gameObject.SetActive(false);
		m_obj_Unit_Make_Scroll_Frame.gameObject.SetActive(false);
		m_obj_Hero_In_Scroll_Frame.gameObject.SetActive(false);
		m_obj_Item_Scroll_Frame.gameObject.SetActive(false);

		m_obj_PVP_Scroll_Frame.gameObject.SetActive(false);
		m_obj_Battle_Hero_Scroll_Frame.gameObject.SetActive(false);
		m_obj_Honor_Frame.gameObject.SetActive(false);
	}

	// 게임 시작할때 재사용하는 카드들 (생산 유닛, 영웅 강화, 영웅 진화) 을 미리 만들어 둔다.
	public void Before_Create_Scroll()
	{
		// 유닛 생산 카드
		for(int i = 0; i < m_iBefore_Card_Count; i++)
		{
			// Unit cards are laid out in a row 250 units apart. With the count at 9, the x
			// positions run 0, 250, ..., 2000.
			Vector3 temp = new Vector3( (float)i * (float)250 , 0 , 0 );

			GameObject Scroll_Resize = (GameObject)Ui_Link.instance.m_Card_Resize;
			// Each unit card has two levels: a Card_Resize wrapper under the unit-make grid, and
			// the unit card placed inside the wrapper's scale frame.
			GameObject NewObj_Resize = (GameObject)(UnityEngine.Object.Instantiate( Scroll_Resize, new Vector3( 0 , 0 , 0.0001f ) , UnityEngine.Quaternion.Euler( 0 , 0 , 0.0001f ))) as GameObject;
			NewObj_Resize.transform.parent = m_obj_Unit_Make_Scroll_Grid.transform;
			// Setting parent keeps the world transform, so local position, scale and rotation are
			// set again from the template after parenting.
			NewObj_Resize.transform.localPosition = temp;
			NewObj_Resize.transform.localScale = Scroll_Resize.gameObject.transform.localScale;
			NewObj_Resize.transform.localRotation = Scroll_Resize.gameObject.transform.localRotation;

			// GetScaleFrame gives the inner object that the card is parented to. SetCardFrame then
			// hands the finished card back to the wrapper.
			GameObject NewObj_ScaleFrame = NewObj_Resize.GetComponent<Card_Resize>().GetScaleFrame();

			GameObject Card = (GameObject)(UnityEngine.Object.Instantiate( r_Unit_Scroll_Item , new Vector3( 0 , 0 , 0.0001f ) , UnityEngine.Quaternion.Euler( 0 , 0 , 0.0001f ))) as GameObject;
			Card.transform.parent = NewObj_ScaleFrame.transform;
			Card.transform.localPosition = r_Unit_Scroll_Item.gameObject.transform.localPosition;
			Card.transform.localScale = r_Unit_Scroll_Item.gameObject.transform.localScale;
			Card.transform.localRotation = r_Unit_Scroll_Item.gameObject.transform.localRotation;

			NewObj_Resize.GetComponent<Card_Resize>().SetCardFrame( Card );

			// The wrapper is stored rather than the inner card, so View_Card later finds
			// Card_Resize on it and restores the template scale.
			m_Make_Unit_Array.Add( NewObj_Resize );
		}

		// 영웅 강화 카드
		Before_Create_Upgrade_Card(m_obj_Upgrade_Hero_Grid, m_Upgrade_Hero_Array);
		// The grid receives the same list object that was just filled, so it works on these
		// pre-built cards.
		m_obj_Upgrade_Hero_Grid.GetComponent<Upgrade_Hero_Scroll_Grid>().SetArray(m_Upgrade_Hero_Array);

		// 영웅 진화 카드
		Before_Create_Upgrade_Card(m_obj_Upgrade_Hero_Evolve_Grid, m_Upgrade_Hero_Evolve_Array);
		m_obj_Upgrade_Hero_Evolve_Grid.GetComponent<Upgrade_Hero_Evolve_Scroll_Grid>().SetArray(m_Upgrade_Hero_Evolve_Array);
	}

	// 업그레이드 센터 그리드에 영웅 카드를 세로로 만들어 둔다.
	void Before_Create_Upgrade_Card(GameObject Grid, ArrayList CardList)
	{
		// Cards are stacked downward 135 units apart: card i sits at y = -135 * i, so the ninth
		// card (i = 8) is at y = -1080.
		for(int i = 0; i < m_iBefore_Card_Count; i++)
		{
			GameObject Upgrade_Hero_Card;

			Upgrade_Hero_Card = Instantiate(r_Upgrede_Center_Unit_Scroll_Item, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
			Upgrade_Hero_Card.transform.parent = Grid.transform;
			Upgrade_Hero_Card.transform.localPosition = new Vector3(0f, i * (-135f), 0f);
			Upgrade_Hero_Card.transform.localScale = new Vector3(1, 1, 1);

			// Entries are appended to the caller's list without clearing it first.
			CardList.Add(Upgrade_Hero_Card);
		}
	}

	// 서브 퀘스트 구매 카드 출력
	public void Create_Quest_Scroll_Frame()
	{
		// This call has to come before the activation below; otherwise it would switch
		// m_obj_Out_Frame off again.
		Hide_Panel();

		m_obj_Out_Frame.gameObject.SetActive(true);

		// Gold is read once before the loop, so every card's price colour is compared against the
		// same amount.
		int iMyCoin = Game_Ui_Controller.instance.GetCoin();	// 현재 보유 Gold

		List<QuestManager.QuestProductDto> SubQuestList = QuestManager.instance.GetSubQuestInfo();

		// Counts the cards placed so far. It gives each card's x slot and decides at the end
		// whether dragging is enabled.
		int Quest_Card_Count = 0;

		for(int i = 0; i < SubQuestList.Count; i++)
		{
			// The static table row supplies the title, price, description and icon. The DTO
			// supplies the id and the special-reward data.
			QuestSubTable QuestTable = QuestManager.instance.FindQuestSubCacheInfo(SubQuestList[i].iStaticQuestId);

			// Cards sit Out_Scroll_Distance apart along x, so the third card (count 2) is at 2 *
			// Out_Scroll_Distance.
			Vector3 temp = new Vector3( (float)(Quest_Card_Count * Out_Scroll_Distance) , (float)0 , 0 );

			GameObject Card = (GameObject)(UnityEngine.Object.Instantiate( r_Quest_Scroll_Item , new Vector3( 0 , 0 , 0.0001f ) , UnityEngine.Quaternion.Euler( 0 , 0 , 0.0001f ))) as GameObject;

			Card.transform.parent = m_obj_Out_Grid.transform;
			Card.transform.localPosition = temp;
			Card.transform.localScale = new Vector3(1, 1, 1);
			// Linking the card to the outgoing frame's panel lets a drag that starts on the card
			// scroll that panel.
			Card.GetComponent<UIDragPanelContents>().panel = m_obj_Out_Frame.GetComponent<UIPanel>();
			Card.GetComponent<QuestSub_Buy_Controller>().Set_QuestSub_ID(SubQuestList[i].iStaticQuestId);

			// 스페셜 퀘스트는 보상을 따로 가진다.
			if(SubQuestList[i].bSpecial)
			{
				Card.GetComponent<QuestSub_Buy_Controller>().Set_Special_Quest(SubQuestList[i].iRewardCoin, SubQuestList[i].iRewardStaticItemId);
			}

			// Children are matched by exact object name, so a child with any other name is left
			// unfilled.
			Transform[] allChildren = Card.GetComponentsInChildren<Transform>();
			foreach (Transform child in allChildren)
			{
				if( child.name == "Label(Name)")
				{
					child.GetComponent<UILabel>().text = QuestTable.szTitle;
					LocalizeManager.instance.SetLaocalizeFont(child.gameObject);
				}
				if( child.name == "Label(Money)")
				{
					// When gold is short, the price gets the NGUI colour prefix [FF0000] and is
					// drawn red. When gold equals the price exactly, the price still shows in the
					// normal colour.
					if(iMyCoin >= QuestTable.iQuestPrice)
					{
						child.GetComponent<UILabel>().text = QuestTable.iQuestPrice.ToString();
					}
					else
					{
						child.GetComponent<UILabel>().text = "[FF0000]" + QuestTable.iQuestPrice.ToString();
					}
					LocalizeManager.instance.SetLaocalizeFont(child.gameObject);
				}
				if( child.name == "Label(info)")
				{
					child.GetComponent<UILabel>().text = QuestTable.szQuestContent;
					LocalizeManager.instance.SetLaocalizeFont(child.gameObject);
				}
				if( child.name == "_icon")
				{
					// The icon prefab is loaded by name from Resources under Prefab/UI/Quest and
					// placed under the _icon child. The prefab's local position and scale are
					// reapplied after parenting.
					GameObject Icon_Prefab = Resources.Load("Prefab/UI/Quest/" + QuestTable.szQuestIcon) as GameObject;
					GameObject icon = Instantiate(Icon_Prefab, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
					icon.transform.parent = child.transform;
					icon.transform.localPosition = Icon_Prefab.transform.localPosition;
					icon.transform.localScale = Icon_Prefab.transform.localScale;
				}
			}

			Quest_Card_Count++;
			m_Card_Array.Add( Card );
		}

		// Dragging is turned on only when the cards outnumber m_iScroll_Drag_Enable_Count; at
		// exactly that count the panel stays fixed.
		if( Quest_Card_Count > m_iScroll_Drag_Enable_Count )
		{
			m_obj_Out_Frame.GetComponent<UIDraggablePanel>().enabled = true;
		}
		else
		{
			m_obj_Out_Frame.GetComponent<UIDraggablePanel>().enabled = false;
		}
	}

	// 남은 시간으로 즉시 완료에 필요한 보석 수 (1분당 보석 1개, 남은 분은 올림)
	public int QuickGemCount(int Time)
	{
		// The division is done in float so the remainder can round up: 61 seconds gives about
		// 1.017 and costs 2 gems, 60 seconds costs 1, and 0 costs 0.
		return Mathf.CeilToInt((float)Time / (float)m_iMin_Time);
	}

	// 시간 문자열 ex) 1시간 30분 10초 (0 인 단위는 빼준다)
	public string SetTime_String_Setting(int Time)
	{
		// Hours take whole 3600-second blocks, minutes come from what is left, and seconds from
		// the remainder of 60. For example, 5410 gives 1 hour, 30 minutes and 10 seconds.
		int hour = Time / m_iHour_Time;
		int min = (Time % m_iHour_Time) / m_iMin_Time;
		int sec = Time % m_iMin_Time;

		string formString = string.Empty;

		if(hour > 0)
		{
			formString += hour.ToString() + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_TIME_HOUR);
		}
		if(min > 0)
		{
			if(formString != string.Empty) formString += " ";
			formString += min.ToString() + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_TIME_MINITE);
		}
		// Seconds are also written when nothing else was, so 0 gives the seconds text for 0 rather
		// than an empty string. 3600 gives only the hour part.
		if(sec > 0 || formString == string.Empty)
		{
			if(formString != string.Empty) formString += " ";
			formString += sec.ToString() + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_TIME_SECOND);
		}

		return formString;
	}

	// 시간, 분 문자열 ex) 2시간 5분
	public string GetTime_HourMin_Setting(int Time)
	{
		// Both parts are always shown, even when zero, and leftover seconds are dropped: 7530
		// gives 2 hours 5 minutes.
		int hour = Time / m_iHour_Time;
		int min = (Time % m_iHour_Time) / m_iMin_Time;

		return hour.ToString() + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_TIME_HOUR) + " "
			+ min.ToString() + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_TIME_MINITE);
	}

	// 프로그래스바 시간 ex) 29:30:40 , 초를 빼면 29:30
	public string GetTime_ProgressBar_Setting(int Time, bool Sec_View)
	{
		// Hours are not wrapped at 24, so 106240 seconds shows 29:30:40. The d2 format pads to two
		// digits, but longer values keep all their digits.
		int hour = Time / m_iHour_Time;
		int min = (Time % m_iHour_Time) / m_iMin_Time;
		int sec = Time % m_iMin_Time;

		if(Sec_View)
		{
			return hour.ToString("d2") + ":" + min.ToString("d2") + ":" + sec.ToString("d2");
		}

		return hour.ToString("d2") + ":" + min.ToString("d2");
	}

	// 지난 시간 문자열 ex) 3일 전, 2시간 전, 5분 전
	public string GetTime_BeforeString_Setting(int Time)
	{
		// Day, hour and minute are each the total divided by their own unit, not remainders, and
		// the largest non-zero unit is chosen. 90000 gives 1 day, 7200 gives 2 hours, and anything
		// under 60 gives 0 minutes.
		int day = Time / m_iDay_Time;
		int hour = Time / m_iHour_Time;
		int min = Time / m_iMin_Time;

		string formString = string.Empty;
		if (day > 0)
		{
			formString = string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_TIME_DAY_BEFORE), day);
		}
		else if (hour > 0)
		{
			formString = string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_TIME_HOUR_BEFORE), hour);
		}
		else
		{
			formString = string.Format(LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_TIME_MINITE_BEFORE), min);
		}
		return formString;
	}
}
