/*
 * Fills a friend-profile popup from one detail record. Awake writes the fixed headings once.
 * ViewFriendInfo then writes the flag, nickname, level, win/loss text and profile image. It places
 * rank cases and level text into drop-item slots, spawns a hero card and chooses the add or delete
 * button by friendship. It loads the record's ranking list into the ranking manager before reading
 * back the arena and Lorensia ranks. With bViewRank set, both friend buttons are hidden and the
 * rank image and tip replace them. The troop rank is always a dash.
 */
using UnityEngine;

public class Friend_Info_Popup : MonoBehaviour {
	
	//Popup 유저 프로파일
	public GameObject ObjUserProfile;
	
	//국가 text
	public GameObject ObjConturyText;
	//국가 Flag 이미지
	public GameObject ObjFlag;
	//HubID text
	public GameObject ObjHubIDText;
	//HUB ID 이미지
	public GameObject ObjHubID;
	//Level text
	public GameObject ObjLevelText;
	//level 이미지
	public GameObject ObjLevel;
	//total win lost text
	public GameObject ObjTotalWinLoseText;
	//total win lost이미지
	public GameObject ObjTotalWinLose;
	//드롭아이템 리스트
	public GameObject ObjItemList;
	
	//아레나 text
	public GameObject ObjTarenText;
	//아레나 등급
	public GameObject ObjTarenRank;
	//아레나 클래스
	public GameObject ObjTarenClass;
	
	
	//로렌시아 text
	public GameObject ObjLorensiaText;
	//로렌시아 등급
	public GameObject ObjLorensiaRank;
	//로렌시아 상태
	public GameObject ObjLorensiaClass;
	
	//군대 text
	public GameObject ObjTroopsText;
	//군대 등급
	public GameObject ObjTroopsRank;
	//군대 상태
	public GameObject ObjTroopsClass;
	
	//삭제하기 버튼
	public GameObject ObjDeletFriend;
	//삭제하기 text
	public GameObject ObjDeleteText;
	//추가하기 버튼
	public GameObject ObjAddFriend;
	//추가하기 text
	public GameObject ObjAddText;
	
	
	//선택하기 버튼 이미지
	public GameObject ObjSelectMark;
	//유닛 정보
	public GameObject ObjUnitInfo;
	
	//text Tip
	public GameObject ObjTip;
	//Guild이미지
	public GameObject ObjRankImg;

	//back이미지
	public GameObject z_back;
	
	/// <summary>
	/// Runs before any ViewFriendInfo call, so the headings are present even before data arrives;
	/// the level heading is a literal, not a localized key.
	/// </summary>
	void Awake()
	{
		//레벨 텍스트
		ObjLevelText.GetComponent<UILabel>().text = "LEVEL";
		
		//국가
		LocalizeManager.instance.SetLocalTextKey(ObjConturyText.gameObject, String_Define.T_String.TB_FRIEND_INFO_CONTURY, new object[0]);
		//HUB ID
		LocalizeManager.instance.SetLocalTextKey(ObjHubIDText.gameObject, String_Define.T_String.TB_FRIEND_INFO_HUBID, new object[0]);
		//TOTALWINLOSE
		LocalizeManager.instance.SetLocalTextKey(ObjTotalWinLoseText.gameObject, String_Define.T_String.TB_FRIEND_INFO_TOTALWINLOSE, new object[0]);
	
		
		//아레나
		LocalizeManager.instance.SetLocalTextKey(ObjTarenText.gameObject, String_Define.T_String.TB_FREIND_INFO_TAREN, new object[0]);
		//로렌시아
		LocalizeManager.instance.SetLocalTextKey(ObjLorensiaText.gameObject, String_Define.T_String.TB_FRIEND_INFO_LORENSIA, new object[0]);
		//군대
		LocalizeManager.instance.SetLocalTextKey(ObjTroopsText.gameObject, String_Define.T_String.TB_FRIEND_INFO_BAREN, new object[0]);
		//삭제하기
		LocalizeManager.instance.SetLocalTextKey(ObjDeleteText.gameObject, String_Define.T_String.TB_POPUP_FRIEND_DELETE_SUBJECT, new object[0]);
		//추가하기
		LocalizeManager.instance.SetLocalTextKey(ObjAddText.gameObject, String_Define.T_String.TB_FRIEND_INFO_ADD, new object[0]);
		//tip
		LocalizeManager.instance.SetLocalTextKey(ObjTip.gameObject, String_Define.T_String.TB_FREIND_INFO_TIP, new object[0]);
	}
		
