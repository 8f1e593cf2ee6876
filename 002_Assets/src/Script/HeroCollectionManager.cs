/*
 * Builds and drives the hero collection screen. Start localizes the titles, builds a fixed grid of
 * hero slots and sends the collection request. Create_Collection_Tab_Scroll_Frame then adds one
 * tab button per released collection table, selects the first one, and fills the reward area and
 * hero grid for it through Create_Collection_Reward and CollectionUnitSetting. Slots are reached
 * through m_HeroCard_Map, keyed by row times seven plus slot index, so the grid must exist before
 * any collection is shown. Reward state comes from ArmyManager, and RewardCompleteSetting switches
 * both the screen and the matching tab to the claimed state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class HeroCollectionManager : MonoBehaviour 
{
	//----------------------------------------
	//		프리팹 오브젝트
	//----------------------------------------

	// 팝업창 관련
	public GameObject m_Popup_Frame;						// 아이템 정보 팝업창 부모 오브젝트
	/// <summary>
	/// Most recent hero info popup made by Create_Hero_Info; Close_Hero_Info_Frame destroys the
	/// object held here.
	/// </summary>
	private GameObject m_Hero_Popup_Frame;					// 영웅 정보 팝업창 오브젝트

	//--상단 이름 관련--------------------------------------
	public GameObject m_Scroll_Frame;						// 탭버튼 배치 되는 오브젝트
	public GameObject m_Collection_Name_01;				// 업적리스트 이름 TEXT OBJECT
	public GameObject m_Collection_Name_02;				// 업적리스트 이름 TEXT OBJECT


	//------------------------------------------------------


	//--탭버튼 객체------------------------------------------
	public GameObject m_Collection_Tab_Panel;				// Collection Tab Panel 오브젝트
	public GameObject m_Collection_Tab_Grid;				// Collection Tab Grid 오브젝트
	public GameObject m_Collection_Tab_Button;			// Collection Tab Button 오브젝트
	//------------------------------------------------------

	//--업적리스트 객체-------------------------------------
	public GameObject m_Collection_Tab_Name;				// 탭버튼 같은 스타일 이름
	public GameObject m_Collection_Panel;					// 업적리스트 패널
	public GameObject m_Collection_List_Panel;			// 업적리스트 패널 프리팹
	public GameObject m_Collection_List;					// 업적리스트 그리드
	public GameObject m_Collection_List_Count_Text;		// 업적 보유 숫자 text
	public GameObject m_Collection_Hero_Info_Popup;		// 영웅 정보 팝업창 프리팹
	//------------------------------------------------------

	//--업적리스트 보상물 객체------------------------------
	public GameObject m_Reward_Slot_01; // 보상 01
	public GameObject m_Reward_Slot_02; // 보상 02
	public GameObject m_Reward_Slot_03; // 보상 03

	public GameObject m_Reward_Button; // 보상 아이템들 누를때 나오는 영역
	public GameObject m_Reward_Complete; // 보상 완료 오브젝트
	public GameObject m_Reward_On; // 보상 완료 오브젝트 유니클 보상 버튼 on 되면 나온다

	public GameObject m_Reward_Complete_Text;
	public GameObject m_Reward_Complete_Text_2;
	
	//------------------------------------------------------

	//--스크롤 관련 변수------------------------------------
	public ArrayList m_Card_Array = new ArrayList();			//스크롤 영역생성 Frame관련 miniItemFrame Data 저장 배열
	/// <summary>
	/// Tab button objects in creation order; each carries a Collection_Type_Controller whose
	/// collection id is matched when a tab is selected or marked complete.
	/// </summary>
	public ArrayList m_TopButton_Array = new ArrayList();		//스크롤 영역생성 Frame관련 miniItemFrame Data 저장 배열

	public ArrayList m_HeroCard_Array = new ArrayList();		//영웅카드 오브젝트 리스트
	/// <summary>
	/// Slot objects keyed by row * 7 + slot index, so row 2, slot03 gives 2 * 7 + 2 = 16;
	/// CollectionUnitSetting reads keys 0 to Count - 1 in order.
	/// </summary>
	private Dictionary<int, GameObject> m_HeroCard_Map = new Dictionary<int, GameObject>();
	//-----------------------------------------------------

	#region SingleTon Script
	//==============================================
	// 싱글턴
	//==============================================
	private static HeroCollectionManager s_Instance = null;
	/// <summary>
	/// Returns the cached instance, otherwise the first HeroCollectionManager found in the scene,
	/// otherwise a fresh one on a new GameObject.
	/// </summary>
	public static HeroCollectionManager instance
	{
		get
		{
			if( s_Instance == null ) 
			{
				s_Instance = FindObjectOfType( typeof (HeroCollectionManager) ) as HeroCollectionManager;
				if( s_Instance == null ) 
				{
					GameObject Go = new GameObject( "HeroCollectionManager" );
					s_Instance = Go.AddComponent( typeof(HeroCollectionManager) ) as HeroCollectionManager;
				}
			} 

			return s_Instance;
		}
	}

	void OnApplicationQuit() 
	{
		// Clears the static reference so the getter does not hand out this instance after the
		// application quits.
		s_Instance = null;
	}



	//=========================================
	// 카드 리소스 리턴 처리
	//=========================================

	public void Destroy_Card() 
	{
		// Destroys every reward box created so far; the list is cleared only after the loop
		// because changing it during the foreach would throw.
		foreach( GameObject Card in m_Card_Array ) 
		{
			Object.Destroy( Card );
		}
		m_Card_Array.Clear();
	}
	#endregion
	//===========================
	// 초기화 처리
	//===========================

	void Start()
	{
		// 타이틀 셋팅
		LocalizeManager.instance.SetLocalTextKey(m_Collection_Name_01.gameObject, String_Define.T_String.TB_COLLECTION);
		LocalizeManager.instance.SetLocalTextKey(m_Collection_Name_02.gameObject, String_Define.T_String.TB_COLLECTION);


		// 업적 스크롤 영역 Setting
		Create_Collection_Scroll_Frame();

		// 업적서버 데이터를 가져옴
		ComeInCollectionPacket.instance.ComeInCollectionPacketSendMessage();
	}

	/// <summary>
	/// Escape is polled once per frame, and a single press starts the return to town.
	/// </summary>
	void LateUpdate()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) 
		{
			RecomeTown();
		}
	}
	/// <summary>
	/// 타운으로 복귀
	/// </summary>
	private void RecomeTown()
	{
		// Offline play moves straight to the next scene step; online play goes through
		// EnterTownProcess instead.
		if (SettingManager.instance.m_eSetNetState == SettingManager.NETWORK.OFF_LINE)
		{
			GameLoopManager.instance.SetGameState(GameLoopManager.INIT_STEP.NEXTSCENE);
		}
		else
		{
			EnterTownProcess();
		}
	}


	private void EnterTownProcess()
	{
		// Shows the delay frame before asking GameLoopManager for the full-sync return to town.
		SysComManager.instance.ViewDelayFrame("HeroCollectionManager.EnterTownProcess()");
		GameLoopManager.instance.SetGameState(GameLoopManager.INIT_STEP.FULLSYNC_RECOME_TOWN);
	}

	// Collection 스크롤 영역생성 Frame (하드코딩)
	public void Create_Collection_Scroll_Frame() 
	{


		// The panel is placed under m_Scroll_Frame and then given the prefab's own local position
		// and scale, because setting the parent keeps the world placement.
		m_Collection_Panel = Instantiate(m_Collection_List_Panel, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
		m_Collection_Panel.transform.parent = m_Scroll_Frame.transform;
		m_Collection_Panel.transform.localPosition = m_Collection_List_Panel.transform.localPosition;
		m_Collection_Panel.transform.localScale = m_Collection_List_Panel.transform.localScale;

		
		int i = 0;
		// One row card is made per slot count from TableManager, and each card holds seven hero
		// slots.
		int iCount = TableManager.instance.GetCollectionMaxSlot();

		for (int j = 0; j < iCount; j++) 
		{
			// Rows are stacked 125 units apart downward: row 0 sits at y 0 and row 3 at y -375.
			Vector3 CardPosition = new Vector3 ( 0, j * -125, -100);
			
			GameObject Card = Instantiate(m_Collection_List, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
			Card.transform.parent = m_Collection_Panel.GetComponent<Collection_Panel>().m_Collection_Grid.transform;
			Card.transform.localPosition = CardPosition;
			Card.transform.localScale = new Vector3(1, 1, 1);
			// Hooks the card into the panel's drag handling so that dragging a card scrolls the
			// list.
			Card.GetComponent<UIDragPanelContents>().panel = m_Collection_Panel.GetComponent<UIPanel>();

			
			// Inactive children are included so that slots hidden earlier are still found.
			Transform [] children = Card.GetComponentsInChildren<Transform>(true);
			foreach (Transform child1 in children) 
			{
				for (int j1 = 0; j1 < 7; j1++)
				{
					// Matches children named slot01 to slot07; ToString("d2") pads 1 to "01".
					if (child1.name == "slot" + (j1 + 1).ToString("d2"))
					{
						// Slot numbers run on across rows: row 1, slot01 gets 7.
						child1.GetComponent<Collection_Hero_Info_Button>().SetStaticNumber(j * 7 + j1);
						i++;

						// Dictionary.Add throws on a repeated key, so this grid must be built only
						// once and each card needs unique slot names.
						m_HeroCard_Map.Add(j * 7 + j1, child1.gameObject);
					}
				}

				
			}
		}
	}

	// 업적 스크롤패널 리셋함수
	public void ResetCollectionScroll()
	{
		// Returns the scroll panel to its start position (-110, -56, 0) and sets its vertical
		// scroll offset to 0.
		m_Collection_Panel.transform.localPosition = new Vector3 (-110, -56, 0);
		m_Collection_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_Y(0);
	}


	/// <summary>
	/// 상단 탭 스크롤 영역생성 Frame (하드코딩)
	/// </summary>
	public void Create_Collection_Tab_Scroll_Frame()
	{ 
		int i = 0;
		int Max = 0;

		// Only tables with iRelease equal to 1 get a tab, laid out 100 units apart in the order
		// the table map yields them.
		foreach (CollectionTable collectionTable in TableManager.instance.GetCollectionTableMap().Values) 
		{
			if (collectionTable.iRelease == 1)
			{
				Vector3 TopButtonPosition = new Vector3 ( i * 100, 0, -100);			
				GameObject TopButton = Instantiate(m_Collection_Tab_Button, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
				TopButton.transform.parent = m_Collection_Tab_Grid.transform;
				TopButton.transform.localPosition = TopButtonPosition;
				TopButton.transform.localScale = new Vector3(1, 1, 1);
				TopButton.GetComponent<UIDragPanelContents>().panel = m_Collection_Tab_Panel.GetComponent<UIPanel>();
	            
				TopButton.GetComponent<Collection_Type_Controller>().SetCollectionID(collectionTable.iID);
			
				m_TopButton_Array.Add(TopButton);

				// Max holds the id of the first released table, not the largest id, and that tab
				// starts selected; if none is released it stays 0, and the lookup in
				// Create_Collection_Reward then needs a table with id 0.
				if (i == 0)
				{
					Max = collectionTable.iID;
				}
				i++;
			}
		}

		// 최상위 버튼 On
		for (int j = 0; j < m_TopButton_Array.Count; j++)
		{
			// Only the button whose id equals Max shows its select icon.
			int iTopNumber = ((GameObject)m_TopButton_Array[j]).GetComponent<Collection_Type_Controller>().GetCollectionID();
			if (iTopNumber == Max)
			{
				((GameObject)m_TopButton_Array[j]).GetComponent<Collection_Type_Controller>().m_Icon_Select.gameObject.SetActive(true);
			}
			else
			{
				((GameObject)m_TopButton_Array[j]).GetComponent<Collection_Type_Controller>().m_Icon_Select.gameObject.SetActive(false);
			}
		}


		// 보상 셋팅
		Create_Collection_Reward(Max);

		// 전체 업적 영웅 보유 셋팅
		CollectionUnitSetting(Max);

		//로딩창 가림 Off
		SysComManager.instance.HideDelayFrame("HeroCollection Manager.Create_Collection_Tab_Scroll_Frame()");
		
	}


	/// <summary>
	/// 보상 출력하기
	/// </summary>
	public void Create_Collection_Reward(int CollectionID)
	{
		// 리스트 가저온 즉시 맨위로 초기화
		Reset_Collection_Scroll();

		// Direct dictionary indexing, so an id missing from the table map throws
		// KeyNotFoundException.
		CollectionTable collectionTable = TableManager.instance.GetCollectionTableMap()[CollectionID];		
		m_Collection_Tab_Name.GetComponent<UILabel>().text = collectionTable.szName;
		LocalizeManager.instance.SetLaocalizeFont(m_Collection_Tab_Name.gameObject);

		// 보상 제트빌 출력

		string Reward = collectionTable.iReward;
		// iReward is a ';'-separated list of entries, each a one-letter type code followed by a
		// number, such as "c500;g10".
		string[] Reward_String = Reward.Split(';');

		TreasureManager.RewardDto tempRewardDto = new TreasureManager.RewardDto();

		// Moves the select icon to the tab for CollectionID, so the highlighted tab follows
		// whichever collection is shown.
		for (int j = 0; j < m_TopButton_Array.Count; j++) 
		{
			int iTopNumber = ((GameObject)m_TopButton_Array[j]).GetComponent<Collection_Type_Controller>().GetCollectionID();
			if (iTopNumber == CollectionID)
			{
				((GameObject)m_TopButton_Array[j]).GetComponent<Collection_Type_Controller>().m_Icon_Select.gameObject.SetActive(true);
			}
			else
			{
				((GameObject)m_TopButton_Array[j]).GetComponent<Collection_Type_Controller>().m_Icon_Select.gameObject.SetActive(false);
			}
		}

		


		// Each entry fills the reward dto by its type letter and is shown in a slot: the first in
		// slot 1, the second in slot 2, the third and any later ones in slot 3. An empty entry,
		// such as one after a trailing ';', makes Substring(0, 1) throw.
		for (int i = 0; i < Reward_String.Length; i++)
		{
			// An item entry such as "i12" becomes item 12 with count and mastery 1 and reward type
			// 20.
			if (Reward_String[i].ToString().Substring(0,1) == "i")
			{
				//아이템
				int length = Reward_String[i].ToString().Length;
				// Substring(1, length - 1) drops the type letter: "c500" has length 4, so
				// Substring(1, 3) gives "500". Convert.ToInt32 throws FormatException if the rest
				// is not a number.
				int RewardItemID = System.Convert.ToInt32(Reward_String[i].ToString().Substring(1, length - 1));

				tempRewardDto.item.iStaticItemId = RewardItemID;
				tempRewardDto.item.iItemNumber = 1;
				tempRewardDto.item.iItemMastery = 1;

				tempRewardDto.iRewardType = 20;					
			}

			// A hero entry sets the unit id with mastery 1 and reward type 21.
			if (Reward_String[i].ToString().Substring(0,1) == "u")
			{
				//영웅
                int length = Reward_String[i].ToString().Length;
				int RewardHeroID = System.Convert.ToInt32(Reward_String[i].ToString().Substring(1, length - 1));

				tempRewardDto.unit.iStaticUnitId = RewardHeroID;
				tempRewardDto.unit.iUnitMastery = 1;

				tempRewardDto.iRewardType = 21;
			}

			// The remaining letters each set one amount with their own reward type: c 1, g 2, m 3,
			// e 4, p 10, f 11, h 12. An unknown letter sets nothing but still passes the dto to a
			// slot.
			if (Reward_String[i].ToString().Substring(0,1) == "c")
			{
				//코인
				int length = Reward_String[i].ToString().Length;
				int RewardCoin = System.Convert.ToInt32(Reward_String[i].ToString().Substring(1, length - 1));
				
				tempRewardDto.iCoin = RewardCoin;
				tempRewardDto.iRewardType = 1;
			}
			
			if (Reward_String[i].ToString().Substring(0,1) == "g")
			{
				//유료 재화
				int length = Reward_String[i].ToString().Length;
				int RewardGem = System.Convert.ToInt32(Reward_String[i].ToString().Substring(1, length - 1));

				tempRewardDto.iGem = RewardGem;
				tempRewardDto.iRewardType = 2;
			}

			if (Reward_String[i].ToString().Substring(0,1) == "m")
			{
				//마나
				int length = Reward_String[i].ToString().Length;
				int RewardMana = System.Convert.ToInt32(Reward_String[i].ToString().Substring(1, length - 1));

				tempRewardDto.iMana = RewardMana;
				tempRewardDto.iRewardType = 3;
			}

			if (Reward_String[i].ToString().Substring(0,1) == "e")
			{
				//경험치
				int length = Reward_String[i].ToString().Length;
				int RewardExp = System.Convert.ToInt32(Reward_String[i].ToString().Substring(1, length - 1));

				tempRewardDto.iExp = RewardExp;
				tempRewardDto.iRewardType = 4;
			}
		
			if (Reward_String[i].ToString().Substring(0,1) == "p")
			{
				//무료 다이아 = Coupon
				int length = Reward_String[i].ToString().Length;
				int RewardCoupon = System.Convert.ToInt32(Reward_String[i].ToString().Substring(1, length - 1));

				tempRewardDto.iCoupon = RewardCoupon;
				tempRewardDto.iRewardType = 10;
			}

			if (Reward_String[i].ToString().Substring(0,1) == "f")
			{
				//우정포인트
				int length = Reward_String[i].ToString().Length;
				int RewardFriendShipPoint = System.Convert.ToInt32(Reward_String[i].ToString().Substring(1, length - 1));

				tempRewardDto.iFriendshipPoint = RewardFriendShipPoint;
				tempRewardDto.iRewardType = 11;
			}

			if (Reward_String[i].ToString().Substring(0,1) == "h")
			{
				//명예
				int length = Reward_String[i].ToString().Length;
				int RewardTrophy = System.Convert.ToInt32(Reward_String[i].ToString().Substring(1, length - 1));

				tempRewardDto.iTrophy = RewardTrophy;
				tempRewardDto.iRewardType = 12;
			}			

			if (i == 0)
			{
				GameObject tempItemBox = TreasureManager.instance.SetRewardBox(m_Reward_Slot_01, tempRewardDto, 0);
				m_Card_Array.Add(tempItemBox);
			}
			else if (i == 1)
			{
				GameObject tempItemBox = TreasureManager.instance.SetRewardBox(m_Reward_Slot_02, tempRewardDto, 0);
				m_Card_Array.Add(tempItemBox);
			}
			else 
			{
				GameObject tempItemBox = TreasureManager.instance.SetRewardBox(m_Reward_Slot_03, tempRewardDto, 0);
				m_Card_Array.Add(tempItemBox);
			}

			// 보상완료 메시지
			m_Reward_Complete_Text.GetComponent<UILabel>().text = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_QUEST_REWARD) + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_SOCIAL_ACCEPT);
			m_Reward_Complete_Text_2.GetComponent<UILabel>().text = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_QUEST_REWARD) + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_SOCIAL_ACCEPT);
			LocalizeManager.instance.SetLaocalizeFont(m_Reward_Complete_Text.gameObject);
			LocalizeManager.instance.SetLaocalizeFont(m_Reward_Complete_Text_2.gameObject);
		}
		// 보유 숫자

		string HeroID = collectionTable.iUnitID;
		string[] Hero_ID_String = HeroID.Split(';');


		int z = 0; //영웅 보유 숫자

		for (int i = 0; i < Hero_ID_String.Length; i++)
		{
			// Each unit id must be numeric; the owned count z rises by one for each id that
			// ArmyManager reports as held.
			int HeroStaticID = System.Convert.ToInt32(Hero_ID_String[i].ToString());
			bool bHero = ArmyManager.instance.GetCollectionUnitHaveCheck(HeroStaticID);
			if (bHero)
			{
				z++;
			}
		}

		// NGUI colour tags render text such as "COLLECT 3 / 5" with green and yellow parts; the
		// total is the number of ids in iUnitID.
		m_Collection_List_Count_Text.GetComponent<UILabel>().text = "[00ff00]COLLECT[-]  [ffff00]" + z + "[-] / " + Hero_ID_String.Length;
		LocalizeManager.instance.SetLaocalizeFont(m_Collection_List_Count_Text.gameObject);


		// 보상 완료여부 확인해서 완료된게 있으면 셋팅
		int iRewardFlag = ArmyManager.instance.GetCollectionStatusCheck(CollectionID);
		// Status 0 turns the claim button on only when every listed hero is owned (z >= count,
		// e.g. 5 of 5). Status 1 turns it on regardless of ownership. Any other value shows the
		// collection as already claimed.
		if (iRewardFlag == 0)
		{
			// 완료 오브젝트 OFF
			m_Reward_Complete.gameObject.SetActive(false);

			// 모든 유닛을 보유했는지 체크
			if (Hero_ID_String.Length <= z)
			{
				// Real 보상 버튼 ON
				m_Reward_On.gameObject.SetActive(true);

				// Real 보상 버튼 활성화
				m_Reward_Button.GetComponent<Collection_Reward_Button>().SetRewardFlag(true);

			}
			else
			{
				// Real 보상 버튼 Off
				m_Reward_On.gameObject.SetActive(false);

				// Real 보상 버튼 비활성화
				m_Reward_Button.GetComponent<Collection_Reward_Button>().SetRewardFlag(false);
			}

		}
		else if (iRewardFlag == 1)
		{ 
			// 보유 했을때 무조건으로 보상 활성화

			// 완료 오브젝트 OFF
			m_Reward_Complete.gameObject.SetActive(false);

			// Real 보상 버튼 ON
			m_Reward_On.gameObject.SetActive(true);

			// Real 보상 버튼 활성화
			m_Reward_Button.GetComponent<Collection_Reward_Button>().SetRewardFlag(true);
		}
		else
		{
			// 완료 오브젝트 ON
			m_Reward_Complete.gameObject.SetActive(true);

			// Real 보상 버튼 Off
			m_Reward_On.gameObject.SetActive(false);

			// Real 보상 버튼 비활성화
			m_Reward_Button.GetComponent<Collection_Reward_Button>().SetRewardFlag(false);
			
		}

		// Tells the reward button which collection it belongs to, whatever the status branch above
		// chose.
		m_Reward_Button.GetComponent<Collection_Reward_Button>().SetRewardNumber(CollectionID);



	}

	// 업적 Tab 타입 눌렀을때 셋팅
	public void CollectionUnitSetting(int CollectionID)
	{
		// The same KeyNotFoundException rule as in Create_Collection_Reward applies to unknown
		// ids.
		CollectionTable collectionTable = TableManager.instance.GetCollectionTableMap()[CollectionID];

		string HeroID = collectionTable.iUnitID;
		
		string[] Hero_ID_String = HeroID.Split(';');

		
		// More than 28 heroes enables dragging the panel; 28 or fewer keeps it fixed.
		if (Hero_ID_String.Length > 28)
		{
			m_Collection_Panel.GetComponent<UIDraggablePanel>().enabled = true;
		}
		else
		{
			m_Collection_Panel.GetComponent<UIDraggablePanel>().enabled = false;
		}

		

		// Walks keys 0 to Count - 1, so the map must hold every key in that range. With 10 ids,
		// slots 0 to 9 are shown and filled, and the rest are cleared and hidden.
		for (int i = 0; i < m_HeroCard_Map.Count; i++)
		{
			if (i < Hero_ID_String.Length)
			{
				int HeroStaticID = System.Convert.ToInt32(Hero_ID_String[i].ToString());
				
				m_HeroCard_Map[i].gameObject.SetActive(true);
				m_HeroCard_Map[i].GetComponent<Collection_Soldier_Setting>().SetHeroInfo(HeroStaticID);
				m_HeroCard_Map[i].GetComponent<Collection_Hero_Info_Button>().SetHeroStaticID(HeroStaticID);
			}
			else
			{
				m_HeroCard_Map[i].GetComponent<Collection_Soldier_Setting>().NoHero();
				m_HeroCard_Map[i].gameObject.SetActive(false);
			}
		}
	}

	// 업적 스크롤패널 리셋함수
	public void Reset_Collection_Scroll()
	{
		// Runs first in Create_Collection_Reward, so a newly chosen collection starts at the top
		// of the list.
		m_Collection_Panel.transform.localPosition = new Vector3 (-110, -56, 0);
		m_Collection_Panel.GetComponent<UIPanel>().Set_Scroll_Pos_Y(0);
	}


	/// <summary>
	/// 영웅 정보창 생성
	/// </summary>
	public void Create_Hero_Info(int StaticID)
	{
		// Each call makes a new popup under m_Popup_Frame with the prefab's local position and
		// scale, then fills it for StaticID.
		m_Hero_Popup_Frame = Instantiate(m_Collection_Hero_Info_Popup, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
		m_Hero_Popup_Frame.transform.parent = m_Popup_Frame.transform;
		m_Hero_Popup_Frame.transform.localPosition = m_Collection_Hero_Info_Popup.gameObject.transform.localPosition;
		m_Hero_Popup_Frame.transform.localScale = m_Collection_Hero_Info_Popup.gameObject.transform.localScale;

		m_Hero_Popup_Frame.GetComponent<Collection_Hero_Info_Setting>().HeroInfoSetting(StaticID);
        
	}

	public void Close_Hero_Info_Frame()
	{
		// The null check lets this run when no popup was ever opened.
		if(m_Hero_Popup_Frame != null) Destroy(m_Hero_Popup_Frame.gameObject);

	}

	// 보상 완료시 처리

	public void RewardCompleteSetting(int StaticID)
	{
		// 완료 오브젝트 ON
		m_Reward_Complete.gameObject.SetActive(true);

		// Real 보상 버튼 Off
		m_Reward_On.gameObject.SetActive(false);

		// Real 보상 버튼 비활성화
		m_Reward_Button.GetComponent<Collection_Reward_Button>().SetRewardFlag(false);


		// 보상 완료 처리 컬렉션 리스트에 카드 정보를 추가
		ArmyManager.instance.SetFinishRewardCollection(StaticID);


		// 해당 탭 버튼의 완료 표시 Off
		for (int j = 0; j < m_TopButton_Array.Count; j++)
		{
			// Tabs are matched by collection id, and only the matching tab loses its m_Complete
			// marker.
			int iTopNumber = ((GameObject)m_TopButton_Array[j]).GetComponent<Collection_Type_Controller>().GetCollectionID();
			if (iTopNumber == StaticID)
			{
				((GameObject)m_TopButton_Array[j]).GetComponent<Collection_Type_Controller>().m_Complete.SetActive(false);
			}
		}



	}



	//====================================
	// Server 관련 데이터 정의 Class
	
	/// <summary>
	/// 업적 상태 Dto
	/// </summary>
	public class CollectionStatusDto
	{
		public int iStaticCollectionId = 0; //업적StaticID
		public int iStatus = 0;             //보상완료
	}

	/// <summary>
	/// 업적 유닛 정보 Dto
	/// </summary>
	public class CollectionUnitDto
	{
		public int iStaticUnitId = 0; // 영웅 StaticUnitID
		public bool bNew = false;     // NEW 판단 유무
	}
}
