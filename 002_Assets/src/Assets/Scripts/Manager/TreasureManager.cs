/*
 * Keeps one reward-display manager alive across scene loads and turns reward data into UI prefabs.
 * It defines the numeric reward codes, the treasure chest kinds and a RewardDto that carries
 * amounts plus one item and one unit. Get_Reward_Box_Img picks a box prefab from the item rank or
 * the unit's maximum hero grade, which it reads from ItemManager and TableManager tables. Both
 * GetRewardType overloads turn a reward string into a REWARDTYPE by its first character.
 * SetRewardBox creates a reward box under a parent, hides every known reward panel, then shows and
 * fills only the winning-point panel or the panel that matches the reward type.
 */
using UnityEngine;

public class TreasureManager : MonoBehaviour 
{
	/// <summary>
	/// Cached instance. It stays null until instance is first read, and it returns to null on
	/// application quit.
	/// </summary>
	private static TreasureManager s_Instance = null;
	
	public static TreasureManager instance
	{
		get 
		{
			// The lookup order is the cached reference, then a scene search, then a new
			// GameObject. Any later read returns the same object until quit clears the cache.
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(TreasureManager)) as TreasureManager;
				
				if (s_Instance == null)
				{
					GameObject TreasureManagerObj = new GameObject("Treasure TreasureManager");
					// AddComponent runs Awake on the new component, so a manager created here is
					// also kept across scene loads.
					s_Instance = TreasureManagerObj.AddComponent(typeof(TreasureManager)) as TreasureManager;
				}	
			}
			
