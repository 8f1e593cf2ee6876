/*
 * Holds the client-side army state in one persistent singleton component and builds the card
 * visuals shown for units. The state covers owned unit records, the battle roster, equipped slots,
 * adventurers, collection entries and the enemy list, and most of it is filled by setters that
 * clear a list and refill it from a server list. Card images are loaded by file name, either from
 * Resources or from the "card" asset bundle depending on SettingManager's CDN switch, cached by
 * name, and applied to UITexture materials. The equip builders read the current picks from
 * Total_Scroll_Manager, turn them into slot-indexed DTOs and push the same slots into the battle
 * roster. Most queries sort units into heroes and non-heroes by looking up each static id in
 * TableManager and testing bHero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ArmyManager : MonoBehaviour 
{
	/// <summary>
	/// Members count up from NONE = 0, so HUMAN is 1, GHOST 2, BEAST 3, LIGHT 4 and DARK 5.
	/// </summary>
	public enum UNIT_SPECIES
	{
		NONE = 0,
		HUMAN,
		GHOST,
		BEAST,
		LIGHT,
		DARK,
	}
	
	/// <summary>
	/// The first member is pinned to 1, so the values run from VAMPIRE = 1 to PLANT = 5, with no
	/// zero member.
	/// </summary>
	public enum SEPCIESU
	{
		VAMPIRE = 1,
		ELF,
		ELEMENTAL,
		NECROMANCER,
		PLANT,
	}
	
	/// <summary>
	/// The values are explicit (21, 22, 23), so casting an int to this enum must use those numbers
	/// and not 1 to 3.
	/// </summary>
	public enum UNIT_BATTLE_TYPE
	{
		NONE = 0,
		GROUND_UNIT = 21,  // 근접 공격
		RANGE_UNIT = 22,   // 원거리 공격
		AIR_UNIT = 23,	   // 비행
	}	
	
	// 유닛 진영 타입
	public enum UNIT_ALLY_TYPE
	{
		/// <summary>
		/// The values 1, 2 and 4 are distinct bits. DTOs store the type as an int, which the code
		/// compares with (int) casts and turns back into this enum by a plain cast.
		/// </summary>
		MYARMY = 1,    // 자신 유닛
		FRIEND = 2,    // 우방
		ADVENTURE = 4, // 모험가
	}
	
	/// <summary>
	/// Cached singleton reference, filled lazily by the instance getter and cleared on application
	/// quit.
	/// </summary>
	static ArmyManager 			s_Instance = null;
	/// <summary>
	/// First looks for an existing ArmyManager in the scene. If none is found, it creates a
	/// GameObject named "ArmyManager" and adds the component, which runs Awake and so marks the
	/// object DontDestroyOnLoad. Later calls return the cached reference without searching.
	/// </summary>
	public static ArmyManager  	instance
	{
		get {
			if ( s_Instance == null ) 
			{
				s_Instance = FindObjectOfType(typeof(ArmyManager)) as ArmyManager;
				
				if ( s_Instance == null )
				{
					GameObject obj = new GameObject("ArmyManager");
					s_Instance = obj.AddComponent(typeof(ArmyManager)) as ArmyManager;
				}
			}

			return s_Instance;
		}
		
	}
	
	/// <summary>
	/// Drops the cached reference, so any access to instance after this point repeats the scene
	/// search instead of reusing the stored component.
	/// </summary>
	void OnApplicationQuit() 
	{
		s_Instance = null;
	}
	
	/// <summary>
	/// Placeholder texture, loaded in Awake. It is returned whenever a unit image cannot be found,
	/// and it is never put in the image cache.
	/// </summary>
	Texture2D m_ImgTempUnit;
	/// <summary>
	/// Prefab used as the template for empty slot frames. AddDummyPrefab and
	/// AddDummyPrefabAddPositionZ clone it and copy its local transform values.
	/// </summary>
	GameObject m_objSoldierSetFrame;	//빈 슬롯
	
	/// <summary>
	/// Owned unit records. Entries are matched by iStaticUnitId in AddArmyUnit, SetArmyUnit and the
	/// ownership checks, and by the unique iUnitId in DeleteArmyUnit. GetArmyUnitList hands out
	/// this same list object, so callers see every later change.
	/// </summary>
	List<UnitDto> m_ArmyUnitInfoList = new List<UnitDto>();
	/// <summary>
	/// Battle roster, rebuilt from scratch by SetArmyUnitListOnBattlePlay and
	/// SetOnlyFirstStoryArmyUnitList.
	/// </summary>
	List<SendBattleUnitInfo> m_OnBattleUnitList = new List<SendBattleUnitInfo>();
	/// <summary>
	/// Equipped slots received from the server. Only entries whose iUnitId is above -1 are kept
	/// here.
	/// </summary>
	List<EquipUnitSlotDto> m_EquipUnit_list = new List<EquipUnitSlotDto>();
	/// <summary>
	/// Adventurer records. UnitEquip_Allies_List_Setting checks the alliance slot against them to
	/// decide whether it counts as an adventurer or a friend.
	/// </summary>
	List<AdventurerDto> m_AdventurerList = new List<AdventurerDto>();
	/// <summary>
	/// Collection entries, read by the ownership check and the "new" check by static unit id.
	/// </summary>
	List<HeroCollectionManager.CollectionUnitDto> m_Collection_UnitList = new List<HeroCollectionManager.CollectionUnitDto>();
	/// <summary>
	/// Collection status rows, keyed by iStaticCollectionId. A missing row reads as status 0.
	/// </summary>
	List<HeroCollectionManager.CollectionStatusDto> m_CollectionStatusList = new List<HeroCollectionManager.CollectionStatusDto>();
	
	/// <summary>
	/// DontDestroyOnLoad keeps the manager and its lists alive across scene loads. MakeTempArmy
	/// runs first and reads SettingManager.instance, so that singleton must be reachable during
	/// this Awake.
	/// </summary>
	void Awake()
	{
		DontDestroyOnLoad(this);	
		
		MakeTempArmy();			
		m_ImgTempUnit = Resources.Load("Prefab/UI_Card_(Balloon)/Card_Army/0_unknown") as Texture2D;
		m_objSoldierSetFrame = Resources.Load("Prefab/UI/Card_Prefab/[Card]Etc_SlotFrame") as GameObject;
	}
	
	/// <summary>
	/// Static unit ids used by MakeTempArmy, one per seeded entry. The loop there is hard-coded to
	/// 5 and relies on this array having five elements.
	/// </summary>
	int[] m_ArmyUnitTempId = new int[5] {100, 200, 103, 101, 201}; 
	#region Create error army
	/// <summary>
	/// Unless the network state is OFF_LINE, appends five placeholder records with 10 units each
	/// and mastery 0. Nothing clears the list first, and the records stay only until
	/// SetArmyUnitInfoReceiveOnServer replaces the list contents.
	/// </summary>
	void MakeTempArmy()
	{
		if ( SettingManager.instance.m_eSetNetState == SettingManager.NETWORK.OFF_LINE )
			return ;

		for ( int i = 0; i < 5; ++i )
		{
			UnitDto unitDto = new UnitDto();
			unitDto.iStaticUnitId = m_ArmyUnitTempId[i];
			unitDto.iUnitNumber = 10;
			unitDto.iUnitMastery = 0;

			m_ArmyUnitInfoList.Add(unitDto);
		}
	}
	#endregion Create error army	
	
	#region Soldier Image Process
	
	//빈 슬롯(부대가 없을때)
	public GameObject GetSoldierSetFrame()
	{
		return m_objSoldierSetFrame;
	}
	//빈슬롯 그림 만들기
	public GameObject AddDummyPrefab(Transform transChild)
	{
		GameObject instance = Instantiate(m_objSoldierSetFrame, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
		instance.transform.parent        = transChild.transform;
		instance.transform.localPosition = m_objSoldierSetFrame.transform.localPosition;
		instance.transform.localScale    = m_objSoldierSetFrame.transform.localScale;
		
		return instance;
	}
	
	/// <summary>
	/// Same as AddDummyPrefab, except fZPos is added to the prefab's local z. For example, a prefab
	/// z of 0 with fZPos -1 places the frame at local z -1, with x and y unchanged.
	/// </summary>
	public GameObject AddDummyPrefabAddPositionZ(Transform transChild, float fZPos)
	{
		GameObject instance = Instantiate(m_objSoldierSetFrame, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
		instance.transform.parent        = transChild.transform;
		instance.transform.localPosition = new Vector3(m_objSoldierSetFrame.transform.localPosition.x, m_objSoldierSetFrame.transform.localPosition.y, m_objSoldierSetFrame.transform.localPosition.z + fZPos);
		instance.transform.localScale    = m_objSoldierSetFrame.transform.localScale;
		
		return instance;
	}
	
	// 유닛 이미지 Asset화 되면... 통합으로 사용할 코드
	Dictionary<string, Texture2D> m_MapTexUnitImage = new Dictionary<string, Texture2D>();
	
	/// <summary>
	/// Empties only the name-to-texture map. The next FindUnitImage call for any name loads the
	/// asset again. This method does not destroy the textures themselves.
	/// </summary>
	public void ClearUnitImage()
	{
		m_MapTexUnitImage.Clear();
	}
	
	/// <summary>
	/// Returns the cached texture on a hit. On a miss it loads "AssetBundle/card/&lt;name&gt;" from
	/// Resources when the CDN switch is OFF, or the named asset from the "card" bundle otherwise.
	/// Only successful loads are cached. A failed name returns the placeholder uncached, so it is
	/// loaded again on every call.
	/// </summary>
	public Texture2D FindUnitImage(string strImageName)
	{
		if ( m_MapTexUnitImage.ContainsKey(strImageName) )
		{
			return m_MapTexUnitImage[strImageName];
		}
		
		Texture2D newUnitImage = null;
		if ( SettingManager.instance.m_eAllowCDN == SettingManager.SWITCH.OFF )
			newUnitImage = Resources.Load("AssetBundle/card/" + strImageName, typeof(Texture2D)) as Texture2D;
		else
			newUnitImage = AssetManager.instance.GetAssetBundle("card").Load(strImageName, typeof(Texture2D)) as Texture2D;
			
		// Unity objects convert to false when null or destroyed, so a failed load falls through to
		// the placeholder.
		if ( newUnitImage )
		{
			m_MapTexUnitImage.Add(strImageName, newUnitImage);
			return newUnitImage;
		}
		
		return m_ImgTempUnit;
	}
	
	/// <summary>
	/// The unit table uses iID == -1 to mean no row exists for the static id. In that case the
	/// placeholder is returned without touching the cache. Otherwise the image is looked up by the
	/// row's szFileName.
	/// </summary>
	Texture2D GetUnitTextureOnStaticId(int iUnitStaticId)
	{
		UnitTable unitTable = TableManager.instance.GetUnitTableOnStaticId(iUnitStaticId, null);
		if ( unitTable.iID == -1 )
			return m_ImgTempUnit;
		
		Texture2D texUnitImage = FindUnitImage(unitTable.szFileName);
		
		return texUnitImage;
	}
	
	/// <summary>
	/// Builds a new texture of the same size instead of changing the source. GetPixels32 requires
	/// the source texture to be CPU-readable. Every gray request allocates a fresh texture, and
	/// none of them is cached.
	/// </summary>
	Texture2D ConvertGrayScaleImage(Texture2D targetTexture)
	{
        Texture2D resultImage = new Texture2D(targetTexture.width, targetTexture.height);
        Color32[] sourceImageByteArray = targetTexture.GetPixels32();
        
        for (int iCnt = 0; iCnt < resultImage.height; ++iCnt)
        {
            for (int jCnt = 0; jCnt < resultImage.width; ++jCnt)
            {
                // Pixels are stored row by row, so row 2, column 1 of a 4-pixel-wide image sits at
                // index 2*4+1 = 9.
                var idx = iCnt*resultImage.width+jCnt;
                // Sums the three channels as ints (at most 765), so dividing by 3 always fits a
                // byte. For example, (200, 100, 30) gives 330/3 = 110 on all three channels. Alpha
                // is left as it was.
                byte value = (byte)((sourceImageByteArray[idx].r + sourceImageByteArray[idx].g + sourceImageByteArray[idx].b) / 3);
                sourceImageByteArray[idx].r = value;
                sourceImageByteArray[idx].g = value;
                sourceImageByteArray[idx].b = value;
            }
        }
		
	    // The pixels are written and the bias is set before Apply, because Apply is what uploads
	    // the changed pixels to the GPU.
	    resultImage.SetPixels32(sourceImageByteArray);
		resultImage.mipMapBias = -0.5f;
	    resultImage.Apply();
		return resultImage;		
	}
	
	//실제 사용 유닛으로 카드 이미지 덮어씌우기
	public void SetUnitImage(Transform transChild, int iStaticId, bool bGrayColor = false)
	{
		Texture2D textureImage = GetUnitTextureOnStaticId(iStaticId);
		if (textureImage)
		{
			transChild.gameObject.GetComponent<UITexture>().material = null;
			Material material = new Material(Shader.Find("Unlit/Transparent Colored"));
			if ( bGrayColor )
			{
				Texture2D textImage = ConvertGrayScaleImage(textureImage);
				material.SetTexture("_MainTex", textImage);
			}
			else
			{
				material.SetTexture("_MainTex", textureImage);
			}
		
			transChild.gameObject.GetComponent<UITexture>().material = material;
			material = null;
		}
		else
		{
		}
		textureImage = null;
	}
	//도감 실제 사용 유닛으로 카드 이미지 덮어씌우기
	public void SetCollectionUnitImage(Transform transChild, int iStaticId, bool bGrayColor = false)
	{
		Texture2D textureImage = GetUnitTextureOnStaticId(iStaticId);
		if (textureImage)
		{
			transChild.gameObject.GetComponent<UITexture>().material = null;
			Material material = new Material(Shader.Find("Unlit/Transparent Colored"));
			if ( bGrayColor )
			{
				transChild.gameObject.GetComponent<UITexture>().color = new Color(0.429f,0.429f,0.429f);
			}
			else
			{
				transChild.gameObject.GetComponent<UITexture>().color = new Color(1f,1f,1f);	
			}
			material.SetTexture("_MainTex", textureImage);
		
			transChild.gameObject.GetComponent<UITexture>().material = material;
			material = null;
		}
		else
		{
		}
		textureImage = null;
	}
	
	/// <summary>
	/// Loads a whole prefab instead of a texture, from "AssetBundle/card_unit_(test)/" or the
	/// "card_unit_(test)" bundle depending on the CDN switch. It then instantiates the prefab under
	/// transChild and copies the prefab's local position and scale, for the same reason as
	/// AddDummyPrefab.
	/// </summary>
	public void SetUnitImageTest(GameObject transChild, int iStaticId)
	{
		UnitTable unitTable = TableManager.instance.GetUnitTableOnStaticId(iStaticId, null);
		
		GameObject _tempsetup;
		
		if ( SettingManager.instance.m_eAllowCDN == SettingManager.SWITCH.OFF )
			_tempsetup = Resources.Load("AssetBundle/card_unit_(test)/" + unitTable.szFileName) as GameObject;
		else
			_tempsetup = AssetManager.instance.GetAssetBundle("card_unit_(test)").Load ( unitTable.szFileName, typeof( GameObject )) as GameObject;
		
		GameObject instance = Instantiate(_tempsetup, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
		instance.transform.parent = transChild.transform;

		instance.transform.localPosition = _tempsetup.gameObject.transform.localPosition;
		instance.transform.localScale    = _tempsetup.gameObject.transform.localScale;
	}
	
	//작은 이미지 사용 (부대배치)
	public void SetUnitImageName(Transform transChild, string strFileName, bool bDisable=false) //여기로 오는것은 확정
	{
		Texture2D textureImage = FindUnitImage(strFileName);
		if (textureImage)
		{
		Material material = new Material(Shader.Find("Unlit/Transparent Colored"));
		material.SetTexture("_MainTex", textureImage);

		transChild.GetComponent<UITexture>().material = material;
		material = null;
		}
		else
		{
			//error
		}
		textureImage = null;
	}
		
	#endregion Soldier Image Process
	//(군대) 유닛 정보 갱신 
	public void AddArmyUnit(int iStaticUnitId, int MakeCount)
	{
		bool bFind = false;
		foreach ( var iter in m_ArmyUnitInfoList )
		{
			if ( iter.iStaticUnitId == iStaticUnitId )
			{
				iter.iUnitNumber += MakeCount;
				bFind = true;
			}
		}
		
		if ( bFind == false )
		{
			UnitDto unitDto = new UnitDto();
			unitDto.iStaticUnitId = iStaticUnitId;
			unitDto.iUnitNumber   = MakeCount;
			unitDto.iUnitMastery  = 0;

			m_ArmyUnitInfoList.Add(unitDto);
		}
	}
	
	/// <summary>
	/// Matches by the unique iUnitId. A hero record is removed from the list. Any other record
	/// keeps its entry and has its count set to 0, so GetUnitCount still counts it.
	/// </summary>
	public void DeleteArmyUnit(long lUniqueId, bool HeroFlag = false)
	{
		for ( int i = 0; i < m_ArmyUnitInfoList.Count; i++ )
		{
			if ( m_ArmyUnitInfoList[i].iUnitId == lUniqueId )
			{
				if (HeroFlag)
				{
					m_ArmyUnitInfoList.RemoveAt(i);
				}
				else
				{
					m_ArmyUnitInfoList[i].iUnitNumber = 0;	
				}
			}	
		}
		
		// Non-hero deletes rebuild the unit scroll for the current inventory tab. Hero deletes ask
		// the hero grid to refresh around the removed id. Both paths then switch the game state to
		// VIEW_ARMY_INVENTORY.
		if (!HeroFlag)
		{
			Game_Ui_Controller.instance.Reset_Unit_Scroll();
			Total_Scroll_Manager.instance.Destroy_Card();
			Total_Scroll_Manager.instance.Create_Inven_Unit_Scroll_Frame(Total_Scroll_Manager.instance.GetNowInvenSoldeirTab());
		}
		else if (HeroFlag)
		{
			Ui_Link.instance.m_Hero_Scroll_Grid.GetComponent<Hero_Scroll_Grid>().ReView(lUniqueId);
		}
		
		GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_ARMY_INVENTORY);
		
		
	}
	
	
	/// <summary>
	/// Clears and refills the existing list instead of replacing it, so list references handed out
	/// earlier stay valid. The DTO objects are added by reference and are shared with the caller's
	/// list. Any MakeTempArmy placeholders are dropped here.
	/// </summary>
	public void SetArmyUnitInfoReceiveOnServer(List<UnitDto> arrayUnitInfo)
	{
		m_ArmyUnitInfoList.Clear();
		foreach ( var iter in arrayUnitInfo )
		{
			m_ArmyUnitInfoList.Add(iter);
		}
	}
	
	/// <summary>
	/// The slot limit is stored on SettingManager, not on this manager.
	/// </summary>
	public void SetNowUnitSlot(int SlotCount)
	{
		SettingManager.instance.m_iNowMaxUnitSlot = SlotCount;
	}
	
	/// <summary>
	/// Replaces every record with the same static id by the given object. If no record matches,
	/// nothing is added; SetArmyUnit_Add does that.
	/// </summary>
	public void SetArmyUnit(UnitDto Unit_Info)
	{
		for ( int i = 0; i < m_ArmyUnitInfoList.Count; i++ )
		{
			if  (m_ArmyUnitInfoList[i].iStaticUnitId == Unit_Info.iStaticUnitId)
			{
				m_ArmyUnitInfoList[i] = Unit_Info;
			}
		}
	}
	
	public void SetArmyUnit_Add(UnitDto Unit_Info)
	{
		m_ArmyUnitInfoList.Add(Unit_Info);
	}
	
	//유닛 리스트를 보낸다.
	public List<UnitDto> GetArmyUnitList()
	{
		return m_ArmyUnitInfoList;
	}
	
	/// <summary>
	/// Scans the whole list and returns true if any record has this static id. The record's count
	/// is not checked, so a record zeroed by DeleteArmyUnit still counts as owned. An empty list
	/// gives false.
	/// </summary>
	public bool GetUnitHaveCheck(int StaticID)
	{
		bool bHave = false;
		for ( int i = 0; i < m_ArmyUnitInfoList.Count; i++ )
		{
			if ( m_ArmyUnitInfoList[i].iStaticUnitId == StaticID )
			{
				bHave = true;
			}
		}
		return bHave;
	}
	
	public bool GetCollectionUnitHaveCheck(int StaticID)
	{
		bool bHave = false;
		for ( int i = 0; i < m_Collection_UnitList.Count; i++ )
		{
			if ( m_Collection_UnitList[i].iStaticUnitId == StaticID )
			{
				bHave = true;
			}
		}
		return bHave;
	}
	
	/// <summary>
	/// Returns bNew of the last matching collection entry, or false when none matches.
	/// </summary>
	public bool GetCollectionUnitNewCheck(int StaticID)
	{
		bool bNew = false;
		for ( int i = 0; i < m_Collection_UnitList.Count; i++ )
		{
			if ( m_Collection_UnitList[i].iStaticUnitId == StaticID )
			{
				bNew = m_Collection_UnitList[i].bNew;
			}
		}
		return bNew;
	}
	
	/// <summary>
	/// Returns the status of the first matching row. A missing row returns 0, so this value cannot
	/// tell "absent" apart from a stored status of 0.
	/// </summary>
	public int GetCollectionStatusCheck(int StaticID)
	{
		for ( int i = 0; i < m_CollectionStatusList.Count; i++ )
		{
			if ( m_CollectionStatusList[i].iStaticCollectionId == StaticID )
			{
				return m_CollectionStatusList[i].iStatus;
			}
		}
		
		return 0;
	}
		
	/// <summary>
	/// Sets status 2 on every matching row. No row is created when none matches, so
	/// GetCollectionStatusCheck keeps returning 0 for that id.
	/// </summary>
	public void SetFinishRewardCollection(int StaticID)
	{
		for ( int i = 0; i < m_CollectionStatusList.Count; i++ )
		{
			if ( m_CollectionStatusList[i].iStaticCollectionId == StaticID )
			{
				m_CollectionStatusList[i].iStatus = 2;
			}
		}
	}
	//히어로 갯수
	public int GetHeroCount()
	{
		int iSumHeroCount = 0;
		for ( int i = 0; i < m_ArmyUnitInfoList.Count; i++ )
		{
			UnitTable paramUnitTable = TableManager.instance.GetUnitTableOnStaticId(m_ArmyUnitInfoList[i].iStaticUnitId, null);
			if ( paramUnitTable.bHero == 1 )
			{
				iSumHeroCount++;
			}
		}
		return iSumHeroCount;
	}
	
	//히어로 제외한 유닛 갯수
	public int GetUnitCount()
	{
		int iSumUnitCount = 0;
		for ( int i = 0; i < m_ArmyUnitInfoList.Count; i++ )
		{
			UnitTable paramUnitTable = TableManager.instance.GetUnitTableOnStaticId(m_ArmyUnitInfoList[i].iStaticUnitId, null);
			if ( paramUnitTable.bHero == 0 )
			{
				iSumUnitCount++;
			}
		}
		return iSumUnitCount;
	}
	//히어로 제외한 최대 유닛 갯수
	public int GetUnitMaxCount()
	{
		int iMaxCount = 0;
		foreach ( var iter in TableManager.instance.GetUnitTableMap().Values )
		{
			if ( iter.bHero == 0 )
			{
				iMaxCount ++;
			}
		}
		return iMaxCount;		
	}

	/// <summary>
	/// Sorts the live list with UC_HeroSort, then makes two passes over heroes whose mastery is not
	/// iMaxLv. The first pass takes only the hero whose unique id equals the equipped hero slot,
	/// and the second takes all the others. For sorted heroes [A, B, C], with B equipped and C at
	/// max level, the result is [B, A].
	/// </summary>
	public List<UnitDto> GetUpgradeHeroList()
	{
		List<UnitDto> HeroList = new List<UnitDto>();

		Total_Scroll_Manager.EquipUnitSlot heroEquipInfo = Total_Scroll_Manager.instance.GetHeroEquipInfo();
		
		m_ArmyUnitInfoList.Sort( SortingManager.instance.UC_HeroSort );
		
		for ( int i = 0; i < m_ArmyUnitInfoList.Count; i++ )
		{
			UnitTable Unit = TableManager.instance.GetUnitTableOnStaticId(m_ArmyUnitInfoList[i].iStaticUnitId, null);
			if ( Unit.bHero == 1 )
			{
			if (m_ArmyUnitInfoList[i].iUnitMastery != Unit.iMaxLv && heroEquipInfo.UnitInfo.iUnitId == m_ArmyUnitInfoList[i].iUnitId)
				HeroList.Add(m_ArmyUnitInfoList[i]);
			}
		}
		
		for ( int i = 0; i < m_ArmyUnitInfoList.Count; i++ )
		{
			UnitTable Unit = TableManager.instance.GetUnitTableOnStaticId(m_ArmyUnitInfoList[i].iStaticUnitId, null);
			if ( Unit.bHero == 1 )
			{
				if (m_ArmyUnitInfoList[i].iUnitMastery != Unit.iMaxLv && heroEquipInfo.UnitInfo.iUnitId != m_ArmyUnitInfoList[i].iUnitId)
					HeroList.Add(m_ArmyUnitInfoList[i]);
			}
		}
		
		return HeroList;
	}
	
	/// <summary>
	/// Keeps only heroes with iHeroGrowth == 1. Those for which HeroGrowthCheck returns false come
	/// first and those for which it returns true come after, each group in UC_HeroSort order. The
	/// sort changes the live list.
	/// </summary>
	public List<UnitDto> GetEvolveHeroList()
	{
		List<UnitDto> HeroList = new List<UnitDto>();
		
		m_ArmyUnitInfoList.Sort( SortingManager.instance.UC_HeroSort );
		
		for ( int i = 0; i < m_ArmyUnitInfoList.Count; i++ )
		{
			UnitTable Unit = TableManager.instance.GetUnitTableOnStaticId(m_ArmyUnitInfoList[i].iStaticUnitId, null);
			if ( Unit.bHero == 1 )
			{
				if ( Unit.iHeroGrowth == 1 && false == UnitUpgradeManager.instance.HeroGrowthCheck(m_ArmyUnitInfoList[i]))
					HeroList.Add(m_ArmyUnitInfoList[i]);
			}
		}
		
		for ( int i = 0; i < m_ArmyUnitInfoList.Count; i++ )
		{
			UnitTable Unit = TableManager.instance.GetUnitTableOnStaticId(m_ArmyUnitInfoList[i].iStaticUnitId, null);
			if ( Unit.bHero == 1 )
			{
				if ( Unit.iHeroGrowth == 1 && UnitUpgradeManager.instance.HeroGrowthCheck(m_ArmyUnitInfoList[i]))
					HeroList.Add(m_ArmyUnitInfoList[i]);
			}
		}
		
		return HeroList;
	}
	
	/// <summary>
	/// A hero counts only if growth is enabled, its mastery equals iMaxLv, and CheckHeroEvolve
	/// finds enough item materials for its static id.
	/// </summary>
	public int GetEvolveSuccessCount()
	{
		int iCount = 0;
		for ( int i = 0; i < m_ArmyUnitInfoList.Count; i++ )
		{
			UnitTable Unit = TableManager.instance.GetUnitTableOnStaticId(m_ArmyUnitInfoList[i].iStaticUnitId, null);
			if ( Unit.bHero == 1 )
			{
				if ( Unit.iHeroGrowth == 1 && m_ArmyUnitInfoList[i].iUnitMastery == Unit.iMaxLv && CheckHeroEvolve(m_ArmyUnitInfoList[i].iStaticUnitId))
					iCount++;
			}
		}

		return iCount;
	}
	
	/// <summary>
	/// iSlot and iNum are parallel ';'-separated lists. Only segments starting with "i" are
	/// materials: the rest of the segment is parsed as a static item id, and the count at the same
	/// position in iNum is the amount required. Each segment must be non-empty, because
	/// Substring(0, 1) throws on an empty one, such as one after a trailing ';'.
	/// </summary>
	public bool CheckHeroEvolve(int UnitID)
	{
		HeroGrowthTable HeroGrowth_Info = TableManager.instance.GetHeroGrowthTableStaticID(UnitID);
		
		List<ItemManager.ItemDto> ItemList = ItemManager.instance.m_AllItemInfoList;
		
		string Slot = HeroGrowth_Info.iSlot;
		string Num = HeroGrowth_Info.iNum;
		
		string[] MaterialSlot = Slot.Split(';');
		string[] MaterialNum = Num.Split(';');
		
		List<UnitUpgradeManager.HeroGrowthList> MaterialList = new List<UnitUpgradeManager.HeroGrowthList>();
		
		for ( int i = 0; i < MaterialSlot.Length; i++ )
		{
			if ( MaterialSlot[i].ToString().Substring(0, 1) == "i" )
			{
				int Length = MaterialSlot[i].ToString().Length;
				int MatStaticID =  System.Convert.ToInt32(MaterialSlot[i].ToString().Substring(1, Length-1));
				
				UnitUpgradeManager.HeroGrowthList HeroOpen = new UnitUpgradeManager.HeroGrowthList();
				
				// When several owned items share the static id, the last match sets the unique id
				// and owned count.
				for ( int j = 0; j < ItemList.Count; j++ )
				{
					if ( ItemList[j].iStaticItemId == MatStaticID )
					{
						HeroOpen.iUniqueID = ItemList[j].iItemId;
						HeroOpen.iUseCount = ItemList[j].iItemNumber;
					}
				}
				
				HeroOpen.iStaticID = MatStaticID;
				HeroOpen.iMaterial_Type = UnitUpgradeManager.MATERIAL_TYPE.MAT_ITEM;
				
				HeroOpen.iCount = System.Convert.ToInt32(MaterialNum[i].ToString());
				MaterialList.Add(HeroOpen);
			}
		}
		
		
		// Counts materials whose owned count falls short. For example, with "i501;i502" needing
		// "3;2" and owned counts 5 and 1, item 502 fails and the result is false. With no item
		// segments at all, the result is true.
		int FailCheck = 0;
		
		for ( int i = 0; i < MaterialList.Count; i++ )
		{
			if ( MaterialList[i].iUseCount < MaterialList[i].iCount )
			{
				FailCheck++;
			}
		}
		
		if ( FailCheck == 0 )
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	/// <summary>
	/// Returns a new list in the current record order that holds the same DTO objects, so edits to
	/// its entries reach the manager's records.
	/// </summary>
	public List<UnitDto> GetHeroList()
	{
		List<UnitDto> HeroList = new List<UnitDto>();
		
		for ( int i = 0; i < m_ArmyUnitInfoList.Count; i++ )
		{
			UnitTable Unit = TableManager.instance.GetUnitTableOnStaticId(m_ArmyUnitInfoList[i].iStaticUnitId, null);
			if ( Unit.bHero == 1 )
			{
				HeroList.Add(m_ArmyUnitInfoList[i]);
			}
		}
		
		return HeroList;
	}
	
	/// <summary>
	/// Non-hero counterpart of GetHeroList, also sharing the DTO objects.
	/// </summary>
	public List<UnitDto> GetUnitList()
	{
		List<UnitDto> UnitList = new List<UnitDto>();
		
		for ( int i = 0; i < m_ArmyUnitInfoList.Count; i++ )
		{
			UnitTable Unit = TableManager.instance.GetUnitTableOnStaticId(m_ArmyUnitInfoList[i].iStaticUnitId, null);
			if ( Unit.bHero == 0 )
			{
				UnitList.Add(m_ArmyUnitInfoList[i]);
			}
		}
		
		return UnitList;
	}
	
	#region OnBattle Setting
	//유닛 리스트를 보낸다.
	public List<SendBattleUnitInfo> GetArmyUnitListOnBattlePlay()
	{
		return m_OnBattleUnitList;
	}
	
	/// <summary>
	/// Each wrapped unit keeps the field defaults of SendBattleUnitInfo: user id 0 and ally type
	/// MYARMY.
	/// </summary>
	public void SetOnlyFirstStoryArmyUnitList(List<UnitDto> listUnitInfo)
	{
		m_OnBattleUnitList.Clear();
		foreach ( var iter in listUnitInfo )
		{
			SendBattleUnitInfo battleUnitInfo = new SendBattleUnitInfo();
			battleUnitInfo.unitInfo = iter;
			m_OnBattleUnitList.Add(battleUnitInfo);
		}
	}
	
	/// <summary>
	/// The int ally type is cast to the enum without checking. In C#, a value outside 1, 2 and 4 is
	/// still stored as an unnamed enum value.
	/// </summary>
	public void SetArmyUnitListOnBattlePlay(List<Total_Scroll_Manager.EquipUnitSlot> listEquipUnitSlot)
	{
		
		m_OnBattleUnitList.Clear();
		foreach ( var iter in listEquipUnitSlot )
		{
			SendBattleUnitInfo battleUnitInfo = new SendBattleUnitInfo();
			battleUnitInfo.unitInfo  = iter.UnitInfo;			
			battleUnitInfo.lUserID   = iter.lAllies_User_Id;
			battleUnitInfo.eAllyType = (UNIT_ALLY_TYPE)iter.iAlliesUserType;
			m_OnBattleUnitList.Add(battleUnitInfo);
		}
	}
	
	/// <summary>
	/// Comparison in the shape List.Sort expects, ordering by static id from highest to lowest. A =
	/// 300 against B = 100 returns -1, so 300 comes first.
	/// </summary>
	int SortStaticId(UnitDto unitA, UnitDto unitB)
	{
		if (unitA.iStaticUnitId > unitB.iStaticUnitId)
		{
			return -1;
		}
		else if (unitA.iStaticUnitId < unitB.iStaticUnitId)
		{
			return 1;	
		}

		return 0;
	}
	
	/// <summary>
	/// Orders by the table's iPower, from highest to lowest, using one table lookup per unit on
	/// each compare.
	/// </summary>
	int SortUnitPower(UnitDto unitA, UnitDto unitB)
	{
		UnitTable unitTableA = TableManager.instance.GetUnitTableOnStaticId(unitA.iStaticUnitId, null);
		UnitTable unitTableB = TableManager.instance.GetUnitTableOnStaticId(unitB.iStaticUnitId, null);
		
		if (unitTableA.iPower > unitTableB.iPower)
		{
			return -1;
		}
		else if (unitTableA.iPower < unitTableB.iPower)
		{
			return 1;	
		}
		
		return 0;	
	}
	#endregion OnBattle Setting
	
	/// <summary>
	/// Entries with iUnitId of -1 or lower are dropped. The kept entries keep the slot indexes the
	/// server sent.
	/// </summary>
	public void SetUnitInfoReceiveOnServer(List<EquipUnitSlotDto> arrayUnitSlotInfo)
	{
		m_EquipUnit_list.Clear();
		foreach ( var iter in arrayUnitSlotInfo )
		{
			if (iter.iUnitId > -1)
			{
				m_EquipUnit_list.Add(iter);
			}
		}
	}
	
	public List<EquipUnitSlotDto> GetUnitInfoEquipList()
	{
		return m_EquipUnit_list;
	}

	
	/// <summary>
	/// Removes entries with this unique id, then renumbers the remaining entries from 0. For
	/// example, indexes [0, 1, 2] with the middle entry removed become [0, 1].
	/// </summary>
	public void Delete_Equip_Unit(long lUniqueId)
	{
		for ( int i = 0; i < m_EquipUnit_list.Count; i++ )
		{
			if ( m_EquipUnit_list[i].iUnitId == lUniqueId )
			{
				m_EquipUnit_list.RemoveAt(i);
			}	
		}
		
		for ( int i = 0; i < m_EquipUnit_list.Count; i++ )
		{
			m_EquipUnit_list[i].iUnitEquipSlotIdx = i;	
		}
	}
	
	/// <summary>
	/// Building id stored by Open_Unit_Building and returned by Get_Open_Unit_Building. Nothing
	/// else in this class reads it.
	/// </summary>
	int m_Open_Unit_Building_ID;
	
	public void Open_Unit_Building(int Building_ID)
	{
		m_Open_Unit_Building_ID = Building_ID;
	}
	
	public int Get_Open_Unit_Building()
	{
		return m_Open_Unit_Building_ID;
	}
	
	/// <summary>
	/// Builds a dictionary keyed by slot. The hero goes in slot 0, the arena ally in slot 1, and
	/// each second hero in slot i+2, so every key is distinct and Dictionary.Add cannot throw.
	/// Slots whose static id is not positive are left out, so a hero plus two second heroes and no
	/// ally gives keys 0, 2 and 3.
	/// </summary>
	public Dictionary<int, AlliesUnitDto> UnitEquip_Arena_Allies_List_Setting()
	{
		Dictionary<int, AlliesUnitDto> EquipList = new Dictionary<int, AlliesUnitDto>();
		
		Total_Scroll_Manager.EquipUnitSlot HeroInfo = Total_Scroll_Manager.instance.GetHeroEquipInfo();
		Total_Scroll_Manager.EquipUnitSlot Arena_AllyUnitInfo = Total_Scroll_Manager.instance.GetArenaUnitEquipList();
		List<Total_Scroll_Manager.EquipUnitSlot> Arena_AllyAdventurerHeroList = Total_Scroll_Manager.instance.GetArenaSecondHeroEquipList();
		
		List<Total_Scroll_Manager.EquipUnitSlot> EquipUnitList_Battle = new List<Total_Scroll_Manager.EquipUnitSlot>();
		
		if ( HeroInfo.UnitInfo.iStaticUnitId > 0  )
		{
			AlliesUnitDto HeroSetting = new AlliesUnitDto();
			HeroSetting.iStaticUnitId = HeroInfo.UnitInfo.iStaticUnitId;
			HeroSetting.iUnitId       = HeroInfo.UnitInfo.iUnitId;
			HeroSetting.iSlotIdx      = 0;
			HeroSetting.iAlliesUserType = (int)ArmyManager.UNIT_ALLY_TYPE.MYARMY;
			EquipList.Add(HeroSetting.iSlotIdx, HeroSetting);
			EquipUnitList_Battle.Add(HeroInfo);
		}
		
		if ( Arena_AllyUnitInfo.UnitInfo.iStaticUnitId > 0 )
		{
			AlliesUnitDto SetArena_Unit = new AlliesUnitDto();
			SetArena_Unit.iStaticUnitId = Arena_AllyUnitInfo.UnitInfo.iStaticUnitId;
			SetArena_Unit.iUnitId       = Arena_AllyUnitInfo.UnitInfo.iUnitId;
			SetArena_Unit.iSlotIdx      = 1;
			SetArena_Unit.iAlliesUserType = Arena_AllyUnitInfo.iAlliesUserType;
			
			// Exactly one of the two user id fields gets the ally's user id, chosen by type. For
			// any other type, both keep their default of 0.
			if ( Arena_AllyUnitInfo.iAlliesUserType == (int)ArmyManager.UNIT_ALLY_TYPE.FRIEND )
			{
				SetArena_Unit.iFriendUserId = Arena_AllyUnitInfo.lAllies_User_Id;
				SetArena_Unit.iAdventurerUserId = 0;
			}
			else if ( Arena_AllyUnitInfo.iAlliesUserType == (int)ArmyManager.UNIT_ALLY_TYPE.ADVENTURE ) 
			{
				SetArena_Unit.iAdventurerUserId = Arena_AllyUnitInfo.lAllies_User_Id;
				SetArena_Unit.iFriendUserId = 0;	
			}
			
			EquipList.Add(SetArena_Unit.iSlotIdx, SetArena_Unit);
			EquipUnitList_Battle.Add(Arena_AllyUnitInfo);	
		}
		
		if ( Arena_AllyAdventurerHeroList.Count > 0 )
		{
			for ( int i = 0; i < Arena_AllyAdventurerHeroList.Count; i++ )
			{
				AlliesUnitDto SetArena_Unit = new AlliesUnitDto();
				SetArena_Unit.iStaticUnitId = Arena_AllyAdventurerHeroList[i].UnitInfo.iStaticUnitId;
				SetArena_Unit.iUnitId       = Arena_AllyAdventurerHeroList[i].UnitInfo.iUnitId;
				SetArena_Unit.iSlotIdx      = i + 2;
				SetArena_Unit.iAlliesUserType = Arena_AllyAdventurerHeroList[i].iAlliesUserType;
				EquipList.Add(SetArena_Unit.iSlotIdx, SetArena_Unit);
				EquipUnitList_Battle.Add(Arena_AllyAdventurerHeroList[i]);				
			}
		}
		
		// The battle roster is replaced only when at least one slot was built, and it follows the
		// order hero, ally, second heroes. With no slots, the previous roster stays.
		if ( EquipList.Count > 0 )
		{
			instance.SetArmyUnitListOnBattlePlay(EquipUnitList_Battle);
		}
		
		return EquipList;
	}
	
	/// <summary>
	/// The hero keeps its own slot index, and the units are renumbered from 2. This writes i+2 back
	/// into Total_Scroll_Manager's slot objects, so three units become slots 2, 3 and 4 there as
	/// well. Unlike the allies builders, this one does not touch the battle roster.
	/// </summary>
	public List<EquipUnitSlotDto> UnitEquipList_Setting()
	{
		List<EquipUnitSlotDto> EquipList = new List<EquipUnitSlotDto>();
		
		Total_Scroll_Manager.EquipUnitSlot HeroInfo = Total_Scroll_Manager.instance.GetHeroEquipInfo();
		List<Total_Scroll_Manager.EquipUnitSlot> UnitInfoList = Total_Scroll_Manager.instance.GetUnitEquipList();
		List<Total_Scroll_Manager.EquipUnitSlot> EquipUnitList_Battle = new List<Total_Scroll_Manager.EquipUnitSlot>();
		
		if ( HeroInfo.UnitInfo.iStaticUnitId > 0  )
		{
			EquipUnitSlotDto HeroSetting = new EquipUnitSlotDto();
			HeroSetting.iUnitId = HeroInfo.UnitInfo.iUnitId;
			HeroSetting.iUnitEquipSlotIdx = HeroInfo.iUnitEquipSlotIdx;
			HeroSetting.iStaticUnitId     = HeroInfo.UnitInfo.iStaticUnitId;
			EquipList.Add(HeroSetting);
			EquipUnitList_Battle.Add(HeroInfo);
		}
		
		if ( UnitInfoList.Count > 0 )
		{
			for ( int i = 0; i < UnitInfoList.Count; i++ )
			{
				UnitInfoList[i].iUnitEquipSlotIdx = i + 2;
				EquipUnitSlotDto Equip_Unit = new EquipUnitSlotDto();
				Equip_Unit.iUnitId            = UnitInfoList[i].UnitInfo.iUnitId;
				Equip_Unit.iUnitEquipSlotIdx  = UnitInfoList[i].iUnitEquipSlotIdx;
				Equip_Unit.iStaticUnitId      = UnitInfoList[i].UnitInfo.iStaticUnitId;
				EquipList.Add(Equip_Unit);
				EquipUnitList_Battle.Add(UnitInfoList[i]);
			}
		}

		return EquipList;
	}
	
	/// <summary>
	/// Renumbers the returned DTOs from 0. For example, a hero with two units gives 0, 1 and 2
	/// instead of the hero's index, 2 and 3. Only these new DTOs change, while
	/// Total_Scroll_Manager's slots keep i+2.
	/// </summary>
	public List<EquipUnitSlotDto> GetEquipList()
	{
		List<EquipUnitSlotDto> EquipList = instance.UnitEquipList_Setting();
		
		for ( int i = 0; i < EquipList.Count; i++ )
		{
			EquipList[i].iUnitEquipSlotIdx = i;
		}
		
		return EquipList;
	}
	
	
	
	/// <summary>
	/// Same slot layout as the arena builder: the hero in 0, the alliance unit in 1, and own units
	/// from 2. Here the hero also needs a positive unique id, and the units are written back to
	/// Total_Scroll_Manager with index i+2.
	/// </summary>
	public Dictionary<int, AlliesUnitDto> UnitEquip_Allies_List_Setting()
	{
		Dictionary<int, AlliesUnitDto> EquipList = new Dictionary<int, AlliesUnitDto>();
		
		Total_Scroll_Manager.EquipUnitSlot HeroInfo = Total_Scroll_Manager.instance.GetHeroEquipInfo();
		List<Total_Scroll_Manager.EquipUnitSlot> UnitInfoList = Total_Scroll_Manager.instance.GetUnitEquipList();
		Total_Scroll_Manager.EquipUnitSlot Allys_UnitInfo = Total_Scroll_Manager.instance.GetAllianceEquipInfo();
		
		List<Total_Scroll_Manager.EquipUnitSlot> EquipUnitList_Battle = new List<Total_Scroll_Manager.EquipUnitSlot>();
		
		if ( HeroInfo.UnitInfo.iStaticUnitId > 0 && HeroInfo.UnitInfo.iUnitId > 0 )
		{
			AlliesUnitDto HeroSetting = new AlliesUnitDto();
			HeroSetting.iStaticUnitId = HeroInfo.UnitInfo.iStaticUnitId;
			HeroSetting.iUnitId = HeroInfo.UnitInfo.iUnitId;
			HeroSetting.iSlotIdx = 0;
			HeroSetting.iAlliesUserType = (int)ArmyManager.UNIT_ALLY_TYPE.MYARMY;
			EquipList.Add(HeroSetting.iSlotIdx, HeroSetting);
			EquipUnitList_Battle.Add(HeroInfo);
		}
		
		if ( Allys_UnitInfo.UnitInfo.iStaticUnitId > 0 )
		{
				AlliesUnitDto SetAllianceUnit = new AlliesUnitDto();
				SetAllianceUnit.iStaticUnitId = Allys_UnitInfo.UnitInfo.iStaticUnitId;
				SetAllianceUnit.iUnitId = Allys_UnitInfo.UnitInfo.iUnitId;
				SetAllianceUnit.iSlotIdx = 1;
				SetAllianceUnit.iAlliesUserType = Allys_UnitInfo.iAlliesUserType;
				// The slot's own type is replaced, so every alliance unit starts as FRIEND, and
				// only the adventurer match below changes that.
				SetAllianceUnit.iAlliesUserType = (int)ArmyManager.UNIT_ALLY_TYPE.FRIEND;
				SetAllianceUnit.iFriendUserId = Allys_UnitInfo.lAllies_User_Id;
				SetAllianceUnit.iAdventurerUserId = 0;
				
				// An alliance unit counts as an adventurer when an adventurer record has the same
				// static unit id and the same user id. In that case, the friend id is set to 0 and
				// the adventurer id is set to the user id.
				for ( int i = 0; i < m_AdventurerList.Count; i++ )
				{
					if ( m_AdventurerList[i].unit.iStaticUnitId == Allys_UnitInfo.UnitInfo.iStaticUnitId && m_AdventurerList[i].iUserId == Allys_UnitInfo.lAllies_User_Id )
					{
						SetAllianceUnit.iAlliesUserType = (int)ArmyManager.UNIT_ALLY_TYPE.ADVENTURE;
						SetAllianceUnit.iFriendUserId = 0;
						SetAllianceUnit.iAdventurerUserId = Allys_UnitInfo.lAllies_User_Id;
				}
			}
			
			EquipList.Add(SetAllianceUnit.iSlotIdx, SetAllianceUnit);
			EquipUnitList_Battle.Add(Allys_UnitInfo);
		}
		
		if ( UnitInfoList.Count > 0 )
		{
			for ( int i = 0; i < UnitInfoList.Count; i++ )
			{
				UnitInfoList[i].iUnitEquipSlotIdx = i + 2;
				AlliesUnitDto Equip_Unit = new AlliesUnitDto();
				Equip_Unit.iStaticUnitId = UnitInfoList[i].UnitInfo.iStaticUnitId;
				Equip_Unit.iUnitId = UnitInfoList[i].UnitInfo.iUnitId;
				Equip_Unit.iSlotIdx = UnitInfoList[i].iUnitEquipSlotIdx;
				Equip_Unit.iAlliesUserType = (int)ArmyManager.UNIT_ALLY_TYPE.MYARMY;
				EquipList.Add(Equip_Unit.iSlotIdx, Equip_Unit);
				EquipUnitList_Battle.Add(UnitInfoList[i]);
			}
		}
		
		if ( EquipList.Count > 0 )
		{
			instance.SetArmyUnitListOnBattlePlay(EquipUnitList_Battle);
		}
		
		return EquipList;
	}
	
	
	/// <summary>
	/// Clears and refills with the same DTO references, keeping the list object that
	/// GetAdventurerList returned earlier.
	/// </summary>
	public void SetAdventurerList(List<AdventurerDto> adventurerInfo)
	{
		m_AdventurerList.Clear();
		foreach(var iter in adventurerInfo)
		{
			m_AdventurerList.Add(iter);
		}
	}
	
	public List<AdventurerDto> GetAdventurerList()
	{
		return m_AdventurerList;
	}
	
	/// <summary>
	/// Starts at 3 and is only stored and returned; nothing in this class branches on it.
	/// </summary>
	int m_ArenaType = 3;
	
	public void Set_Arena_Type (int ArenaType)
	{
		m_ArenaType = ArenaType;
	}
	
	public int Get_Arena_Type()
	{
		return m_ArenaType;
	}
	
	/// <summary>
	/// Instantiates the case prefab under obj and then configures it by matching child names.
	/// GetComponentsInChildren(true) also returns inactive children and the root itself. With
	/// TempCaseFlag set, it shows a blank placeholder card. Otherwise it fills in the unit's level
	/// or count, grade stars, species icon, frame color and face image.
	/// </summary>
	public GameObject Set_Unit_Equip_Case_Setting(GameObject obj, UnitDto UnitInfo, bool TempCaseFlag = false, bool bHero = true, bool bCollection = false)
	{
		GameObject _CaseObj = Resources.Load("Prefab/UI_Prefrb/[POPUP]Menu_Scroll/In_Menu_Bar/Equip_Soldier_case") as GameObject;
		GameObject instance = Instantiate(_CaseObj, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
		instance.transform.parent = obj.transform;
		instance.transform.localPosition = _CaseObj.gameObject.transform.localPosition;
		instance.transform.localScale    = _CaseObj.gameObject.transform.localScale;
		
		Transform[] setting_objects = instance.GetComponentsInChildren<Transform>(true);
			
		// Destroy is deferred until the end of the frame, so objects already destroyed here are
		// still in the array and still safe to compare by name later in this loop.
		foreach ( var iter in setting_objects )
		{
			if (TempCaseFlag)
			{
				if (iter.name == "_Text_(Lv)") iter.GetComponent<UILabel>().text = string.Empty;
				if (iter.name == "_Text_(info_level)") iter.GetComponent<UILabel>().text = string.Empty;
				if (iter.name == "_notice") iter.gameObject.SetActive(true);
				if (iter.name == "Grade_star")
				{
					Transform[] objects = iter.gameObject.GetComponentsInChildren<Transform>(true);
					foreach ( var ieter in objects )
					{
						// Star children are named grade_star_0 through grade_star_10; this pass
						// hides all of them.
						for ( int i = 0; i < 11; i++ )
						{
							if ( ieter.name == "grade_star_" + i.ToString())
							{
								ieter.gameObject.SetActive(false);
							}
						}
					}
				}
				
				if (iter.name == "Grade_star_blank")
				{
					Transform[] objects = iter.gameObject.GetComponentsInChildren<Transform>(true);
					foreach ( var ieter in objects )
					{
						for ( int i = 0; i < 11; i++ )
						{
							if ( ieter.name == "grade_star_" + i.ToString())
							{
								ieter.gameObject.SetActive(false);
							}
						}
					}
				}
			
				if(iter.name == "attribute") Destroy(iter.gameObject);
				if (iter.name == "Level") Destroy(iter.gameObject);
				if(iter.name == "icon_attribute0") Destroy(iter.gameObject);
				if(iter.name == "icon_attribute1") Destroy(iter.gameObject);
				if(iter.name == "icon_attribute2") Destroy(iter.gameObject);
				if(iter.name == "icon_attribute3") Destroy(iter.gameObject);
				if(iter.name == "icon_attribute4") Destroy(iter.gameObject);
				
				if (bHero)
				{
					if (iter.name == "line_0") Destroy(iter.gameObject);
				}
				else
				{
					if (iter.name == "line_1") Destroy(iter.gameObject);
				}
				if (iter.name == "line_2") Destroy(iter.gameObject);
				if (iter.name == "line_3") Destroy(iter.gameObject);
				if (iter.name == "line_4") Destroy(iter.gameObject);
				if (iter.name == "line_5") Destroy(iter.gameObject);
				if (iter.name == "deco_0") Destroy(iter.gameObject);
				if (iter.name == "deco_1") Destroy(iter.gameObject);
				if (iter.name == "deco_2") Destroy(iter.gameObject);
				if (iter.name == "deco_3") Destroy(iter.gameObject);
				if (iter.name == "deco_4") Destroy(iter.gameObject);
				
				if(iter.name == "_Text_(count)") iter.GetComponent<UILabel>().text = string.Empty;
				if(iter.name == "_Text_(alliance)") iter.GetComponent<UILabel>().text = string.Empty;
				if(iter.name == "_info_population") iter.GetComponent<UILabel>().text = string.Empty;
				
			}
			else
			{
				// The table row is looked up again for every child transform, so the cost grows
				// with the prefab's child count.
				UnitTable Unit_Table = TableManager.instance.GetUnitTableOnStaticId(UnitInfo.iStaticUnitId, null);
				
				if ( Unit_Table.bHero == 1)
				{
					if (iter.name == "_info_population") iter.GetComponent<UILabel>().text = string.Empty;
					
					if (iter.name == "_Text_(info_level)")
					{
						// Mastery 0 shows nothing, and mastery 7 shows "7&".
						if(UnitInfo.iUnitMastery == 0)
						{
							iter.GetComponent<UILabel>().text = string.Empty;
						}
						else
						{
							iter.GetComponent<UILabel>().text = UnitInfo.iUnitMastery.ToString() + "&";
						}
					}
				
					if (iter.name == "Grade_star")
					{
						Transform[] objects = iter.gameObject.GetComponentsInChildren<Transform>(true);
						foreach ( var ieter in objects )
						{
							for ( int i = 0; i < 11; i++ )
							{
								if ( ieter.name == "grade_star_" + i.ToString())
								{
									// Only the star whose number equals iHeroGrade stays active.
									// For example, grade 3 leaves grade_star_3 on. The blank row
									// below does the same with iHeroGradeMax.
									if (i == Unit_Table.iHeroGrade)
									{
										ieter.gameObject.SetActive(true);
									}
									else
									{
										ieter.gameObject.SetActive(false);	
									}
								}
							}
						}
					}
				
					if (iter.name == "Grade_star_blank")
					{
						Transform[] objects = iter.gameObject.GetComponentsInChildren<Transform>(true);
						foreach ( var ieter in objects )
						{
							for ( int i = 0; i < 11; i++ )
							{
								if ( ieter.name == "grade_star_" + i.ToString())
								{
									if ( i == Unit_Table.iHeroGradeMax )
									{
										ieter.gameObject.SetActive(true);
									}
									else
									{
										ieter.gameObject.SetActive(false);	
									}
								}
							}
						}
					}
				}
				else 
				{
					if (iter.name == "_info_population")
					{
						// A count of 0 shows nothing, and a count of 12 shows "*12".
						if(UnitInfo.iUnitNumber == 0)
						{
							iter.GetComponent<UILabel>().text = string.Empty;
						}
						else
						{
							iter.GetComponent<UILabel>().text = "*" + UnitInfo.iUnitNumber.ToString();
						}
					}
					
					if (iter.name == "Level") iter.gameObject.SetActive(false);
					if (iter.name == "_Text_(Lv)") iter.GetComponent<UILabel>().text = string.Empty;
					if (iter.name == "_Text_(info_level)") iter.GetComponent<UILabel>().text = string.Empty;
					
					if (iter.name == "Grade_star")
					{
						Transform[] objects = iter.gameObject.GetComponentsInChildren<Transform>(true);
						foreach ( var ieter in objects )
						{
							for ( int i = 0; i < 11; i++ )
							{
								if ( ieter.name == "grade_star_" + i.ToString())
								{
									ieter.gameObject.SetActive(false);
								}
							}
						}
					}
				
					if (iter.name == "Grade_star_blank")
					{
						Transform[] objects = iter.gameObject.GetComponentsInChildren<Transform>(true);
						foreach ( var ieter in objects )
						{
							for ( int i = 0; i < 11; i++ )
							{
								if ( ieter.name == "grade_star_" + i.ToString())
								{
									ieter.gameObject.SetActive(false);
								}
							}
						}
					}
				}

				if (iter.name == "_notice") iter.gameObject.SetActive(false);
				
				
				// Species 1 to 5 keep icon_attribute(n-1) and deco_(n-1) and destroy the other
				// four of each, so species 3 keeps icon_attribute2 and deco_2. Any other value
				// leaves these children untouched.
				if ( Unit_Table.iSpeciesType == 1 )
				{
					if(iter.name == "icon_attribute0") iter.gameObject.SetActive(true);
					if(iter.name == "icon_attribute1") Destroy(iter.gameObject);
					if(iter.name == "icon_attribute2") Destroy(iter.gameObject);
					if(iter.name == "icon_attribute3") Destroy(iter.gameObject);
					if(iter.name == "icon_attribute4") Destroy(iter.gameObject);
					if(iter.name == "deco_0") iter.gameObject.SetActive(true);
					if(iter.name == "deco_1") Destroy(iter.gameObject);
					if(iter.name == "deco_2") Destroy(iter.gameObject);
					if(iter.name == "deco_3") Destroy(iter.gameObject);
					if(iter.name == "deco_4") Destroy(iter.gameObject);
				}
				else if ( Unit_Table.iSpeciesType == 2 )
				{
					if(iter.name == "icon_attribute0") Destroy(iter.gameObject);
					if(iter.name == "icon_attribute1") iter.gameObject.SetActive(true);
					if(iter.name == "icon_attribute2") Destroy(iter.gameObject);
					if(iter.name == "icon_attribute3") Destroy(iter.gameObject);
					if(iter.name == "icon_attribute4") Destroy(iter.gameObject);
					if(iter.name == "deco_0") Destroy(iter.gameObject);
					if(iter.name == "deco_1") iter.gameObject.SetActive(true);
					if(iter.name == "deco_2") Destroy(iter.gameObject);
					if(iter.name == "deco_3") Destroy(iter.gameObject);
					if(iter.name == "deco_4") Destroy(iter.gameObject);
				}
				else if ( Unit_Table.iSpeciesType == 3 )
				{
					if(iter.name == "icon_attribute0") Destroy(iter.gameObject);
					if(iter.name == "icon_attribute1") Destroy(iter.gameObject);
					if(iter.name == "icon_attribute2") iter.gameObject.SetActive(true);
					if(iter.name == "icon_attribute3") Destroy(iter.gameObject);
					if(iter.name == "icon_attribute4") Destroy(iter.gameObject);
					if(iter.name == "deco_0") Destroy(iter.gameObject);
					if(iter.name == "deco_1") Destroy(iter.gameObject);
					if(iter.name == "deco_2") iter.gameObject.SetActive(true);
					if(iter.name == "deco_3") Destroy(iter.gameObject);
					if(iter.name == "deco_4") Destroy(iter.gameObject);
				}
				else if ( Unit_Table.iSpeciesType == 4 )
				{
					if(iter.name == "icon_attribute0") Destroy(iter.gameObject);
					if(iter.name == "icon_attribute1") Destroy(iter.gameObject);
					if(iter.name == "icon_attribute2") Destroy(iter.gameObject);
					if(iter.name == "icon_attribute3") iter.gameObject.SetActive(true);
					if(iter.name == "icon_attribute4") Destroy(iter.gameObject);
					if(iter.name == "deco_0") Destroy(iter.gameObject);
					if(iter.name == "deco_1") Destroy(iter.gameObject);
					if(iter.name == "deco_2") Destroy(iter.gameObject);
					if(iter.name == "deco_3") iter.gameObject.SetActive(true);
					if(iter.name == "deco_4") Destroy(iter.gameObject);
				}
				else if ( Unit_Table.iSpeciesType == 5 )
				{
					if(iter.name == "icon_attribute0") Destroy(iter.gameObject);
					if(iter.name == "icon_attribute1") Destroy(iter.gameObject);
					if(iter.name == "icon_attribute2") Destroy(iter.gameObject);
					if(iter.name == "icon_attribute3") Destroy(iter.gameObject);
					if(iter.name == "icon_attribute4") iter.gameObject.SetActive(true);
					if(iter.name == "deco_0") Destroy(iter.gameObject);
					if(iter.name == "deco_1") Destroy(iter.gameObject);
					if(iter.name == "deco_2") Destroy(iter.gameObject);
					if(iter.name == "deco_3") Destroy(iter.gameObject);
					if(iter.name == "deco_4") iter.gameObject.SetActive(true);
				}
				
				// Frame colors 1 to 5 keep line_n and z_back_n and destroy the rest. Any other
				// value keeps line_0 and z_back_0. That fallback branch does not touch z_back_4 or
				// z_back_5.
				if ( Unit_Table.iFrameColor == 1 )
				{
					if(iter.name == "line_0") Destroy(iter.gameObject);
					if(iter.name == "line_1") iter.gameObject.SetActive(true);
					if(iter.name == "line_2") Destroy(iter.gameObject);
					if(iter.name == "line_3") Destroy(iter.gameObject);
					if(iter.name == "line_4") Destroy(iter.gameObject);
					if(iter.name == "line_5") Destroy(iter.gameObject);
					if(iter.name == "z_back_0") Destroy(iter.gameObject);
					if(iter.name == "z_back_1") iter.gameObject.SetActive(true);
					if(iter.name == "z_back_2") Destroy(iter.gameObject);
					if(iter.name == "z_back_3") Destroy(iter.gameObject);
					if(iter.name == "z_back_4") Destroy(iter.gameObject);
					if(iter.name == "z_back_5") Destroy(iter.gameObject);
				}
				else if ( Unit_Table.iFrameColor == 2 )
				{
					if(iter.name == "line_0") Destroy(iter.gameObject);
					if(iter.name == "line_1") Destroy(iter.gameObject);
					if(iter.name == "line_2") iter.gameObject.SetActive(true);
					if(iter.name == "line_3") Destroy(iter.gameObject);
					if(iter.name == "line_4") Destroy(iter.gameObject);
					if(iter.name == "line_5") Destroy(iter.gameObject);
					if(iter.name == "z_back_0") Destroy(iter.gameObject);
					if(iter.name == "z_back_1") Destroy(iter.gameObject);
					if(iter.name == "z_back_2") iter.gameObject.SetActive(true);
					if(iter.name == "z_back_3") Destroy(iter.gameObject);
					if(iter.name == "z_back_4") Destroy(iter.gameObject);
					if(iter.name == "z_back_5") Destroy(iter.gameObject);
				}
				else if ( Unit_Table.iFrameColor == 3 )
				{
					if(iter.name == "line_0") Destroy(iter.gameObject);
					if(iter.name == "line_1") Destroy(iter.gameObject);
					if(iter.name == "line_2") Destroy(iter.gameObject);
					if(iter.name == "line_3") iter.gameObject.SetActive(true);
					if(iter.name == "line_4") Destroy(iter.gameObject);
					if(iter.name == "line_5") Destroy(iter.gameObject);
					if(iter.name == "z_back_0") Destroy(iter.gameObject);
					if(iter.name == "z_back_1") Destroy(iter.gameObject);
					if(iter.name == "z_back_2") Destroy(iter.gameObject);
					if(iter.name == "z_back_3") iter.gameObject.SetActive(true);
					if(iter.name == "z_back_4") Destroy(iter.gameObject);
					if(iter.name == "z_back_5") Destroy(iter.gameObject);
				}
				else if ( Unit_Table.iFrameColor == 4 )
				{
					if(iter.name == "line_0") Destroy(iter.gameObject);
					if(iter.name == "line_1") Destroy(iter.gameObject);
					if(iter.name == "line_2") Destroy(iter.gameObject);
					if(iter.name == "line_3") Destroy(iter.gameObject);
					if(iter.name == "line_4") iter.gameObject.SetActive(true);
					if(iter.name == "line_5") Destroy(iter.gameObject);
					if(iter.name == "z_back_0") Destroy(iter.gameObject);
					if(iter.name == "z_back_1") Destroy(iter.gameObject);
					if(iter.name == "z_back_2") Destroy(iter.gameObject);
					if(iter.name == "z_back_3") Destroy(iter.gameObject);
					if(iter.name == "z_back_4") iter.gameObject.SetActive(true);
					if(iter.name == "z_back_5") Destroy(iter.gameObject);
				}
				else if ( Unit_Table.iFrameColor == 5 )
				{
					if(iter.name == "line_0") Destroy(iter.gameObject);
					if(iter.name == "line_1") Destroy(iter.gameObject);
					if(iter.name == "line_2") Destroy(iter.gameObject);
					if(iter.name == "line_3") Destroy(iter.gameObject);
					if(iter.name == "line_4") Destroy(iter.gameObject);
					if(iter.name == "line_5") iter.gameObject.SetActive(true);
					if(iter.name == "z_back_0") Destroy(iter.gameObject);
					if(iter.name == "z_back_1") Destroy(iter.gameObject);
					if(iter.name == "z_back_2") Destroy(iter.gameObject);
					if(iter.name == "z_back_3") Destroy(iter.gameObject);
					if(iter.name == "z_back_4") Destroy(iter.gameObject);
					if(iter.name == "z_back_5") iter.gameObject.SetActive(true);
				}
				else
				{
					if(iter.name == "line_0") iter.gameObject.SetActive(true);
					if(iter.name == "line_1") Destroy(iter.gameObject);
					if(iter.name == "line_2") Destroy(iter.gameObject);
					if(iter.name == "line_3") Destroy(iter.gameObject);
					if(iter.name == "line_4") Destroy(iter.gameObject);
					if(iter.name == "line_5") Destroy(iter.gameObject);
					if(iter.name == "z_back_0") iter.gameObject.SetActive(true);
					if(iter.name == "z_back_1") Destroy(iter.gameObject);
					if(iter.name == "z_back_2") Destroy(iter.gameObject);
					if(iter.name == "z_back_3") Destroy(iter.gameObject);
				}
				
				if(iter.name == "_Text_(count)") iter.GetComponent<UILabel>().text = string.Empty;
				if(iter.name == "_Text_(alliance)") iter.GetComponent<UILabel>().text = string.Empty;
				// Outside the collection, the face is never gray. In the collection, it is grayed
				// when the unit has no collection entry.
				if(iter.name == "texture_img") 
				{
					if ( !bCollection )
					{
						HeroFace_Setting(Unit_Table, iter.gameObject, false);
					}
					else // 도감의 경우.
					{
						bool add = ArmyManager.instance.GetCollectionUnitHaveCheck(Unit_Table.iID);
						HeroFace_Setting(Unit_Table, iter.gameObject, !add);
					}
				}
			}
		}
		return instance;
	}
	
	/// <summary>
	/// Loads "&lt;name&gt;_face" from Resources or from the "card" bundle, depending on the CDN
	/// switch. The result is null when the asset is not found.
	/// </summary>
	public GameObject GetCardFaceAssetLoader(string strFindUnitName)
	{
		GameObject loadObj = null;
		if ( SettingManager.instance.m_eAllowCDN == SettingManager.SWITCH.OFF )
			loadObj = Resources.Load("AssetBundle/card/" + strFindUnitName + "_face", typeof(GameObject)) as GameObject;
		else
			loadObj = AssetManager.instance.GetAssetBundle("card").Load(strFindUnitName + "_face", typeof(GameObject)) as GameObject;

		return loadObj;
	}
	
	/// <summary>
	/// Sets the card texture first, graying by pixel copy when bGray is set. Heroes then copy the
	/// uvRect from their "_face" prefab's UITexture. Non-heroes get a fixed rect starting 12% up
	/// with height 0.857, so they show the band from 0.12 to 0.977 of the image.
	/// </summary>
	public void HeroFace_Setting(UnitTable HeroInfo, GameObject obj, bool bGray = false)
	{
		UnitTable Unit_Table = TableManager.instance.GetUnitTableOnStaticId(System.Convert.ToInt32(HeroInfo.iID), null);		
		instance.SetUnitImage(obj.transform, HeroInfo.iID, bGray);
				
		if ( HeroInfo.bHero == 1 )
		{		
			GameObject _LoadObj = GetCardFaceAssetLoader(Unit_Table.szFileName);
			
			Rect newRect = _LoadObj.gameObject.GetComponent<UITexture>().uvRect;
			obj.gameObject.GetComponent<UITexture>().uvRect = newRect;
		}
		else
		{
			Rect newRect = new Rect(0f, 0.12f, 1f, 0.857f);
			obj.gameObject.GetComponent<UITexture>().uvRect = newRect;
		}

	}

	/// <summary>
	/// Same as HeroFace_Setting, except graying is done by widget tint through
	/// SetCollectionUnitImage, without creating a new texture.
	/// </summary>
	public void Collection_HeroFace_Setting(UnitTable HeroInfo, GameObject obj, bool bGray = false)
	{
		UnitTable Unit_Table = TableManager.instance.GetUnitTableOnStaticId(System.Convert.ToInt32(HeroInfo.iID), null);		
		instance.SetCollectionUnitImage(obj.transform, HeroInfo.iID, bGray);
				
		if ( HeroInfo.bHero == 1 )
		{		
			GameObject _LoadObj = GetCardFaceAssetLoader(Unit_Table.szFileName);
			
			Rect newRect = _LoadObj.gameObject.GetComponent<UITexture>().uvRect;
			obj.gameObject.GetComponent<UITexture>().uvRect = newRect;
		}
		else
		{
			Rect newRect = new Rect(0f, 0.12f, 1f, 0.857f);
			obj.gameObject.GetComponent<UITexture>().uvRect = newRect;
		}

	}
	
	/// <summary>
	/// For heroes, the uvRect comes from the prefab named by szFileName itself, without the "_face"
	/// suffix. Non-heroes keep whatever uvRect the widget already had.
	/// </summary>
	public void HeroBattle_Setting(UnitTable HeroInfo, GameObject obj, bool bGray = false)
	{
		UnitTable Unit_Table = TableManager.instance.GetUnitTableOnStaticId(System.Convert.ToInt32(HeroInfo.iID), null);
		instance.SetUnitImage(obj.transform, HeroInfo.iID, bGray);
				
		if ( HeroInfo.bHero == 1 )
		{	
			GameObject _LoadObj;
			if ( SettingManager.instance.m_eAllowCDN == SettingManager.SWITCH.OFF )
				_LoadObj = Resources.Load("AssetBundle/card/" + Unit_Table.szFileName, typeof(GameObject)) as GameObject;
			else
				_LoadObj = AssetManager.instance.GetAssetBundle("card").Load(Unit_Table.szFileName, typeof(GameObject)) as GameObject;
			
			Rect newRect = _LoadObj.gameObject.GetComponent<UITexture>().uvRect;
			obj.gameObject.GetComponent<UITexture>().uvRect = newRect;
		}
	}
	
	List<Battle_Enemy_Info> m_Battle_Enemy_InfoList = new List<Battle_Enemy_Info>();
	
	/// <summary>
	/// Replaces the enemy list. Each enemy starts closed, with power and HP set to 0 until
	/// Set_Enemy_Info_Setting opens it.
	/// </summary>
	public void Set_Enemy_Setting(List<EnemyDto> enemy_list)
	{
		m_Battle_Enemy_InfoList.Clear();
		foreach( var iter in enemy_list )
		{
			Battle_Enemy_Info enemyInfo = new Battle_Enemy_Info();
			enemyInfo.EnemyInfo = iter;
			enemyInfo.bInfoOpen = false;
			enemyInfo.iHp = 0;
			enemyInfo.iPower = 0;
			m_Battle_Enemy_InfoList.Add(enemyInfo);
		}
	}
	
	#region First Try,, but Random Position Spot disapeared,, just for guarantee selection
	/// <summary>
	/// For each enemy entry with this user id, it charges user level × m_iOpenUserCoin, logs the
	/// same amount as a negative value, and then opens the entry with the given power and HP. For
	/// example, level 12 with a cost of 50 charges 600 and logs -600. With no matching entry,
	/// nothing is charged.
	/// </summary>
	public void Set_Enemy_Info_Setting(long UserID, int UserPower, int UserHP, int ArenaID)
	{
		for ( int i = 0; i < m_Battle_Enemy_InfoList.Count; i++ )
		{
			if ( m_Battle_Enemy_InfoList[i].EnemyInfo.iEnemyUserId == UserID )
			{
				int tempCoin = UserManager.instance.UserInfoValue.iUserLevel * SettingManager.instance.m_iOpenUserCoin;
				Game_Ui_Controller.instance.SetMinusCoin(tempCoin);
				KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.Gold_Sink, KontagentManager.ST2INDEX.Hidden_Enemy_Info, KontagentManager.instance.GetArenaTitle(ArenaID), tempCoin * -1);
				
				m_Battle_Enemy_InfoList[i].bInfoOpen = true;
				m_Battle_Enemy_InfoList[i].iPower = UserPower;
				m_Battle_Enemy_InfoList[i].iHp = UserHP;
			}
		}
	}
	#endregion First Try,, but Random Position Spot disapeared,, just for guarantee selection
	
	public List<Battle_Enemy_Info> Get_Battle_Enemy_List()
	{
		return m_Battle_Enemy_InfoList;
	}
	
	/// <summary>
	/// War type 2 costs 5, and every other war type, including 1, costs 3.
	/// </summary>
	public int GetArenaCost(int ArenaID)
	{
		ArenaTable ArenaInfo = TableManager.instance.GetArenaTableOnStaticID(ArenaID);
		int ArenaCost = 0;
		
		if ( ArenaInfo.iWarType == 1 )
		{
			ArenaCost = 3;
		}
		else if ( ArenaInfo.iWarType == 2 )
		{
			ArenaCost = 5;
		}
		else
		{
			ArenaCost = 3;
		}
		
		return ArenaCost;
	}
	
	// 군대 유닛 정렬 플래그
	bool m_bUnitSort = true;
	/// <summary>
	/// Flag stored by SetUnitSortFlag and returned by GetUnitSortFlag. It starts true and is not
	/// read anywhere else in this class.
	/// </summary>
	public void SetUnitSortFlag(bool Flag)
	{
		m_bUnitSort = Flag;
	}
	
	public bool GetUnitSortFlag()
	{
		return m_bUnitSort;
	}
	#region Collection
	
	/// <summary>
	/// Replaces both collection lists while keeping the list objects, and copies the entries by
	/// reference.
	/// </summary>
	public void Set_Collection_Setting (List<HeroCollectionManager.CollectionUnitDto> Collection_List, List<HeroCollectionManager.CollectionStatusDto> CollectionStatusList)
	{
		m_Collection_UnitList.Clear();
		m_CollectionStatusList.Clear();
		
		for ( int i = 0; i < Collection_List.Count; i++ )
		{
			m_Collection_UnitList.Add(Collection_List[i]);
		}
		
		for ( int i = 0; i < CollectionStatusList.Count; i++ )
		{
			m_CollectionStatusList.Add(CollectionStatusList[i]);
		}
	}
	
	#endregion
	
	#region DTOs
	//유닛 데이터
	public class UnitInventoryDto
	{
		/// <summary>
		/// Slot limit as sent with the inventory. SetNowUnitSlot stores such a count on
		/// SettingManager.
		/// </summary>
		public int					iUnitSlotNumber;	// 최대 유닛 슬롯 개수
		public List<UnitDto>		unit_list = new List<UnitDto>();
		public List<EquipUnitSlotDto> equipUnitSlot_list = new List<EquipUnitSlotDto>();
	}
	
	/// <summary>
	/// Unit records are passed by reference between this class's lists, so a change made through
	/// one list shows in every list that holds the same object.
	/// </summary>
	public class UnitDto
	{
		/// <summary>
		/// Unique id, matched by DeleteArmyUnit, by the equip lists and against the equipped hero.
		/// </summary>
		public long	iUnitId;
		/// <summary>
		/// Key into the unit table, and the field used to match records in the add, replace and
		/// ownership checks.
		/// </summary>
		public int  	iStaticUnitId;
		/// <summary>
		/// Compared with the table's iMaxLv for heroes and shown as the level label with a trailing
		/// "&amp;".
		/// </summary>
		public int  	iUnitMastery;
		/// <summary>
		/// Unit count, shown as "*&lt;count&gt;" on non-hero cards and set to 0 by DeleteArmyUnit
		/// for non-heroes.
		/// </summary>
		public int  	iUnitNumber;
		public int  	iUnitExp;
		public int		iUnitAddAtt;
		public int		iUnitAddSpell;
		public int		iUnitAddHp;
		public int		iUnitAddSpd;
	}
	
	#region battle_enemy
	public class EnemyUnitDto
	{
		public int				iUnitEquipSlotIdx;
		public UnitDto			unit = new UnitDto();
	}
	
	public class EnemyDto
	{
		public long		iEnemyUserId;
		public string	szNickname;
		public string	szCountry;
		public int		iUserLevel;
		public int      iInflowType;
		public long   	hub_uid;
	}
	
	public class Battle_Enemy_Info
	{
		/// <summary>
		/// Starts false with power and HP at 0. Set_Enemy_Info_Setting sets it to true after
		/// charging the open cost.
		/// </summary>
		public bool bInfoOpen;
		public int iPower;
		public int iHp;
		public ArmyManager.EnemyDto EnemyInfo = new ArmyManager.EnemyDto(); 
	}
	
	//Battle update pkc
	public class SendBattleUnitInfo
	{
		/// <summary>
		/// Stays 0 for roster entries built from plain unit lists, and is copied from
		/// lAllies_User_Id when built from equip slots.
		/// </summary>
		public long				lUserID;
		public UnitDto			unitInfo = new UnitDto();
		/// <summary>
		/// Defaults to MYARMY, so the plain roster path needs no explicit type.
		/// </summary>
		public UNIT_ALLY_TYPE	eAllyType = UNIT_ALLY_TYPE.MYARMY;
	}
	
	public class EquipUnitSlotDto
	{
		/// <summary>
		/// Its meaning depends on who fills it: server index, i+2 from the builders, or 0-based
		/// after GetEquipList or Delete_Equip_Unit.
		/// </summary>
		public int				iUnitEquipSlotIdx;
		public long				iUnitId;
		public int				iStaticUnitId;
	}
	
	public class UnsealDto
	{
		public UnitDto			unit = new UnitDto();
	}
	
	public class AlliesUnitDto
	{
		public int				iSlotIdx;
		/// <summary>
		/// Holds a UNIT_ALLY_TYPE value as an int. At most one of the friend and adventurer ids
		/// below is set, and which one depends on this type.
		/// </summary>
		public int				iAlliesUserType;
		public long				iUnitId;
		public int				iStaticUnitId;
		public long				iFriendUserId;
		public long				iAdventurerUserId;
	}
	
	public class AdventurerDto
	{
		/// <summary>
		/// Matched, together with unit.iStaticUnitId, against the alliance slot to mark that slot
		/// as an adventurer.
		/// </summary>
		public long				iUserId;
		public int				iInflowType;
		public long				hub_uid;
		public string			szNickname;
		public UnitDto			unit = new UnitDto();
	}
	#endregion DTOs
	#endregion
}
