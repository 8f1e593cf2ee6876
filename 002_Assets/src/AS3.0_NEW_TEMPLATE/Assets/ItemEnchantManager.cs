using UnityEngine;

/// <summary>
/// Singleton that owns the normal and jewel enchant sub-managers and drives both through
/// ProgressItemEnchant, which records every state change together with the state before it.
/// </summary>
public class ItemEnchantManager : MonoBehaviour
{
    /// <summary>
    /// AddMeterial refuses material once this many are chosen.
    /// </summary>
    public const int m_iMeterialMax = 4;            //강화 최대 재료 개수
    /// <summary>
    /// AddJewel refuses a jewel once this many are chosen.
    /// </summary>
    public const int m_iJewelMax = 3;               //젬 최대 개수
    /// <summary>
    /// GetTotalGemEnchantChance doubles with a literal 2, not this constant; keep the two in step.
    /// </summary>
    public const int m_iGemEnchantChance = 2;       //Gem 확률 추가치

    /// <summary>
    /// The key formulas in GetItemEnchantKey, GetNormalEnchantItemKey and GetJewelEnchantItemKey
    /// write these weights as literals; keep them equal. The rank &gt; level &gt; mastery ordering
    /// holds only while level stays below 1000 and mastery below 10.
    /// </summary>
    public const int m_iRankKey = 10000;            // 아이템 확률 계산용 키값 3차 아이템 > 2차 아이템
    public const int m_iLevelKey = 10;              // 아이템 확률 계산용 키값 레벨 4 > 레벨1
    public const int m_iMasteryKey = 1;             // 아이템 확률 계산용 키값 강화 3 > 강화 1

    /// <summary>
    /// JewelEnchantManager.InitEnchant keeps only use items whose iType equals this.
    /// </summary>
    public const int m_iJewelType = 20;             //보석 타입

    /* ////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
          ITEM_ENCHANT_STATE관리 enum
     설명:
     아이템 강화시 상태를 알려주는 enum값 관리
     /////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////*/

    public enum ITEM_ENCHANT_STATE
    {
        /// <summary>
        /// Start and reset value; it sits apart from the numbered groups (normal 0 to 22, gem 30s,
        /// jewel 40s, reset 60s, etc 70s).
        /// </summary>
        COMEIN_ITEM_ENCHANT = 1000,                             //처음 강화시 이부분 트루

        NORMAL_ENCHANT_LOADING = 0,                             //노말 강화 처리해 주기 위해 리스트 데이터 셋업
        NORMAL_ENCHANT_INIT = 1,                                //노말 강화 셋업 완료시 불림
        NORMAL_ENCHANT_ITEM_SELECTED = 2,                       //강화할 아이템 아이콘 클릭 콜       
        NORMAL_ENCHANT_ITEM_LIFT = 3,                           //강화창 나갈때 콜       

        NORMAL_ENCHANT_MERTERIAL_READY = 4,                     //강화 재료 레디
        NORMAL_ENCHANT_METERIAL_ADD = 5,                        //강화 재료 추가 (강화 아이충 클릭시)
        NORMAL_ENCHANT_METERIAL_MAX = 6,                        //강화 최대치 도달
        NORMAL_ENCHANT_METERIAL_DELETE = 7,                     //강화 재료 삭제
        NORMAL_ENCHANT_METERIAL_DELETE_FAIL = 8,                //강화 재료 삭제 실패

        NORMAL_ENCHANT_NOT_GOLD = 9,                            //노말 강화가 있는 상태에서 돈이 부족할때
        NORMAL_ENCHANT_POSSIBLE = 10,                           //노말 강화 가능 상태

        NORMAL_ENCHANT_EFFECT = 11,                             //노말 강화의 이펙 셋업

        NORMAL_ENCHANT_SUCCESS = 12,                            //강화 성공시 해당 재료 돌림
        NORMAL_ENCHANT_FAIL = 13,                               //강화 실패시 해당 재료 돌림

        NORMAL_ENCHANT_MAX_LOADING = 20,                        //강화시 최대치 도달 후 보석 강화창으로 넘어갈 준비  보석리소스 로딩
        NORMAL_ENCHANT_MAX = 21,                                //강화시 최대치 도달후 보석 강화창으로 넘어가기 직전
        NORMAL_ENCHANT_GOTOJEWEL = 22,                          //강화시 최대치에서 보석강화창으로 넘어가기