			return s_Instance;
		}
	}
	//실행이 종료된 경우 static 변수에 할당 된 값을 초기화 해줌.
	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	
	void Awake () 
	{
		// Marks the object so Unity does not destroy it when a new scene loads, which lets
		// s_Instance stay valid across scenes.
		DontDestroyOnLoad(this);
	}
	
	/// <summary>
	/// These numeric values are what RewardDto.iRewardType holds. SetRewardBox compares iRewardType
	/// against the same numbers written as literals (1, 2, 3, 4, 10, 11, 12, 20, 21), so
	/// renumbering a member here breaks those checks.
	/// </summary>
	public enum REWARDTYPE
	{
		REWARD_NONE = 0,
		REWARD_COIN = 1,
		REWARD_GEM = 2,
		REWARD_MANA = 3,
		REWARD_EXP = 4,
		
		REWARD_COUPON = 10,
		/// <summary>
		/// Takes the implicit value 11, and REWARD_TROPHY_POINT takes 12. SetRewardBox tests those
		/// literal values, so inserting a member after REWARD_COUPON would shift both.
		/// </summary>
		REWARD_FRIENDSHIP_POINT,
		REWARD_TROPHY_POINT,
		
		REWARD_ITEM = 20,
		REWARD_UNIT = 21,
		
		REWARD_BIRTH_STONE = 30,
	}
	
	/// <summary>
	/// A separate numbering. Codes 1, 2, 4, 20 and 21 mean the same kind of reward as in
	/// REWARDTYPE, but 3 and 10–12 differ, so values must not be cast between the two enums
	/// blindly.
	/// </summary>
	public enum REWARD_TYPE
	{
		PRESONE_VALUE_TYPE_COIN = 1,
		PRESONE_VALUE_TYPE_GEM = 2,
		PRESONE_VALUE_TYPE_ENERGY = 3,
		PRESONE_VALUE_TYPE_EXP = 4,
		PRESONE_VALUE_TYPE_MENTAL = 5,
		PRESONE_VALUE_TYPE_CARD_POINT = 10,
		PRESONE_VALUE_TYPE_FRIENDSHIP = 11,
		PRESONE_VALUE_TYPE_HONOR = 12,
		PRESONE_VALUE_TYPE_ITEM = 20,
		PRESONE_VALUE_TYPE_UNIT = 21,
		PRESONE_VALUE_TYPE_EXP_UNIT = 22,
	}
	
	//보물상자 종류. 나무상자, 루비상자, 에메랄드상자 등..
	public enum TREASURECHESTTYPE
	{
		TREASURECHEST_TYPE_NONE = 0,
		
		TREASURECHEST_TYPE_WOOD = 1,
		
		TREASURECHEST_TYPE_RUBY = 2,
		TREASURECHEST_TYPE_EMERALD = 3,
		TREASURECHEST_TYPE_SAPPHIRE = 4,
		TREASURECHEST_TYPE_DIAMOND = 5,
		
		/// <summary>
		/// The jackpot and PvP variants keep the ruby, emerald, sapphire order, offset by 4 and by
		/// 8 from the base chests. For example, ruby is 2, ruby jackpot is 6 and ruby PvP is 10.
		/// Diamond has no PvP entry.
		/// </summary>
		TREASURECHEST_TYPE_RUBY_JACKPOT = 6,
		TREASURECHEST_TYPE_EMERALD_JACKPOT = 7,
		TREASURECHEST_TYPE_SAPPHIRE_JACKPOT = 8,
		TREASURECHEST_TYPE_DIAMOND_JACKPOT = 9,
		
		TREASURECHEST_TYPE_RUBY_PVP = 10,
		TREASURECHEST_TYPE_EMERALD_PVP = 11,
		TREASURECHEST_TYPE_SAPPHIRE_PVP = 12,
		
		TREASURECHEST_TYPE_PLATINUM = 13, // 이벤트용 보물상자
		
	}
	
	/// <summary>
	/// A plain data holder. iRewardType decides which one of the amount fields, or the item, or the
	/// unit, the display code reads. The others are ignored.
	/// </summary>
	public class RewardDto
	{
		//공통부분
		public int iRewardType = 0;		//보상받은 타입
		public int iCoin = 0;			//보상으로 받은 코인
		public int iGem = 0;			//보상으로 받은 젬
		public int iMana = 0;			//보상으로 받은 마나양
		public int iExp = 0;			//보상으로 받은 경험치
		
		public int iCoupon = 0;			//보상으로 받은 캐시
		public int iFriendshipPoint = 0;		//보상으로 받은 우정포인트
		
		
		public int iTrophy = 0;			//보상으로 받은 트로피
		
		/// <summary>
		/// Birthstone rewards use these two fields. GetRewardType maps any unrecognised first
		/// character to the birthstone type.
		/// </summary>
		public int iBirthstoneMonth = 0;   //보상으로 받은 탄생석
		public int iBirthstoneNumber = 0;   //보상으로 받은 탄생석 갯수
		
		/// <summary>
		/// item and unit start as new objects, so the display methods can read item.iStaticItemId,
		/// item.iItemMastery and unit.iStaticUnitId without checking them first.
		/// </summary>
		public ItemManager.ItemDto item = new ItemManager.ItemDto();		//보상으로 받은 아이템.
		public ArmyManager.UnitDto unit = new ArmyManager.UnitDto();		//보상으로 받은 유닛.
	}
	//보상 이미지 불러오기
	public GameObject Get_Reward_Box_Img(RewardDto stRewardInfo)
	{
		// Holds the prefab asset returned by Resources.Load, not a scene instance. The caller must
		// instantiate it. A missing path gives null.
		GameObject imageObj;
		
		REWARDTYPE rewardType = (REWARDTYPE)stRewardInfo.iRewardType;
		if(rewardType == REWARDTYPE.REWARD_ITEM)
		{
			int iRarelity =0; // 아이템 희귀도 
			// Item ids above SettingManager's cut number are read from the drop-item cache, and
			// ids at or below it from the use-item table. SetRewardBox splits item ids the same
			// way.
			if(stRewardInfo.item.iStaticItemId > SettingManager.instance.m_ItemCutNumber)
			{
				// 드랍 아이템전용 테이블 찾아주기 
				ItemManager.DropItemTable dropItemInfo = ItemManager.instance.FindDropItemCacheInfo(stRewardInfo.item.iStaticItemId);
				iRarelity = dropItemInfo.iItemRank;
			}
			else
			{
				UseItemTable  useItemInfo = TableManager.instance.GetUseItemTableOnStaticId( stRewardInfo.item.iStaticItemId );
				iRarelity = useItemInfo.iItemRank;
			}

			// Maps rank to box: rank 1 gives Box_1, ranks 2–3 give Box_2, rank 4 gives Box_3 and
			// ranks 5–6 give Box_4. Any other rank, including 0, falls back to Box_1.
			if(iRarelity ==1)
			{	
				imageObj = Resources.Load("Prefab/UI/Other/Box_1") as GameObject;
			}
			else if(iRarelity ==2)
			{
				imageObj = Resources.Load("Prefab/UI/Other/Box_2") as GameObject;
			}
			else if(iRarelity ==3)
			{
				imageObj = Resources.Load("Prefab/UI/Other/Box_2") as GameObject;
			}
			else if(iRarelity ==4)
			{
				imageObj = Resources.Load("Prefab/UI/Other/Box_3") as GameObject;
			}
			else if(iRarelity ==5)
			{
				imageObj = Resources.Load("Prefab/UI/Other/Box_4") as GameObject;
			}
			else if(iRarelity ==6)
			{
				imageObj = Resources.Load("Prefab/UI/Other/Box_4") as GameObject;
			}
			else 
			{
				imageObj = Resources.Load("Prefab/UI/Other/Box_1") as GameObject;
			}
		}
		
		else if(rewardType == REWARDTYPE.REWARD_UNIT)
		{
			UnitTable  unitinfo = TableManager.instance.GetUnitTableOnStaticId(stRewardInfo.unit.iStaticUnitId, null);
			
			// A bHero of 0 marks a non-hero unit. It gets Box_6, the same prefab used for hero
			// grades 3 and 4.
			if( unitinfo.bHero == 0 )
			{
				imageObj = Resources.Load("Prefab/UI/Other/Box_6") as GameObject;
			}
			else  // 영웅일때 
			{
				int iHeroGradeMax = unitinfo.iHeroGradeMax;

				// Maps the maximum hero grade to a box. Grades 1–2 give Box_5, 3–4 give Box_6, 5–6
				// give Box_7 and 7–10 give Box_8. Any other grade uses Box_5.
				if(iHeroGradeMax ==1)
				{
					imageObj = Resources.Load("Prefab/UI/Other/Box_5") as GameObject;
				}
				else if(iHeroGradeMax ==2)
				{
					imageObj = Resources.Load("Prefab/UI/Other/Box_5") as GameObject;
				}
				else if(iHeroGradeMax ==3)
				{
					imageObj = Resources.Load("Prefab/UI/Other/Box_6") as GameObject;
				}
				else if(iHeroGradeMax ==4)
				{
					imageObj = Resources.Load("Prefab/UI/Other/Box_6") as GameObject;
				}
				else if(iHeroGradeMax ==5)
				{
					imageObj = Resources.Load("Prefab/UI/Other/Box_7") as GameObject;
				}
				else if(iHeroGradeMax ==6)
				{
					imageObj = Resources.Load("Prefab/UI/Other/Box_7") as GameObject;
				}
				else if(iHeroGradeMax ==7)
				{
					imageObj = Resources.Load("Prefab/UI/Other/Box_8") as GameObject;
				}
				else if(iHeroGradeMax ==8)
				{
					imageObj = Resources.Load("Prefab/UI/Other/Box_8") as GameObject;
				}
				else if(iHeroGradeMax ==9)
				{
					imageObj = Resources.Load("Prefab/UI/Other/Box_8") as GameObject;
				}
				else if(iHeroGradeMax ==10)
				{
					imageObj = Resources.Load("Prefab/UI/Other/Box_8") as GameObject;
				}
				else 
				{
					imageObj = Resources.Load("Prefab/UI/Other/Box_5") as GameObject;
				}			
			}	
		}
		else
		{
			// Every reward type other than item and unit, including none, currencies and
			// birthstones, shows Box_1.
			imageObj = Resources.Load("Prefab/UI/Other/Box_1") as GameObject;
		}
	 
	 	return imageObj;
	}
	
	//보상 받아오기
	public REWARDTYPE GetRewardType(string[] Mission, int Slot)
	{
		// Reads only the first character of Mission[Slot], and the match is case-sensitive. For
		// example, "g50" gives REWARD_GEM, while "G50" falls through to birthstone. An empty
		// string makes Substring throw, and a Slot outside the array throws too.
		REWARDTYPE type;
			 				
		if(Mission[Slot].ToString().Substring(0,1) == "n") // 꽝
		{
			type = REWARDTYPE.REWARD_NONE;
		}
		else if(Mission[Slot].ToString().Substring(0,1) == "c") // 코인
		{
			type = REWARDTYPE.REWARD_COIN;
		}
		else if(Mission[Slot].ToString().Substring(0,1) == "g") // 젬
		{
			type = REWARDTYPE.REWARD_GEM;
		}
		else if(Mission[Slot].ToString().Substring(0,1) == "m") // 마나
		{
			type = REWARDTYPE.REWARD_MANA;
		}
		else if(Mission[Slot].ToString().Substring(0,1) == "e") // 경험치
		{
			type = REWARDTYPE.REWARD_EXP;
		}
		else if(Mission[Slot].ToString().Substring(0,1) == "p") // 캐시
		{
			type = REWARDTYPE.REWARD_COUPON;
		}
		else if(Mission[Slot].ToString().Substring(0,1) == "f") // 우정포인트
		{
			type = REWARDTYPE.REWARD_FRIENDSHIP_POINT;
		}
		else if(Mission[Slot].ToString().Substring(0,1) == "h") // 트로피
		{
			type = REWARDTYPE.REWARD_TROPHY_POINT;
		}
		else if(Mission[Slot].ToString().Substring(0,1) == "i") // 특정 아이템
		{
			type = REWARDTYPE.REWARD_ITEM;
		}	
		else if(Mission[Slot].ToString().Substring(0,1) == "u") // 유닛
		{
			type = REWARDTYPE.REWARD_UNIT;
		}	
		else  // 탄생석(탄생석은 코드 통일을 위해 인덱스를 30으로) 
		{
			// Any first character not listed above, uppercase letters included, yields
			// REWARD_BIRTH_STONE (value 30).
			type = REWARDTYPE.REWARD_BIRTH_STONE;
		}
		
		return type;
	}
	
	
	/// <summary>
	/// Uses the same letter mapping as the array overload. Both overloads must be changed together
	/// to stay consistent.
	/// </summary>
	public REWARDTYPE GetRewardType(string Mission)
	{
		REWARDTYPE type;
								
		if(Mission.ToString().Substring(0,1) == "n") // 꽝
		{
			type = REWARDTYPE.REWARD_NONE;
		}
		else if(Mission.ToString().Substring(0,1) == "c") // 코인
		{
			type = REWARDTYPE.REWARD_COIN;
		}
		else if(Mission.ToString().Substring(0,1) == "g") // 젬
		{
			type = REWARDTYPE.REWARD_GEM;
		}
		else if(Mission.ToString().Substring(0,1) == "m") // 마나
		{
			type = REWARDTYPE.REWARD_MANA;
		}
		else if(Mission.ToString().Substring(0,1) == "e") // 경험치
		{
			type = REWARDTYPE.REWARD_EXP;
		}
		else if(Mission.ToString().Substring(0,1) == "p") // 캐시
		{
			type = REWARDTYPE.REWARD_COUPON;
		}
		else if(Mission.ToString().Substring(0,1) == "f") // 우정포인트
		{
			type = REWARDTYPE.REWARD_FRIENDSHIP_POINT;
		}
		else if(Mission.ToString().Substring(0,1) == "h") // 트로피
		{
			type = REWARDTYPE.REWARD_TROPHY_POINT;
		}
		else if(Mission.ToString().Substring(0,1) == "i") // 특정 아이템
		{
			type = REWARDTYPE.REWARD_ITEM;
		}	
		else if(Mission.ToString().Substring(0,1) == "u") // 유닛
		{
			type = REWARDTYPE.REWARD_UNIT;
		}	
		else  // 탄생석(탄생석은 코드 통일을 위해 인덱스를 30으로) 
		{
			type = REWARDTYPE.REWARD_BIRTH_STONE;
		}
		
		return type;
	}
	

	
	
	//////////////////////////////////////////////////
	//////////////  패전 보상 관련 ///////////////////
	//////////////////////////////////////////////////
	public GameObject SetRewardBox(GameObject m_object, RewardDto m_RewardDto, int BattleWinningPoint = 0)
	{
		// Loads the reward box template that holds one child panel per reward kind. The panels are
		// found by exact GameObject name below.
		GameObject Box = Resources.Load("Prefab/UI/Other/Box_Reward") as GameObject;
		
		GameObject summonSkillObj = Instantiate(Box, new Vector3(0,0,0.0001f), Quaternion.Euler(0,0,0.0001f)) as GameObject;
		// Assigning transform.parent keeps the world position and scale. The next two lines
		// restore the prefab's local values so the box sits where the prefab defines it inside
		// m_object.
		summonSkillObj.transform.parent 		 	= m_object.gameObject.transform;				
		summonSkillObj.transform.localPosition 		= Box.gameObject.transform.localPosition;
		summonSkillObj.transform.localScale 		= Box.gameObject.transform.localScale;
		
		// Passing true includes inactive children, so panels the prefab leaves disabled are still
		// found and reset. The array also contains the root transform.
		Transform[] totalchilds = summonSkillObj.GetComponentsInChildren<Transform>(true);
		
		// The first pass disables all ten reward panels, so at most one panel ends up visible
		// after the second pass.
		foreach(Transform tcs in totalchilds)	
		{
			//====================================================
			//======================= 우정포인트 ==================
			if(tcs.name == "0_FP")
			{
				tcs.gameObject.SetActive(false);
			}
			
			//====================================================
			//======================= 쿠폰 	 =====================
			if(tcs.name == "0_coupon")
			{
				tcs.gameObject.SetActive(false);
			}
			
			//====================================================
			//======================= 젬 	 =======================
			if(tcs.name == "0_gem")
			{
				tcs.gameObject.SetActive(false);
			}
			
			//====================================================
			//======================= 마나 	 =======================
			if(tcs.name == "0_mana")
			{
				tcs.gameObject.SetActive(false);
			}
			
			//====================================================
			//======================= 트로피  =====================
			if(tcs.name == "0_Trophy")
			{
				tcs.gameObject.SetActive(false);
			}
			
			//====================================================
			//======================= 승리값  =====================
			if(tcs.name == "0_WP")
			{
				tcs.gameObject.SetActive(false);
			}
			
			//====================================================
			//======================= 코인  ======================
			if(tcs.name == "1_coin")
			{
				tcs.gameObject.SetActive(false);
			}
			
			//====================================================
			//======================= 경험치  ======================
			if(tcs.name == "2_EXP")
			{
				tcs.gameObject.SetActive(false);
			}
			
			//====================================================
			//======================= 아이템  ======================
			if(tcs.name == "3_item")
			{
				tcs.gameObject.SetActive(false);
			}
			
			//====================================================
			//======================= 유닛  ======================
			if(tcs.name == "4_unit")
			{
				tcs.gameObject.SetActive(false);
			}

		}
		
		// Collects the children again with true, because the first pass just deactivated the
		// panels, and they must still be found to switch one back on.
		Transform[] totalchilds_2 = summonSkillObj.GetComponentsInChildren<Transform>(true);
		
		foreach(Transform tcs in totalchilds_2)	
		{
			//승점
			if(BattleWinningPoint > 0)
			{
				if(tcs.name == "0_WP")
				{
					tcs.gameObject.SetActive(true);
					// Called without true, so only active descendants are searched. The panel was
					// just activated, but a label that is disabled inside the prefab would not be
					// found or filled.
					Transform[] totalchilds_3 = tcs.gameObject.GetComponentsInChildren<Transform>();
					foreach(Transform tcs2 in totalchilds_3)	
					{
						if(tcs2.name == "text(WP)")
						{
							tcs2.GetComponent<UILabel>().text  = "+"+BattleWinningPoint.ToString();
						}
					}
				}
			}
			else
			{
				//우정 포인트
				if(m_RewardDto.iRewardType == 11 && tcs.name == "0_FP")
				{
					// Each panel is chosen by its iRewardType literal. Here 11 means friendship
					// points, and the checks below use 10 coupon, 2 gem, 3 mana, 1 coin, 4 exp, 12
					// trophy, 20 item and 21 unit. Type 0 (none) and type 30 (birthstone) show no
					// panel.
					tcs.gameObject.SetActive(true);
					Transform[] totalchilds_3 = tcs.gameObject.GetComponentsInChildren<Transform>();
					foreach(Transform tcs2 in totalchilds_3)	
					{
						if(tcs2.name == "text(FP)")
						{
							tcs2.GetComponent<UILabel>().text  = "+"+m_RewardDto.iFriendshipPoint.ToString();
						}
					}
				}
				
				// 쿠폰
				if(m_RewardDto.iRewardType == 10 && tcs.name == "0_coupon")
				{
					tcs.gameObject.SetActive(true);
					Transform[] totalchilds_3 = tcs.gameObject.GetComponentsInChildren<Transform>();
					foreach(Transform tcs2 in totalchilds_3)	
					{
						if(tcs2.name == "text(coupon)")
						{
							tcs2.GetComponent<UILabel>().text  = "+"+m_RewardDto.iCoupon.ToString();
						}
					}
				}
				
				// 젬
				if(m_RewardDto.iRewardType == 2 && tcs.name == "0_gem")
				{
					tcs.gameObject.SetActive(true);
					Transform[] totalchilds_3 = tcs.gameObject.GetComponentsInChildren<Transform>();
					foreach(Transform tcs2 in totalchilds_3)	
					{
						if(tcs2.name == "text(gem)")
						{
							tcs2.GetComponent<UILabel>().text  = "+"+m_RewardDto.iGem.ToString();
						}
					}
				}
				
				// 마나
				if(m_RewardDto.iRewardType == 3 && tcs.name == "0_mana")
				{
					tcs.gameObject.SetActive(true);
					Transform[] totalchilds_3 = tcs.gameObject.GetComponentsInChildren<Transform>();
					foreach(Transform tcs2 in totalchilds_3)	
					{
						if(tcs2.name == "text(mana)")
						{
							tcs2.GetComponent<UILabel>().text  = "+"+m_RewardDto.iMana.ToString();
						}
					}
				}
				
				// 코인
				if(m_RewardDto.iRewardType == 1 && tcs.name == "1_coin")
				{
					tcs.gameObject.SetActive(true);
					Transform[] totalchilds_3 = tcs.gameObject.GetComponentsInChildren<Transform>();
					foreach(Transform tcs2 in totalchilds_3)	
					{
						if(tcs2.name == "text(coin)")
						{
							tcs2.GetComponent<UILabel>().text  = "+"+m_RewardDto.iCoin.ToString();
						}
					}
				}
				
				// 경험치
				if(m_RewardDto.iRewardType == 4 && tcs.name == "2_EXP")
				{
					tcs.gameObject.SetActive(true);
					Transform[] totalchilds_3 = tcs.gameObject.GetComponentsInChildren<Transform>();
					foreach(Transform tcs2 in totalchilds_3)	
					{
						if(tcs2.name == "text(EXP)")
						{
							tcs2.GetComponent<UILabel>().text  = "+"+m_RewardDto.iExp.ToString();
						}
					}
				}
				
				
				// 트로피
				if(m_RewardDto.iRewardType == 12 && tcs.name == "0_Trophy")
				{
					tcs.gameObject.SetActive(true);
					Transform[] totalchilds_3 = tcs.gameObject.GetComponentsInChildren<Transform>();
					foreach(Transform tcs2 in totalchilds_3)	
					{
						if(tcs2.name == "_Trophy")
						{
							// The trophy amount label is named "_Trophy", unlike the "text(...)"
							// names the other panels use, so renaming it in the prefab silently
							// leaves the text unset.
							tcs2.GetComponent<UILabel>().text  = "+"+m_RewardDto.iTrophy.ToString();
						}
					}
				}
				
				// 아이템
		        if(m_RewardDto.iRewardType == 20 && tcs.name == "3_item")
				{
					tcs.gameObject.SetActive(true);
							
					int itemID = m_RewardDto.item.iStaticItemId;
					int itemRank = 0;
					int itemLv = 0;
					string itemName;
					
					if(itemID > SettingManager.instance.m_ItemCutNumber)
					{	// 랜덤아이템 테이블 
						// Drop items supply rank, name and level. Use items supply only rank and
						// name, so itemLv stays 0 and their level field is hidden below.
						itemRank = ItemManager.instance.FindDropItemCacheInfo(itemID).iItemRank;
						itemName = ItemManager.instance.FindDropItemCacheInfo(itemID).szName ;
						itemLv = ItemManager.instance.FindDropItemCacheInfo(itemID).iLevel;
					}
					else
					{	// 일반아이템 테이블
						itemRank = TableManager.instance.GetUseItemTableOnStaticId( itemID ).iItemRank;
						itemName = TableManager.instance.GetUseItemTableOnStaticId( itemID ).szName;
					}
					
					Transform[] totalchilds_3 = tcs.gameObject.GetComponentsInChildren<Transform>();
					foreach(Transform tcs2 in totalchilds_3)	
					{
						// 아이템 이미지 출력
						if(tcs2.name == "icon")
						{			
							// The frame prefab path is built from the rank. For example, rank 3
							// loads "Prefab/UI/ItemRank/3_Item_case". A rank with no matching
							// prefab gives a null template to Instantiate.
							GameObject itemCase = Resources.Load("Prefab/UI/ItemRank/"+itemRank.ToString()+"_Item_case") as GameObject;														
				    		GameObject itemCaseObj = Instantiate(itemCase, new Vector3(0,0,0.0001f), Quaternion.Euler(0,0,0.0001f)) as GameObject;
						
							itemCaseObj.transform.parent 		 	= tcs2.gameObject.transform;				
							itemCaseObj.transform.localPosition 	= itemCase.gameObject.transform.localPosition;
							itemCaseObj.transform.localScale 		= itemCase.gameObject.transform.localScale;
							
							Transform[] totalchilds_Sub = itemCaseObj.GetComponentsInChildren<Transform>(true);
							foreach(Transform tcs_2 in totalchilds_Sub)	
							{
								// For a drop item the level label reads "@" plus the level, so
								// level 12 shows "@12". For a use item the info_level object is
								// switched off instead.
								if(itemID > SettingManager.instance.m_ItemCutNumber)
								{
									if(tcs_2.name == "_Level")
									{
										tcs_2.GetComponent<UILabel>().text = "@"+itemLv.ToString();
									}
								}
								else
								{
									if(tcs_2.name == "info_level")
									{
										tcs_2.gameObject.SetActive(false);
									}	
								}
							}
							
							// Runs after the rank frame has been added under the icon, so
							// ItemManager sets the item picture on the same icon transform.
							ItemManager.instance.SetDropItemImage(tcs2, itemID, -15f);
						}
						
						// 아이템 이름 출력
						if(tcs2.name == "Label(item)")
						{			
							// A positive mastery puts "+N " before the name, after the rank colour
							// prefix. For example, mastery 2 gives the colour code, then "+2 ",
							// then the item name.
							if(m_RewardDto.item.iItemMastery > 0)
							{
								tcs2.GetComponent<UILabel>().text = ItemManager.instance.ItemRankColor( itemRank, true) + "+"+ m_RewardDto.item.iItemMastery.ToString()+ " "+ itemName;
								// The localized font is applied after the text is set, on the same
								// label.
								LocalizeManager.instance.SetLaocalizeFont(tcs2.gameObject);
							}
							else
							{
								tcs2.GetComponent<UILabel>().text = ItemManager.instance.ItemRankColor( itemRank, true) + itemName;
								LocalizeManager.instance.SetLaocalizeFont(tcs2.gameObject);
							}
						}
					}
			    }
				
			   
			    // 유닛
			    if(m_RewardDto.iRewardType == 21 && tcs.name == "4_unit")
				{
					tcs.gameObject.SetActive(true);
							
					int unitID = m_RewardDto.unit.iStaticUnitId;
					// The unit table row is looked up once, before the child loop, and supplies
					// the name for the "Label(unit)" label.
					UnitTable unitinfo = TableManager.instance.GetUnitTableOnStaticId(unitID, null);
			
					Transform[] totalchilds_3 = tcs.gameObject.gameObject.GetComponentsInChildren<Transform>();
					foreach(Transform tcs2 in totalchilds_3)	
					{
						if(tcs2.name == "icon")
						{			
							// ArmyManager builds the unit's equipment case under the icon object
							// from the DTO's unit data.
							GameObject unitImg = ArmyManager.instance.Set_Unit_Equip_Case_Setting(tcs2.gameObject, m_RewardDto.unit, false, true, false);							
				    	}
						
						if(tcs2.name == "Label(unit)")
				    	{			
							tcs2.GetComponent<UILabel>().text = unitinfo.szName;
							LocalizeManager.instance.SetLaocalizeFont(tcs2.gameObject);
						}
			    	}
			   }
				
			}
		}
	
		// Returns the box instance, already parented under m_object with exactly one panel, or
		// none, visible.
		return summonSkillObj;
	}
}
