/*
 * A scene-persistent singleton that runs the ranking shop cycle NOTSEARCH → SEARCHING → BUYITEM →
 * NOTSEARCH, advanced by polling RankingShopUpdateState against timestamps in a RankingTimerDto
 * checked through TimerManager. RankShopTimer sets that DTO, and the state can also be forced with
 * SetRankShopState. The class also refreshes the trophy label, resolves trophy item names and
 * grades from two item tables, and stores a reward flag.
 */
using UnityEngine;

public class RankingShopManager : MonoBehaviour
{
    public enum RANKSHOPSTATE
    {
        NOTSEARCH   =   0,
        SEARCHING   =   1,
        BUYITEM     =   2
    };

    /// <summary>
    /// Cached instance, filled lazily by the instance getter and cleared on quit.
    /// </summary>
    static RankingShopManager s_Instance        =   null;
    RANKSHOPSTATE   RankState                   =   new RANKSHOPSTATE();
    TimerManager.RankingTimerDto    RankTimer   =   new TimerManager.RankingTimerDto();
    
    bool            m_bRankShopReward           =   false;

    /////////////////////////////////////////////////////  ////////////////////
    //                  	FUNCTION                  	//
    /////////////////////////////////////////////////////  ////////////////////

    public static RankingShopManager    instance  
    {
        get
        {
            if(RankingShopManager.s_Instance == null)
            {
                // The getter reuses a component already in the scene, or creates a new GameObject
                // carrying one if none exists.
                RankingShopManager.s_Instance = UnityEngine.Object.FindObjectOfType(typeof(RankingShopManager )) as RankingShopManager ;
                if (RankingShopManager.s_Instance == null)
                {
                    GameObject obj          = new GameObject("RankingShopManager");
                    RankingShopManager.s_Instance = obj.AddComponent(typeof(RankingShopManager )) as RankingShopManager ;
                }

            }

            return RankingShopManager.s_Instance;
        }
    }


    void    OnApplicationQuit()
    {
        RankingShopManager.s_Instance = null;
    }

    void    Awake()
    {
        DontDestroyOnLoad(this);
    }

    //랭킹 상점 진행중 상태 갱신
    public  void    SetRankShopState(RANKSHOPSTATE state)
    {
        RankState   =   state;   
    }

    public  bool    RankingShopUpdateState()
    {
        // Each call moves the state forward by at most one step.
        switch(RankState)
        {
            case    RANKSHOPSTATE.NOTSEARCH:
                // Leaves NOTSEARCH only when the ranking-start check is false and the sale-start
                // check is true.
                if(!TimerManager.instance.CheckEventTimer(RankTimer.iRankingDateFrom))
                {
                    if(TimerManager.instance.CheckEventTimer(RankTimer.iSaleDateFrom))
                    {
                        RankState   =   RANKSHOPSTATE.SEARCHING;
                    }
                }
                break;

            case    RANKSHOPSTATE.SEARCHING:
                //유저점수 갱신중인지 or 갱신이 끝났는지 검증검증
                TimerManager.instance.InitLimitTimer(RankTimer.iSaleDateFrom);
                if(!TimerManager.instance.CheckEventTimer(RankTimer.iSaleDateFrom))
                {
                    // Once the sale-start check fails, the ranking-end timer is started and item
                    // buying is allowed.
                    TimerManager.instance.InitLimitTimer(RankTimer.iRankingDateTo);
                    RankState   =   RANKSHOPSTATE.BUYITEM;
                }
                break;

            case    RANKSHOPSTATE.BUYITEM:
                if(!TimerManager.instance.CheckEventTimer(RankTimer.iRankingDateTo))
                {
                    // Returns to NOTSEARCH, completing the cycle.
                    RankState   =   RANKSHOPSTATE.NOTSEARCH;
                }
                break;
        }

        // The return value is always true, so callers must use GetRankShopState to learn the
        // result.
        return  true;
    }

    //현재 랭킹상점 상태 전달받기
    public  RANKSHOPSTATE   GetRankShopState()
    {
        return  RankState;
    }

    //유저 트로피 정보 갱신
    public  void        UserTrophyInfoUpdate()
    {
        // Depends on the Game_Ui_Controller and UserManager singletons being ready.
        Game_Ui_Controller.instance.m_N_Menu_Arena_Trophy_Text.text             =   UserManager.instance.UserInfoValue.iTrophy.ToString();
    }

    //랭킹상점 타이머 정보 설정
    public  void        RankShopTimer(TimerManager.RankingTimerDto TimeDto)
    {
        // Replaces the whole DTO without resetting RankState.
        RankTimer      =   TimeDto;
    }

    public  TimerManager.RankingTimerDto  GetRankShopTime()
    {
        return  RankTimer;
    }

    //아이템 이름 전달
    public  string      TrophyItemName(int iStaticItemId)
    {
        // IDs above m_ItemCutNumber come from the drop item cache, and all others come from the
        // use item table. For example, with a cut number of 1000, ID 1000 reads the use table and
        // ID 1001 reads the cache.
        if(iStaticItemId > SettingManager.instance.m_ItemCutNumber)
        {
            ItemManager.DropItemTable  ItemInfoTable =       ItemManager.instance.FindDropItemCacheInfo(iStaticItemId);
            return  ItemInfoTable.szName;
        }
        else
        {
            UseItemTable UserItemInfo   =       TableManager.instance.GetUseItemTableOnStaticId(iStaticItemId);
            return  UserItemInfo.szName;
        }
    }

    /// <summary>
    /// Uses the same ID split as TrophyItemName but returns iItemRank.
    /// </summary>
    public  int         TrophyItemGrade(int iStaticItemId)
    {
        if(iStaticItemId > SettingManager.instance.m_ItemCutNumber)
        {
            ItemManager.DropItemTable  ItemInfoTable =       ItemManager.instance.FindDropItemCacheInfo(iStaticItemId);

            return  ItemInfoTable.iItemRank;
        }
        else
        {
            UseItemTable UserItemInfo   =       TableManager.instance.GetUseItemTableOnStaticId(iStaticItemId);

            return  UserItemInfo.iItemRank;
        }
    }

    public  void        SetRankShopReward(bool flag)
    {
        // Only stores the flag, which stays false until it is set.
        m_bRankShopReward  =   flag;
    }

    public  bool        GetRankShopReward()
    {
        return  m_bRankShopReward;
    }

}
