/*
 * Keeps the player's item inventory and caches item data for display and combat stats. Item rows
 * are loaded on first use: FindDropItemCacheInfo maps a static id to a CSV page,
 * ReadDropItemCSVTable parses that page, and the row is cached by id. Icon textures are cached by
 * name in FindDropItemImage, and the image methods use both caches to put a textured material on
 * an NGUI UITexture. Server inventory replaces m_AllItemInfoList, SetItemEquipSetting updates
 * equip flags per category, and GetTotalItemState sums stats over the equipped items. Awake must
 * run before the image methods, because it loads the fallback texture and dummy prefab they use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 아이템메니져. 아이템에 관한 기능제공.
/// </summary>
public class ItemManager : MonoBehaviour
{
	/// <summary>
	/// Inventory payload as received from the server: the slot limit plus every owned item.
	/// </summary>
	public class ItemInventoryDto
	{
		public int							iItemSlotNumber;
		/// <summary>
		/// Created empty, so a payload with no items gives an empty loop rather than a null in
		/// SetItemInfoReceiveOnServer.
		/// </summary>
		public List<ItemDto>				item_list = new List<ItemDto>();
	}

	/// <summary>
	/// One owned item: iItemId identifies this copy, iStaticItemId its table row, iItemMastery
	/// scales its stats, bItemEquip marks it as worn.
	/// </summary>
	public class ItemDto
	{
		public int							iItemId;
		public int							iStaticItemId;
		public int							iItemNumber;
		public int							iItemMastery;
		public bool							bItemEquip;
	}

	/// <summary>
	/// One parsed row of the drop-item CSV. ReadDropItemCSVTable fills every field except
	/// iHonorPointPrice, which keeps its default of 0.
	/// </summary>
	public class DropItemTable
	{
		public int							iID;
		public string						szName;
		public int							iLevel;
		public int							iItemRank;
		public int							iItemExp;
		public int							iCategory;
		public string						szType;
		public int							iType;
		public int							iParam;
		public int							iStack;
		public int							iHonorPointPrice;
		public int							iPossibleClass;
		public int							iBuyCoin;
		public int							iSellCoin;
		public int							iAttack;
		public int							iSpell;
		public int							iDefense;
		public int							iFirstStrike;
		public int							iMagicRes;
		public int							iCritical;
		public int							iAccuracy;
		public int							iHP;
		public int							iAvoid;
		public int							iElasticity;
		public int							iBasicupType;
		public int							iMasteryMax;
		public int							iSetType;
		public int							iOptionFirst;
		public int							iFirstParam01;
		public int							iFirstParam02;
		public int							iOptionSecond;
		public int							iSecondParam01;
		public int							iSecondParam02;
		public string						szItemIcon;
		public string						szTooltip;
		public int							iRelease;
	}

	public enum ITEM_TYPE
	{
		NONE		= 0,
		WEAPON		= 1,
		HEAD		= 2,
		ARMOR		= 3,
		FOOTWEAR	= 4,
		ASSIST		= 5,
		SPEND		= 6,
	}


	/// <summary>
	/// Lazy singleton: reuses an ItemManager already in the scene or creates a GameObject carrying
	/// one. Because AddComponent runs Awake at once, a newly created instance already has its
	/// default texture and dummy prefab loaded.
	/// </summary>
	public static ItemManager instance
	{
		get
		{
			if( s_Instance == null )
			{
				s_Instance = FindObjectOfType( typeof( ItemManager ) ) as ItemManager;
				if( s_Instance == null )
				{
					GameObject go = new GameObject( "ItemManager" );
					s_Instance = go.AddComponent( typeof( ItemManager ) ) as ItemManager;
				}
			}
			
			return s_Instance;
		}
	}

	private void OnApplicationQuit()
	{
		// Resetting the reference makes any access after quitting search the scene again instead
		// of returning a destroyed object.
		s_Instance = null;
	}

	private void Awake()
	{
		// Keeps the manager and both caches alive across scene loads.
		DontDestroyOnLoad( this );

		// m_ImgDefault is what FindDropItemImage returns when an icon cannot be loaded;
		// m_objItemDummy is the template SetDropItemImage clones.
		m_ImgDefault = Resources.Load( "Prefab/UI_Card_(Balloon)/Card_Item/default" ) as Texture2D;
		m_objItemDummy = Resources.Load( "Prefab/UI_Card_(Balloon)/Card_Item/ItemDummy" ) as GameObject;
	}

    /// <summary>
    /// Equipment entries (static id at or above m_ItemCutNumber) are sorted by static id and come
    /// first; lower ids follow in server order. See SetItemInfoReceiveOnServer.
    /// </summary>
    public List<ItemDto> m_AllItemInfoList = new List<ItemDto>();

	/// <summary>
	/// Icon textures keyed by icon name. Only successful loads are stored.
	/// </summary>
	private Dictionary< string, Texture2D > m_DropItemImage = new Dictionary< string, Texture2D >();
	/// <summary>
	/// Parsed table rows keyed by static id, including the empty rows returned for ids not found in
	/// their page.
	/// </summary>
	private Dictionary< int, DropItemTable > m_DropItemCacheMap = new Dictionary< int, DropItemTable >();
	private static ItemManager s_Instance = null;

	private Texture2D m_ImgDefault;
	private GameObject m_objItemDummy;

	#region 배틀아이템 기능
    /// <summary>
    /// 아이템 배틀 참여전 로드 함수 ( 해당 아이템에 이미지 로드 )
    /// </summary>
	public void PreLoadDropItem( List< int > listItemStaticId )
	{
		// Collects each distinct page index once. Example: ids 40450 and 40500 give (450/200)+2 =
		// 4 and (500/200)+2 = 4, so page 4 is listed once.
		List< int > listPagelIndex = new List<int>();

		foreach( int itemStaticId in listItemStaticId )
		{
			bool isAlreadyExist = false;

			int iPageIndex = ( itemStaticId - 40000 ) / 200 + 2;

			foreach( int pageIndex in listPagelIndex )
			{
				if( iPageIndex == pageIndex )
				{
					isAlreadyExist = true;
				}
			}

			if( false == isAlreadyExist )
			{
				listPagelIndex.Add( iPageIndex );
			}
		}

		foreach(int pageIndex in listPagelIndex)
		{
		}
	}

    /// <summary>
    /// 인벤-배틀 - 장착아이템 이미지 표시 ( 사용처마다 공통으로쓰기 위해서 별도 처리 함수 )
    /// </summary>
	public GameObject SetDropItemImage( Transform transObject, int iStaticId, float Pos_z = -15.0f )
	{
		// Both branches clone the dummy under transObject at local z = Pos_z with the prefab's
		// scale. They differ only in which table supplies the icon name.
		GameObject _CloneObject;

		// Ids below m_ItemCutNumber are read from TableManager's use-item table; all other ids
		// come from the drop-item CSV cache.
		if( iStaticId < SettingManager.instance.m_ItemCutNumber )
        {
            _CloneObject = Instantiate(m_objItemDummy, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
            _CloneObject.transform.parent = transObject.transform;
            _CloneObject.transform.localPosition = new Vector3(0, 0, Pos_z);
            _CloneObject.transform.localScale = m_objItemDummy.transform.localScale;

			SetUseItemImage( _CloneObject.transform, iStaticId );
		}
		else
		{
            _CloneObject = Instantiate(m_objItemDummy, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
            _CloneObject.transform.parent = transObject.transform;
            _CloneObject.transform.localPosition = new Vector3(0, 0, Pos_z);
            _CloneObject.transform.localScale = m_objItemDummy.transform.localScale;
			

			DropItemTable table = FindDropItemCacheInfo( iStaticId );

			// FindDropItemImage falls back to m_ImgDefault, so texItem is null only when that
			// fallback failed to load as well.
			Texture2D texItem = FindDropItemImage( table.szItemIcon );


            // A new Material is made on every call, so clones never share or change one another's
            // material.
            Material newMaterials = new Material(Shader.Find("Unlit/Transparent Colored"));
            
            if (texItem)
			{
				newMaterials.SetTexture("_MainTex", texItem);
                _CloneObject.GetComponent<UITexture>().material = newMaterials;
			}
			else
			{
			}
		}

		return  _CloneObject;	//이미지를 캐시에서 꺼내와 표시한다.
	}

    /// <summary>
    /// 아이템 1개에 이미지만 셋 ( 해당 아이템에 부착은 따로함. )
    /// </summary>
	public void SetItemImage(Transform transObject, int iStaticId, float Pos_z = -10.0f)
	{
		// Same lookup as the drop branch of SetDropItemImage, but it textures the given object
		// directly instead of cloning the dummy.
		DropItemTable table = FindDropItemCacheInfo(iStaticId);

		Texture2D texItem = FindDropItemImage(table.szItemIcon);

        Material newMaterials = new Material(Shader.Find("Unlit/Transparent Colored"));

        if (texItem)
		{
			newMaterials.SetTexture("_MainTex", texItem);

            transObject.GetComponent<UITexture>().material = newMaterials;

		}
        else
		{
        }
	}

    /// <summary>
    /// Same as SetItemImage except the icon name comes from the use-item table, which is the path
    /// taken for ids below m_ItemCutNumber.
    /// </summary>
    public void SetUseItemImage( Transform transObject, int iStaticId, float Pos_z = -10.0f)
	{
		UseItemTable table = TableManager.instance.GetUseItemTableOnStaticId( iStaticId );

		Texture2D texItem = FindDropItemImage( table.szItemIcon );

        Material newMaterials = new Material(Shader.Find("Unlit/Transparent Colored"));
        if (texItem)
		{
            newMaterials.SetTexture("_MainTex", texItem);

            transObject.GetComponent<UITexture>().material = newMaterials;

		}
        else
		{
        }
	}

    /// <summary>
    /// 전체 풀 이미지 리스트에서 일치하는 키이름의 texture2d 를 리턴함. 
    /// </summary>
	public Texture2D FindDropItemImage( string strImageName )
	{
		// 있으면 리턴
		if( m_DropItemImage.ContainsKey( strImageName ) == true )
		{
			return m_DropItemImage[ strImageName ];
		}


		// 없으면 ( 리소스로부터 로드함 ) &&	( 맵에다 추가함 )

        Texture2D img;

        // With CDN off, the icon is loaded from Resources under AssetBundle/item/; otherwise it
        // comes from the "item" asset bundle held by AssetManager.
        if(SettingManager.instance.m_eAllowCDN == SettingManager.SWITCH.OFF)
        {
            img = Resources.Load("AssetBundle/item/" + strImageName, typeof(Texture2D)) as Texture2D;
        }
        else
        {
            img = AssetManager.instance.GetAssetBundle("item").Load(strImageName, typeof(Texture2D)) as Texture2D;
        }
		// Only hits are cached, so a missing icon is tried again on every call and returns the
		// default texture each time.
		if ( img != null ) 
		{
			m_DropItemImage.Add( strImageName, img );
			return img;
		}

		// 이미지를 가져오지 못했을 상황하면 
		return m_ImgDefault;

	}
	#endregion

	
    /// <summary>
    /// 아이템 숫자 테이블을 읽어옴 ( 10000개 단위로 분류해서 읽음 )
    /// </summary>
	private DropItemTable ReadDropItemCSVTable( int iPageIndex, int iStaticId  )
	{
		// 배틀 뷰에 사용되는 드롭아이템 테이블
		string szTableName = "tb_item_csv_" + ValrefenModuleManager.instance.CallC2SGetLanguage() + "_" + iPageIndex;


		// 테이블 검색
		TextAsset _TextAsset = TableManager.instance.TextAssetLoader( szTableName );

		// The grid is indexed [column, row]; the loop below walks rows and compares column 0 with
		// the requested id.
		string[,] prop_csv = CSVManager.instance.SplitCsvGrid( _TextAsset.text );
		
		// 테이블 제거
		_TextAsset = null;	

		// 드랍아이템 구조체
		DropItemTable stDropItem = new DropItemTable();

		// 드랍아이템 갯수만큼 for
		for ( int row = 0; row < prop_csv.GetUpperBound( 1 ) - 1 ; ++row )
		{
			// Convert.ToInt32 throws FormatException when a column-0 cell is not an integer, so
			// the scan depends on that column holding numbers.
			if (Convert.ToInt32( prop_csv[ 0, row ] ) == iStaticId)
			{
				// Columns 0 to 34 map in order onto the fields. A change in the CSV column layout
				// must be mirrored here.
				stDropItem.iID					= Convert.ToInt32( prop_csv[ 0, row ] );
				stDropItem.szName				= prop_csv[ 1, row ];
				stDropItem.iLevel				= Convert.ToInt32( prop_csv[ 2, row ] );
				stDropItem.iItemRank			= Convert.ToInt32( prop_csv[ 3, row ] );
				stDropItem.iItemExp				= Convert.ToInt32( prop_csv[ 4, row ] );
				stDropItem.iCategory			= Convert.ToInt32( prop_csv[ 5, row ] );
				stDropItem.szType				= prop_csv[ 6, row ];
				stDropItem.iType				= Convert.ToInt32( prop_csv[ 7, row ] );
				stDropItem.iParam				= Convert.ToInt32( prop_csv[ 8, row ] );
				stDropItem.iStack				= Convert.ToInt32( prop_csv[ 9, row ] );
				stDropItem.iPossibleClass		= Convert.ToInt32( prop_csv[ 10, row ] );
				stDropItem.iBuyCoin				= Convert.ToInt32( prop_csv[ 11, row ] );
				stDropItem.iSellCoin			= Convert.ToInt32( prop_csv[ 12, row ] );
				stDropItem.iAttack				= Convert.ToInt32( prop_csv[ 13, row ] );
				stDropItem.iSpell				= Convert.ToInt32( prop_csv[ 14, row ] );
				stDropItem.iDefense				= Convert.ToInt32( prop_csv[ 15, row ] );
				stDropItem.iFirstStrike			= Convert.ToInt32( prop_csv[ 16, row ] );
				stDropItem.iMagicRes			= Convert.ToInt32( prop_csv[ 17, row ] );
				stDropItem.iCritical			= Convert.ToInt32( prop_csv[ 18, row ] );
				stDropItem.iAccuracy			= Convert.ToInt32( prop_csv[ 19, row ] );
				stDropItem.iHP					= Convert.ToInt32( prop_csv[ 20, row ] );
				stDropItem.iAvoid				= Convert.ToInt32( prop_csv[ 21, row ] );
				stDropItem.iElasticity			= Convert.ToInt32( prop_csv[ 22, row ] );
				stDropItem.iBasicupType			= Convert.ToInt32( prop_csv[ 23, row ] );
				stDropItem.iMasteryMax			= Convert.ToInt32( prop_csv[ 24, row ] );
				stDropItem.iSetType				= Convert.ToInt32( prop_csv[ 25, row ] );
				stDropItem.iOptionFirst			= Convert.ToInt32( prop_csv[ 26, row ] );
				stDropItem.iFirstParam01		= Convert.ToInt32( prop_csv[ 27, row ] );
				stDropItem.iFirstParam02		= Convert.ToInt32( prop_csv[ 28, row ] );
				stDropItem.iOptionSecond		= Convert.ToInt32( prop_csv[ 29, row ] );
				stDropItem.iSecondParam01		= Convert.ToInt32( prop_csv[ 30, row ] );
				stDropItem.iSecondParam02		= Convert.ToInt32( prop_csv[ 31, row ] );
				stDropItem.szItemIcon			= prop_csv[ 32, row ];
				stDropItem.szTooltip			= prop_csv[ 33, row ];
				stDropItem.iRelease				= Convert.ToInt32( prop_csv[ 34, row ] );


				prop_csv						= null;
				return stDropItem;
			}
		}

		prop_csv = null;
		// When no row matches, a DropItemTable with all default values is returned, and
		// FindDropItemCacheInfo caches it under that id.
		return stDropItem;
	}


    /// <summary>
    /// 드랍아이템 테이블 캐시에서 값 가져옴. 
    /// </summary>
	public DropItemTable FindDropItemCacheInfo( int iStaticId )
	{
		// Cache hit: no CSV is read again until ClearDropItemTable empties the map.
		if ( m_DropItemCacheMap.ContainsKey( iStaticId ) == true )
		{
			return m_DropItemCacheMap[ iStaticId ];
		}

        // Ids below 4000000 return null and are not cached.
        if( iStaticId < 4000000 )
        {
			return null;
		}

		// Each page holds 10000 ids. Example: 4012345 gives (12345/10000)+1 = 2, so
		// tb_item_csv_<language>_2 is read.
		int iPageIndex = ( (iStaticId - 4000000) / 10000 ) + 1;


        DropItemTable stDropITemInfo = ReadDropItemCSVTable( iPageIndex, iStaticId );
		
		m_DropItemCacheMap.Add( iStaticId, stDropITemInfo );

		return stDropITemInfo;
	}


    /// <summary>
    /// 드랍아이템 테이블 캐시에 값 추가함
    /// </summary>
	public void AddDropItemCache( int iStaticId, DropItemTable stDropItem )
	{
		// Dictionary.Add throws ArgumentException if the id is already cached, whether through
		// this method or through FindDropItemCacheInfo.
		m_DropItemCacheMap.Add( iStaticId, stDropItem );
	}

	private void AllItemListClear()
	{
		m_AllItemInfoList.Clear();
	}

	// 장착중인 아이템 목록
	public List<ItemDto> GetInstallItemInfo()
	{
		// Returns a new list holding the same ItemDto objects, so changing an element changes the
		// inventory entry too.
		List<ItemDto> listInstall = new List<ItemDto>();

		foreach( ItemDto item in m_AllItemInfoList )
		{
			if( item.bItemEquip )
			{
				listInstall.Add( item );
			}
		}

		return listInstall;
	}


	/// <summary>
	/// 서버로부터 받은 인벤토리 정보 캐싱 -> All 아이템 인벤에 
	/// </summary>
    public void SetItemInfoReceiveOnServer(ItemInventoryDto arrayItemInvenInfo)
    {
        // Sets the slot limit that ItemMaxCheck compares against.
        SettingManager.instance.m_iNowMaxItemSlot = arrayItemInvenInfo.iItemSlotNumber;

        AllItemListClear();

        // Battle user info is cleared before the equip buff is recalculated from the new inventory
        // at the end of this method.
        BattleUserManager.instance.ClearBattleUserInfo();

        foreach (ItemDto itemdata in arrayItemInvenInfo.item_list)
        {
            int iStaticItemId = itemdata.iStaticItemId;

            if (iStaticItemId >= SettingManager.instance.m_ItemCutNumber)
            {
                m_AllItemInfoList.Add(itemdata);
            }
        }


        // Only the equipment items added so far are sorted. The lower-id items appended afterwards
        // stay in the order the server sent them.
        m_AllItemInfoList.Sort( delegate(ItemDto m1, ItemDto m2) { return m1.iStaticItemId.CompareTo(m2.iStaticItemId); } );


        foreach (ItemDto itemdata in arrayItemInvenInfo.item_list)
        {
            int iStaticItemId = itemdata.iStaticItemId;

            if (iStaticItemId < SettingManager.instance.m_ItemCutNumber)
            {
                m_AllItemInfoList.Add(itemdata);
            }
        }

        // 착용 캐릭터 버프값 계산.
        BattleUserManager.instance.InstallItemBuffer(BattleManager.FORCE_STATE.ME, GetInstallItemInfo());
    }

    /// <summary>
    /// Scans the whole list and keeps the last index whose iItemId matches, so only one entry is
    /// removed. Nothing happens when no item matches.
    /// </summary>
    public void DeleteItemInven( long ItemID)
    {
        int temp = -1;
        for (int i = 0; i < m_AllItemInfoList.Count; i++)
        {
            if (m_AllItemInfoList[i].iItemId == ItemID)
            {
                temp = i;
            }
        }

        if (temp >= 0)
            m_AllItemInfoList.RemoveAt(temp);
    }

    /// <summary>
    /// Appends every received item to the target list in order, with no duplicate check.
    /// </summary>
    private void AddItemInven(List<ItemDto> listItemIven, List<ItemDto> listReciecveItemInfo)
    {
        for (int i = 0; i < listReciecveItemInfo.Count; ++i)
        {
            listItemIven.Add(listReciecveItemInfo[i]);
        }
    }

    /// <summary>
    /// 아이템에 설정한 등급마다 컬러 값을 부여함
    /// </summary>

    public string ItemRankColor( int ItemRank, bool BackBlack )
    {
        // Ranks 2 to 6 each get a bracketed hex color tag. Any other rank returns an empty string,
        // and BackBlack does not affect the result.
        string ItemNameColor = string.Empty;
        {
            if (ItemRank == 2) ItemNameColor = "[09B600]";
            else if (ItemRank == 3) ItemNameColor = "[0084FF]";
            else if (ItemRank == 4) ItemNameColor = "[9B26FE]";
            else if (ItemRank == 5) ItemNameColor = "[FF00D8]";
            else if (ItemRank == 6) ItemNameColor = "[FF7800]";            
        }

        return ItemNameColor;
    }

    /// <summary>
    /// 아이템 정보에서 템 보여줄 이팩트를 새로 만들줌
    /// </summary>
    public void UseItemInfoView(Transform transChild_Empty, int iStaticItemId)
    {
        // Two prefabs are cloned under the parent: a fixed case effect and an icon prefab named by
        // the use-item table. Each clone keeps its prefab's local position and scale.
        UseItemTable table = TableManager.instance.GetUseItemTableOnStaticId(iStaticItemId);

        GameObject objectEffect = Resources.Load("Prefab/UI/ItemRank/0_spirit_case") as GameObject;
        GameObject _CloneObject = Instantiate(objectEffect, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
        _CloneObject.transform.parent = transChild_Empty.transform;
        _CloneObject.transform.localPosition = objectEffect.gameObject.transform.localPosition;
        _CloneObject.transform.localScale = objectEffect.gameObject.transform.localScale;

        GameObject objectUseItem = Resources.Load("Prefab/UI_Card_(Balloon)/Card_Goods/" + table.szItemIcon) as GameObject;
        GameObject _CloneObject2 = Instantiate(objectUseItem, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
        _CloneObject2.transform.parent = transChild_Empty.gameObject.transform;
        _CloneObject2.transform.localPosition = objectUseItem.gameObject.transform.localPosition;
        _CloneObject2.transform.localScale = objectUseItem.gameObject.transform.localScale;
    }

    public bool ItemMaxCheck()
    {
        bool mszItem = false;
        
        int iNowItemList = SettingManager.instance.m_iNowMaxItemSlot;
        // Returns true once the item count reaches the slot limit. Example: with 30 slots, 30
        // items give true and 29 give false.
        if( m_AllItemInfoList.Count >= iNowItemList)
        { 
            mszItem = true;
        }
        return mszItem; 
    }

	public void ClearDropItemTable()
	{
		// Empties only the row cache. Cached textures stay in m_DropItemImage.
		m_DropItemCacheMap.Clear();
	}

	// 아이템 장착 데이터 셋팅
	public void SetItemEquipSetting( int iStaticID, long ItemID, ItemInvenFuncPacket.INSTALL_STATE install_State )
	{
		// The category of the newly equipped item decides which slot is affected.
		DropItemTable table = instance.FindDropItemCacheInfo( iStaticID );
		// 장착 상태가 장착이면 
		if( install_State == ItemInvenFuncPacket.INSTALL_STATE.INSTALL )
		{
			// 전체 리스트의 장착여부 비우기
			foreach( ItemDto itemdata in m_AllItemInfoList )
			{
				int iReceiveStaticItemId = itemdata.iStaticItemId;
				
				// Only equipment entries are compared, so items below m_ItemCutNumber keep their
				// flags.
				if( iReceiveStaticItemId >= SettingManager.instance.m_ItemCutNumber)
				{
					DropItemTable TableSort = instance.FindDropItemCacheInfo(iReceiveStaticItemId);

					// 선택한 장착 슬롯
					int ItemInstall = table.iCategory;
					// 리스트에 띄워줄 장착 슬롯
					int ItemInventory = TableSort.iCategory;

					// Within the same category exactly the matching ItemID is marked equipped and
					// all others are cleared, which keeps one equipped item per category.
					if( ItemInstall == ItemInventory )
					{
						if( itemdata.iItemId == ItemID )
						{
							itemdata.bItemEquip = true;
						}
						else
						{
							itemdata.bItemEquip = false;
						}
					}
				}
			}
		}

		// Unequipping clears the flag on every entry whose iItemId equals ItemID, whatever its
		// category.
		if( install_State == ItemInvenFuncPacket.INSTALL_STATE.UNISTALL )
		{
			foreach( ItemDto item in m_AllItemInfoList )
			{
				if( item.iItemId == ItemID )
				{
					item.bItemEquip = false;
				}
			}
		}

	}

	// 총 적용 스텟값
	public BattleUserManager.BattleUserInfo GetTotalItemState()
	{
		BattleUserManager.BattleUserInfo _BattleUserInfo = new BattleUserManager.BattleUserInfo();

        List<ItemDto> listItemInstallInfo = instance.GetInstallItemInfo();

	    foreach( ItemDto item in listItemInstallInfo)
		{			
			// Each stat is multiplied by (1 + 0.1 * mastery). The first five are floored at the
			// mastery value: with attack 20 and mastery 3, max(26, 3) adds 26; with attack 0 and
			// mastery 3 it still adds 3. The last five have no floor.
			float iMastery = item.iItemMastery;
			DropItemTable table = instance.FindDropItemCacheInfo( item.iStaticItemId );

			// 공격
				_BattleUserInfo.fAttack += Mathf.Max( table.iAttack * ( 1.0f + 0.1f * iMastery ), iMastery );
			// 선제공격
			    _BattleUserInfo.fFirstStrike += Mathf.Max( table.iFirstStrike * ( 1.0f + 0.1f * iMastery ), iMastery );
			// 방어
			    _BattleUserInfo.fDefense += Mathf.Max( table.iDefense * ( 1.0f + 0.1f * iMastery ), iMastery );
			//Chp
			    _BattleUserInfo.fHP += Mathf.Max( table.iHP * ( 1.0f + 0.1f * iMastery ), iMastery );
				// 주문력
				_BattleUserInfo.fSpell += Mathf.Max( table.iSpell * ( 1.0f + 0.1f * iMastery ), iMastery );
			// 마법저항력
			    _BattleUserInfo.fMagicRes += table.iMagicRes * ( 1.0f + 0.1f * iMastery );
			// 회피
			    _BattleUserInfo.fAvoid += table.iAvoid * ( 1.0f + 0.1f * iMastery );
			// 공격 치명
			    _BattleUserInfo.fAttackCrit += table.iCritical * ( 1.0f + 0.1f * iMastery );
			// 명중
			    _BattleUserInfo.fAccuracy += table.iAccuracy * ( 1.0f + 0.1f * iMastery );
			// 탄성
			    _BattleUserInfo.fElasticity += table.iElasticity * ( 1.0f + 0.1f * iMastery );
		}


		return _BattleUserInfo;
	}
}