        GEM_ENCHANT_INIT = 30,                                  //처음 GEM췤용 아무것도 없는

        GEM_ENCHANT_NOT_GEM = 31,                               //젬강화가 있는 상태에서 돈이 부족할때

        GEM_ENCHANT_POSSIBLE = 32,                              //젬강화 가능

        JEWEL_ENCHANT_LOADING = 40,                             //처음 보석강화창으로 넘어왓을대 보석들을 검사함
        JEWEL_ENCHANT_METERIAL_READY = 41,                      //보석 강화 재뢰 완료
        JEWEL_ENCHANT_METERIAL_ADD = 42,                        //보석 강화 재료 추가 (강화 아이충 클릭시)
        JEWEL_ENCHANT_METERIAL_MAX = 43,                        //보석 강화 최대치 도달
        JEWEL_ENCHANT_METERIAL_DELETE = 44,                     //보석 강화 재료 삭제
        JEWEL_ENCHANT_METERIAL_DELETE_FAIL = 45,                //보석 강화 재료 삭제 실패


        JEWEL_ENCHANT_NOT_GOLD = 46,                            //젬강화가 있는 상태에서 돈이 부족할때
        JEWEL_ENCHANT_POSSIBLE = 47,                            //강화 가능 상태

        JEWEL_ENCHANT_EFFECT = 48,                              //젬 강화의 이펙 셋업

        JEWEL_ENCHANT_SUCCESS = 49,                             //강화 성공시 해당 재료 돌림

        JEWEL_RESET_LOADING = 60,                               //보석 리셋 준비

        JEWEL_RESET_READY = 61,                                 //리셋 비젼 숫자 계산

        JEWEL_RESET_NOT_GEM = 62,                               //젬리셋이 있는 상태에서 돈이 부족할때

        JEWEL_RESET_POSSIBLE = 63,                              //보석 리셋 가능

        JEWEL_RESET_EFFECT = 64,                                // 보석 리셋의 이펙 셋업

        JEWEL_RESET_SUCCESS = 65,                               //강화 성공시 해당 재료 돌림

        ETC_ITEM_SORTING = 70,                                  //아이템 소팅
        ETC_JEWEL_SORTING = 71,                                //보석 소팅

        ETC_DESTORY_ITEM_ENCHANT = 72                           //모든 강화완료후 인벤토리로 나감
    };



    private static ItemEnchantManager s_Instance = null;
    static public ItemEnchantManager instance
    {
        get
        {
            if (s_Instance == null)
            {
                // Reuses an instance already in the scene before creating a new GameObject, so the
                // getter never returns null.
                s_Instance = FindObjectOfType(typeof(ItemEnchantManager)) as ItemEnchantManager;

                if (s_Instance == null)
                {
                    GameObject go = new GameObject("ItemEnchantManager");
                    s_Instance = go.AddComponent(typeof(ItemEnchantManager)) as ItemEnchantManager;
                }
            }
            return s_Instance;
        }
    }

    void OnApplicationQuit()
    {
        s_Instance = null;
    }

    void Awake()
    {
        // Kept across scene loads, so selection and state persist until ETC_DESTORY_ITEM_ENCHANT
        // resets them.
        DontDestroyOnLoad(this);
    }


    ITEM_ENCHANT_STATE m_ItemEnchantState = ITEM_ENCHANT_STATE.COMEIN_ITEM_ENCHANT;          //현재 스테이트 변수
    /// <summary>
    /// Updated on every ProgressItemEnchant call, so the ETC sorting states can replay it.
    /// </summary>
    ITEM_ENCHANT_STATE m_ItemEnchantBeforeState = ITEM_ENCHANT_STATE.COMEIN_ITEM_ENCHANT;    //이전 스테이트 변수

    ItemManager.ItemDto m_SelectedItem;                                                      //강화할 아이템 리스트


    NormalEnchantManager m_NormalEnchant = new NormalEnchantManager();      //노말 강화 페이지 매니저 선언
    JewelEnchantManager m_JewelEnchant = new JewelEnchantManager();       // 보석 강화 페이지 매니저 선언

    public void SelectedItem(ItemManager.ItemDto _Item)
    {
        m_SelectedItem = _Item;
    }