	/// <summary>
	/// Expects enemyItem_list, userRanking_list and UnitInfo to be filled; every call instantiates
	/// new item cases and a new hero card under the existing parents.
	/// </summary>
	public void ViewFriendInfo(FriendManager.Friend_Detail_Info friendInfo, bool bViewRank)
	{
		ImageStreamManager.instance.SetFlagImage(ObjFlag.gameObject, friendInfo.szCountry);
		
		//닉네임
		ObjHubID.GetComponent<UILabel>().text = friendInfo.szNickname;
		
		//레벨
		ObjLevel.GetComponent<UILabel>().text = friendInfo.iUserLevel.ToString();
		
		//스크롤 문자열 재정렬
		LocalizeManager.instance.SetLaocalizeFont(ObjHubID.gameObject);
		
		//전적   iWinCountInArena
		LocalizeManager.instance.SetLocalTextKey(ObjTotalWinLose.gameObject, String_Define.T_String.TB_BATTLE_USER_CARD_INFO_WIN_LOSE, 
																				new object[] { friendInfo.iWinCountInArena, friendInfo.iLoseCountInArena });
		//아레나 스크롤 문자열 재정렬
		LocalizeManager.instance.SetLaocalizeFont(ObjTotalWinLose.gameObject);
		
		//이미지
		ImageStreamManager.instance.SetFriendImage(ObjUserProfile.gameObject, friendInfo.hub_uid, friendInfo.iInflowType); 
		
		//드롭아이템 등급 이미지
		for (int i = 0; i < friendInfo.enemyItem_list.Count; i++)
		{
			// The table row's iType picks the slot, a child named "Item"+iType, and its iItemRank
			// picks the case prefab.
			ItemManager.DropItemTable itemTable = ItemManager.instance.FindDropItemCacheInfo(friendInfo.enemyItem_list[i].iStaticItemId);
			// Collects the popup and its active descendants again for every item; inactive slots
			// are skipped, and an item goes into every active child with the matching name.
			Transform[] transform = GetComponentsInChildren<Transform>();
	
			foreach(Transform child in transform)
			{
				// Example: an item with iType 3 goes into the child "Item3", and the child "back3"
				// is hidden below.
				if(child.name == "Item" + itemTable.iType.ToString())
				{
					GameObject itemCase;
					
					itemCase = Resources.Load("Prefab/UI/ItemRank/" + itemTable.iItemRank.ToString() + "_Item_case") as GameObject;
				
					GameObject simpleCase = Instantiate(itemCase, new Vector3 (0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f) ) as GameObject;
					// After parenting, the prefab's local position and scale are copied, so the
					// case sits as laid out in the prefab and not at the world position used by
					// Instantiate.
					simpleCase.transform.parent = child.transform;
					simpleCase.transform.localPosition = itemCase.gameObject.transform.localPosition;
					simpleCase.transform.localScale = itemCase.gameObject.transform.localScale;
					
					// Includes inactive children, so the level objects are found even when the
					// prefab hides them.
					Transform[] simpleCaseTransform = simpleCase.GetComponentsInChildren<Transform>( true );
					foreach(Transform child2 in simpleCaseTransform)
					{
						// Item IDs above the settings cut number show "@level" on _Level; IDs at
						// or below it hide info_level instead.
						if(friendInfo.enemyItem_list[i].iStaticItemId > SettingManager.instance.m_ItemCutNumber)
						{
							if(child2.name == "_Level")
							{
								child2.GetComponent<UILabel>().text = "@"+itemTable.iLevel.ToString();
							}
						}
						else
						{
							if( child2.name == "info_level" )
							{
								child2.gameObject.SetActive(false);
							}
						}
					}
					
					GameObject itemObject = ItemManager.instance.SetDropItemImage( child, friendInfo.enemyItem_list[i].iStaticItemId, -15 );
					itemObject.transform.localPosition = new Vector3(0, 0, 0);
				}
				
				// Hides the child named "back"+iType once an item of that type has been placed.
				if(child.name == "back"+itemTable.iType.ToString())
				{	
					child.gameObject.SetActive(false);
				}
				
			}
		}
		
		//선택 Mark 이미지 비활성화
		ObjSelectMark.SetActive(false);
		
		
		//캐릭터생성
		GameObject card;
		// One fixed card prefab is used for every friend; SetBattleHeroInfo fills it with the
		// record's unit.
		card = Resources.Load("Prefab/UI/Card_Prefab/[Card]43_Hero_(fix)") as GameObject;
		
		GameObject simpleHeroCard = Instantiate( card, new Vector3 (0, 0, 0.0001f), 
												Quaternion.Euler(0, 0, 0.0001f) ) as GameObject;
		simpleHeroCard.transform.parent = ObjUnitInfo.transform;
		simpleHeroCard.transform.localPosition = card.gameObject.transform.localPosition;
		simpleHeroCard.transform.localScale = card.gameObject.transform.localScale;
		ArmyManager.UnitDto simpleHeroInfo = friendInfo.UnitInfo;
		simpleHeroCard.GetComponent<Hero_Card>().SetBattleHeroInfo(simpleHeroInfo, true, string.Empty, 0, 0);
		
		
		//친구 여부에 따른 처리
		if(friendInfo.bFriend)
		{
			ObjDeletFriend.SetActive(true);
			ObjAddFriend.SetActive(false);
			ObjDeletFriend.GetComponent<Friend_Alliance_Delete_Button>().SetFriendUserID(friendInfo);
			
			LocalizeManager.instance.SetLocalTextKey(ObjTip.gameObject, String_Define.T_String.TB_FREIND_INFO_TIP, new object[0]);
		}
		else
		{
			ObjDeletFriend.SetActive(false);
			ObjAddFriend.SetActive(true);
			ObjAddFriend.GetComponent<Friend_Alliance_Add_Button>().SetFriendUserID(friendInfo);
			LocalizeManager.instance.SetLocalTextKey(ObjTip.gameObject, String_Define.T_String.TB_FRIEND_INFO_FRIEND_ACCEPT, new object[0]);
		}
		
		
		
		
		//아레나
		RankingManager.instance.SetComeInBattleUserRankList(friendInfo.userRanking_list);
		
		// Mode 1 feeds the arena fields and mode 2 the Lorensia fields; a rank of 0 is shown as
		// "-".
		int ArenaRank = RankingManager.instance.GetMyArenaRank(1);
		if( ArenaRank == 0 )
		{
			ObjTarenRank.GetComponent<UILabel>().text = "-";
		}
		else
		{
			ObjTarenRank.GetComponent<UILabel>().text = ArenaRank.ToString();
		}
		
		// The class display takes the rank and the total ranker count of the same mode.
		RankingManager.instance.ViewArenaClass(ObjTarenClass.gameObject, RankingManager.instance.GetMyArenaRank(1), RankingManager.instance.GetArenaTotalRanker(1));
		
		
		//로렌시아
		int MultyRank = RankingManager.instance.GetMyArenaRank(2);
		
		if( MultyRank == 0 )
		{
			ObjLorensiaRank.GetComponent<UILabel>().text = "-";
		}
		else
		{
			ObjLorensiaRank.GetComponent<UILabel>().text = MultyRank.ToString();
		}
		
		// Overrides the button choice made above: both friend buttons are hidden and the tip is
		// replaced.
		if(bViewRank)
		{
			ObjAddFriend.gameObject.SetActive(false);
			ObjDeletFriend.gameObject.SetActive(false);
			ObjRankImg.gameObject.SetActive(true);
			
			//profile_rank_explan
			LocalizeManager.instance.SetLocalTextKey(ObjTip.gameObject, String_Define.T_String.TB_FRIEND_INFO_RANK, new object[0]);
		}
		else
		{
			ObjRankImg.gameObject.SetActive(false);
		}
		
		//z_back
		z_back.gameObject.SetActive(true);
		
		RankingManager.instance.ViewArenaClass(ObjLorensiaClass.gameObject, RankingManager.instance.GetMyArenaRank(2), RankingManager.instance.GetArenaTotalRanker(2));
		
		
		
		//군대
		ObjTroopsRank.GetComponent<UILabel>().text = "-";
		
		// There is no troop ranking data, so both rank and total are passed as 0.
		RankingManager.instance.ViewArenaClass(ObjTroopsClass.gameObject, 0, 0);
	}
}