    public ItemManager.ItemDto GetSelectedItem()
    {
        return m_SelectedItem;
    }

    #region :: Act ::

    void InitSelectedItem()
    {
        m_SelectedItem = null;
    }

    void SetItemEnchantState(ITEM_ENCHANT_STATE _State)
    {
        m_ItemEnchantState = _State;
    }

    void SetItemEnchantBeforeState(ITEM_ENCHANT_STATE _BeforeState)
    {
        m_ItemEnchantBeforeState = _BeforeState;
    }

    ITEM_ENCHANT_STATE GetItemEnchantState()
    {
        return m_ItemEnchantState;
    }

    ITEM_ENCHANT_STATE GetItemEnchantBeforeState()
    {
        return m_ItemEnchantBeforeState;
    }

    /// <summary>
    /// Resets both sub-managers and the selection, and sets both current and previous state to
    /// COMEIN_ITEM_ENCHANT, so a later sorting replay runs the empty COMEIN case.
    /// </summary>
    void DetroyItemEnchant()
    {
        m_NormalEnchant.DestroyNormalEnchant();
        m_JewelEnchant.DestoryJewelEnchant();
        InitSelectedItem();
        SetItemEnchantState(ITEM_ENCHANT_STATE.COMEIN_ITEM_ENCHANT);
        SetItemEnchantBeforeState(ITEM_ENCHANT_STATE.COMEIN_ITEM_ENCHANT);
    }

    //강화 실패 확률 셋팅
    public void SetFailEnchantChance(int _iChance)
    {
        m_NormalEnchant.SetFailNormalEnchantChance(_iChance);
    }

    //이벤트 강화 확률 셋팅
    public void SetEventNormalEnchant(int _iChance, int _iSale)
    {
        m_NormalEnchant.SetEventNormalEnchant(_iChance, _iSale);
    }

    /// <summary>
    /// 강화 아이템 숫자 정보 구하기 
    /// </summary>	
    public int GetItemEnchantKey(ItemManager.ItemDto _Item)
    {
        //스태틱 아이템 찾기 - 컷넘버로 체크
        if (_Item.iStaticItemId > SettingManager.instance.m_ItemCutNumber)
        {
            // Items above the cut number come from the drop item cache, those at or below from the
            // use item table; NormalEnchantManager and JewelEnchantManager split items the same
            // way.
            ItemManager.DropItemTable DropItem = ItemManager.instance.FindDropItemCacheInfo(_Item.iStaticItemId);
            if (DropItem != null)
            {
                return (DropItem.iItemRank * 10000) + (DropItem.iLevel * 10) + (_Item.iItemMastery * 1);
            }
            else
                return 0;
        }
        else
        {
            UseItemTable UseItem = TableManager.instance.GetUseItemTableOnStaticId(_Item.iStaticItemId);
            if (UseItem != null)
            {
                // e.g. rank 2, level 1, mastery 3 gives 20013; 0 when neither table has the item.
                return (UseItem.iItemRank * 10000) + (UseItem.iLevel * 10) + (_Item.iItemMastery * 1);
            }
        }

        return 0;
    }

    //프로세스 분리((강화)처리되는 단위 처리부문(강화창 들어갈때) 를 제외한 아이템 선택, 추가, 딜레이트, 실패, 성공 강화 조건처리 부분은  전부 여기서 처리한다 )
    public void ProgressItemEnchant(ITEM_ENCHANT_STATE _State, ItemManager.ItemDto _Item = null)
    {
        // The previous state must be saved before the new one is set. Handlers below call back
        // into this method, so nested calls overwrite both: after NORMAL_ENCHANT_LOADING returns,
        // previous is LOADING and current is INIT.
        SetItemEnchantBeforeState(GetItemEnchantState());           //이전 스테이트 갱신
        SetItemEnchantState(_State);                                //현재 스테이트 갱신 


        switch (GetItemEnchantState())
        {
            case ITEM_ENCHANT_STATE.COMEIN_ITEM_ENCHANT:            //강화창 들어온 초기화면
                break;

            #region :: Normal Enchant ::
            case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_LOADING:                //노말강화 처리 시작 prefab을 초기화해줘야함  처음 불림    
                m_NormalEnchant.InitEnchant(); //노말 강화 초기화
                // LOADING always ends in INIT, after the lists are rebuilt.
                ProgressItemEnchant(ITEM_ENCHANT_STATE.NORMAL_ENCHANT_INIT);
                break;

            case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_INIT :        //노말 강화 초기화 끝 처음불림
                break;

            case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_ITEM_LIFT:        //클로즈 이벤트에서 리로딩해줌
                InitSelectedItem();
                // The selection is cleared first, then the normal lists are reloaded.
                ProgressItemEnchant(ITEM_ENCHANT_STATE.NORMAL_ENCHANT_LOADING);
                break;

            case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_ITEM_SELECTED:   //아이템 클릭 처리- 강화창으로 보내 강화창에 셋업시켜준다.

                // A null item keeps the earlier selection. The max check then moves to MAX_LOADING
                // or MERTERIAL_READY, or changes nothing when there is no selection or no
                // drop-table entry for it.
                if (_Item != null)
                {
                    SelectedItem(_Item);
                }
                m_NormalEnchant.NormalEnchantItemMaxCheck();
                break;



            case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_MERTERIAL_READY:    //재료 추가창 리로딩(보유중인 일반 아이템 재료 넣기){재료추가, 삭제후}  에서 부름
                break;

            case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_METERIAL_ADD:    //노말 강화창에서 강화 재료 추가
                if (_Item != null)
                {
                    m_NormalEnchant.AddMeterial(_Item);
                }
                break;



            case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_METERIAL_MAX:    //강화 재료 최대치 도달
                break;

            case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_METERIAL_DELETE:    //강화 재료 삭제
                if (_Item != null)
                {
                    m_NormalEnchant.DeleteMeterial(_Item);
                }
                break;

            case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_METERIAL_DELETE_FAIL:    //강화 재료 삭제 실패
                break;

            case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_NOT_GOLD:     //재료 추가창에서 돈이 부족할때
                break;

            case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_POSSIBLE:     //재료 추가 끝 강화 확률 셋업

                break;

            case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_EFFECT:       //이펙 처리 시작
                break;

            case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_SUCCESS:      //강화 성공
                // InitEnchant must run before the max check, which looks the selected item up in
                // the lists InitEnchant rebuilds.
                m_NormalEnchant.InitEnchant();
                m_NormalEnchant.NormalEnchantItemMaxCheck();
                break;

            case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_FAIL:      //강화 실패
                m_NormalEnchant.InitEnchant();
                // Lists are rebuilt and chosen material cleared before returning to the
                // material-ready state.
                ProgressItemEnchant(ITEM_ENCHANT_STATE.NORMAL_ENCHANT_MERTERIAL_READY);
                break;

            case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_MAX_LOADING:     //강화 최대치 끝 보석 강화창으로 넘어가기전에 초기화
                // Same order as SUCCESS; MaxGoto then moves on to NORMAL_ENCHANT_GOTOJEWEL when
                // the item is found.
                m_NormalEnchant.InitEnchant();
                m_NormalEnchant.NormalEnchantItemMaxGoto();
                break;

            case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_MAX:             //강화 최대치 끝 보석 강화창으로 넘어가기전에 초기화 끝
                break;

            case ITEM_ENCHANT_STATE.NORMAL_ENCHANT_GOTOJEWEL:     //강화 최대치 끝 보석 강화창으로 바로 넘어가기     
                break;
            #endregion

            #region :: Gem Enchant ::

            case ITEM_ENCHANT_STATE.GEM_ENCHANT_INIT:             //보석 강화 처리 초기화
                break;

            case ITEM_ENCHANT_STATE.GEM_ENCHANT_NOT_GEM:          //보석 강화 처리 보석이 1개 이상 있을때
                break;

            case ITEM_ENCHANT_STATE.GEM_ENCHANT_POSSIBLE:         //보석 강화 처리 보석이 1개 이상 있을때
                break;
            #endregion
            #region :: Jewel Enchant ::

            case ITEM_ENCHANT_STATE.JEWEL_ENCHANT_LOADING:        //보석 강화 처리 시작 보석 리스트 초기화
                m_JewelEnchant.InitEnchant();
                // Jewel lists are rebuilt and chosen jewels cleared before the ready state.
                ProgressItemEnchant(ITEM_ENCHANT_STATE.JEWEL_ENCHANT_METERIAL_READY);
                break;

            case ITEM_ENCHANT_STATE.JEWEL_ENCHANT_METERIAL_READY:     //보석강화 재료 추가 창으로 넘어가기 보석 갯수 계산후
                break;

            case ITEM_ENCHANT_STATE.JEWEL_ENCHANT_METERIAL_ADD:       //재료 추가시
                if (_Item != null)
                {
                    // The item is only passed through; AddJewel sets the follow-up state itself.
                    m_JewelEnchant.AddJewel(_Item);
                }
                break;

            case ITEM_ENCHANT_STATE.JEWEL_ENCHANT_METERIAL_MAX:       //재료 최대치 도달
                break;

            case ITEM_ENCHANT_STATE.JEWEL_ENCHANT_METERIAL_DELETE:    //보석 삭제
                if (_Item != null)
                {
                    m_JewelEnchant.DeleteJewel(_Item);
                }
                break;

            case ITEM_ENCHANT_STATE.JEWEL_ENCHANT_METERIAL_DELETE_FAIL:    //보석 삭제 실패
                break;

            case ITEM_ENCHANT_STATE.JEWEL_ENCHANT_NOT_GOLD:                //젬 부족할때
                break;

            case ITEM_ENCHANT_STATE.JEWEL_ENCHANT_POSSIBLE:                //보석 강화 가능시 
                break;

            case ITEM_ENCHANT_STATE.JEWEL_ENCHANT_EFFECT:                  //보석 강화시 이펙 초기화
                break;

            case ITEM_ENCHANT_STATE.JEWEL_ENCHANT_SUCCESS:                 //보석 강화 완료시
                break;
            #endregion
            #region :: Jewel Reset ::

            case ITEM_ENCHANT_STATE.JEWEL_RESET_LOADING:                  //보석 리셋 시작 보석 리스트 초기화 
                m_JewelEnchant.InitEnchant();
                // Reset reuses the jewel-enchant loading, which also clears chosen jewels.
                ProgressItemEnchant(ITEM_ENCHANT_STATE.JEWEL_RESET_READY);
                break;

            case ITEM_ENCHANT_STATE.JEWEL_RESET_READY:                    //보석 리셋 리셋값을 보고 SUCCESS냐 FAIL이냐 처리(SUCCESS일경우 리셋의 새로운 보석 뿌리기)
                break;

            case ITEM_ENCHANT_STATE.JEWEL_RESET_NOT_GEM:                  //젬 리셋시 젬이 없을때 처리 
                break;

            case ITEM_ENCHANT_STATE.JEWEL_RESET_POSSIBLE:                 //젬 리셋시 리셋 버튼아구리 살아나는거 처리 
                break;

            case ITEM_ENCHANT_STATE.JEWEL_RESET_EFFECT:                  //보석 리셋시 이펙 초기화 
                break;

            case ITEM_ENCHANT_STATE.JEWEL_RESET_SUCCESS:                  //보석 리셋 완료시 보석 리셋 다시 로딩
                // Success loops back to loading, which rebuilds and ends in JEWEL_RESET_READY.
                ProgressItemEnchant(ITEM_ENCHANT_STATE.JEWEL_RESET_LOADING);
                break;


            #endregion

            #region :: etc ::
            case ITEM_ENCHANT_STATE.ETC_ITEM_SORTING:                  //아이템 소팅
                #region :: Item Enchant ::
                // Replays the state that was current before sorting and reruns its handler, e.g.
                // NORMAL_ENCHANT_LOADING rebuilds the lists again. Afterwards the previous state
                // is the sorting state.
                ProgressItemEnchant(GetItemEnchantBeforeState());
                #endregion
                break;

            case ITEM_ENCHANT_STATE.ETC_JEWEL_SORTING:                  //보석 소팅
                #region :: Jewel Enchant ::
                ProgressItemEnchant(GetItemEnchantBeforeState());
                #endregion
                break;

            case ITEM_ENCHANT_STATE.ETC_DESTORY_ITEM_ENCHANT:
                // Both states end as COMEIN_ITEM_ENCHANT, overriding what this call just stored.
                DetroyItemEnchant();
                break;

                #endregion
        }
    }
    #endregion
}
