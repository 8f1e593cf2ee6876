/*
 * Holds the ranking screen's data for two arenas and drives a RankingPopupInfo component on
 * ObjRanking. The current selection is three enum values (top tab, arena mode, bottom tab) whose
 * numeric sum is a menu key checked against RANKINGRELEASE. That key picks which of four cached
 * Ranker lists, which notice text and which stored total-ranker count apply. Data arrives through
 * SetServerReceiveRankingUserList, SetRankRewardSetting and SetComeInBattleUserRankList, and
 * ShowRanking either shows cached rows or requests them through RankingPacket when the cache is
 * empty. Reward status entries decide whether last week's or this week's records are read,
 * class-table lookups turn a rank into a class id or prefab name, and Update runs a refresh timer
 * while LoadingCheck is set.
 */
using UnityEngine;
using System;
using System.Timers;
using System.Collections.Generic;

/// <summary>
/// Lives as one persistent component: the instance property finds or creates it, and Awake keeps it
/// across scene loads.
/// </summary>
public class RankingManager : MonoBehaviour
{
    /// <summary>
    /// Top tab values are hundreds so that adding a MODEIDX (1 or 2) and a RANKINGBOTTOMIDX (0, 10,
    /// 20 or 30) gives a distinct menu key. For example, MYRANKING 100 + ARENAOFTAREN 1 +
    /// GLOBALRANKING 10 = 111.
    /// </summary>
    public enum RANKINGTOPIDX
    {
        MYRANKING = 100,
        TEAMRANKING = 200,
        CONTURYRANKING = 300,
        MYREWARD = 400,
        TEAMREWARD = 500,
        CONTURYREWARD = 600,
    }

    /// <summary>
    /// Lists the menu keys that have content; each value is such a sum, e.g. 132 = MYRANKING 100 +
    /// ARENAOFRORENSIA 2 + MYRANKING 30, and 401 = MYREWARD 400 + ARENAOFTAREN 1 + NONE 0. Keys not
    /// listed here, such as 121, select no cached list.
    /// </summary>
    public enum RANKINGRELEASE
    {
        MYRANKINGTARENGLOBAL = 111,
        MYRANKINGTARENMY = 131,
        MYRANKINGRORENSIAGLOBAL = 112,
        MYRANKINGRORENSIAMY = 132,
        MYREWARDTAREN = 401,
        MYREWARDLORENSIA = 402
    }

    /// <summary>
    /// Values double as arena ids in UserArenaRanking.iArenaId and RankRewardStatus.iArenaId, and
    /// as the string keys "1" and "2" of the reward maps; MAX takes the next value, 3.
    /// </summary>
    public enum MODEIDX
    {
        ARENAOFTAREN = 1,
        ARENAOFRORENSIA = 2,
        MAX
    };

    /// <summary>
    /// Tens, so they add into the menu key without colliding with the mode values 1 and 2.
    /// </summary>
    public enum RANKINGBOTTOMIDX
    {
        NONE = 0,
        GLOBALRANKING = 10,
        CONTURYRANKING = 20,
        MYRANKING = 30
    }
    /// <summary>
    /// Chosen by GetRankRewardType from the first letter of a reward code; NONE is the result for
    /// an unrecognized letter.
    /// </summary>
    public enum RANKREWARDTYPE
    {
        NONE = -1,
        UNIT = 0,
        ITEM,
        GOLD,
        COUPON,
        GEM,
        FP,
        MANA,
    }
    /// <summary>
    /// Localization text ids, consecutive from 15201 (GOLD) to 15205 (GEM); GetRewardItemStr uses
    /// their text as a format string with the reward amount.
    /// </summary>
    public enum RANKREWARDSTRIDX
    {
        GOLD = 15201,
        FP,
        MANA,
        COUPON,
        GEM,
    }
    /// <summary>
    /// Stored as a plain int in RankRewardStatus.iStatus; the checks below compare against the
    /// literals 1 (HAVEREWARD) and 2 (COMPLETEREWARD).
    /// </summary>
    public enum RANKRWARDSTATUS
    {
        NOTREWARD = 0,  //미수령
        HAVEREWARD,     //보상예정(하늘나팔 있음)
        COMPLETEREWARD  //보상완료(하늘나팔 표시 없음)
    }
    /// <summary>
    /// Kept as an int by SetRankType and returned by GetRankType; nothing else in this class reads
    /// it.
    /// </summary>
    public enum RANKTYPE
    {
        RANKING = 0,
        RANKREWARD = 1
    }
    /// <summary>
    /// One user's record for one arena; the class lookups treat an iRank of 0 as having no rank.
    /// </summary>
    public class UserArenaRanking
    {
        public int iArenaId;
        public int iWinCount;
        public int iLoseCount;
        public int iRank;
        public int iTotalRanker;
        public int iRankPoint;
    }

    /// <summary>
    /// iUserId is compared as a string with UserManager's user key to find the player's own row.
    /// </summary>
    public class Ranker
    {
        public long iUserId;
        public long iRank;
        public int iInflowType;
        public long hub_uid;
        public string szNickname;
        public string szCountry;
        public int iRankPoint;
    }
    public class ViewArenaInfo
    {
        public int iUserAttack;
        public int iUserHP;
        public int iStraightWin;
        public int iCoupon;
    }
    public class RankReward
    {
        public int iRankClassId;

        public string szUnworkedRewardList;
    }
    /// <summary>
    /// iStatus holds a RANKRWARDSTATUS value; a HAVEREWARD entry for the current mode switches
    /// GetWeeklyRankInfo to last week's records.
    /// </summary>
    public class RankRewardStatus
    {
        public int iRankingTimerId;
        public int iArenaId;
        public int iStatus;
    }
    /// <summary>
    /// Pairs a reward number with its type; type starts as NONE until set.
    /// </summary>
    public class RewardItemInfo
    {
        public int RewardIdx;
        public RANKREWARDTYPE type = RANKREWARDTYPE.NONE;
    }


    // static
    private static RankingManager s_Instance = null;
    /// <summary>
    /// On first use, looks for an existing RankingManager in the scene; when none exists, creates a
    /// GameObject named RankingManager and adds the component. Later calls return the cached
    /// reference.
    /// </summary>
    public static RankingManager instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(RankingManager)) as RankingManager;
                if (s_Instance == null)
                {
                    GameObject obj = new GameObject("RankingManager");
                    s_Instance = obj.AddComponent(typeof(RankingManager)) as RankingManager;
                }
            }
            return s_Instance;
        }
    }
    void OnApplicationQuit()
    {
        // Clears the cached reference so the next access to instance searches the scene again.
        s_Instance = null;
    }
    void Awake()
    {
        // Keeps this object, and with it the cached ranking lists, alive when scenes change.
        DontDestroyOnLoad(this);
    }
    // instance

    #region Public
    public GameObject       ObjRanking;
    /// <summary>
    /// Empties the four cached lists so the next ShowRanking finds them empty and requests fresh
    /// data; unlike ClearRankingList, it leaves the popup rows alone.
    /// </summary>
    public void RankerInfoClear()
    {
        m_MyRankingTarenGlobal.Clear();
        m_MyRankingTarenMyRanking.Clear();
        m_MyRankingLorensiaGlobal.Clear();
        m_MyRankingLorensiaMyRanking.Clear();
    }
    /// <summary>
    /// The maps are keyed by the mode number as text, so mode 1 looks up "1"; a missing key returns
    /// null rather than throwing.
    /// </summary>
    public RankReward[] GetWeeklyRewardListMap(int Mode)
    {
        if (weekRankReward_list_map.ContainsKey(Mode.ToString()))
            return weekRankReward_list_map[Mode.ToString()];
        else
            return null;
    }
    public RankReward[] GetLastRewardListMap(int Mode)
    {
        if (lastWeekRankReward_list_map.ContainsKey(Mode.ToString()))
            return lastWeekRankReward_list_map[Mode.ToString()];
        else
            return null;
    }

    /// <summary>
    /// Chooses last week's list when the currently selected mode has a HAVEREWARD entry, otherwise
    /// this week's, then returns the first record whose iArenaId equals Mode. The list choice
    /// follows GetNowModeIdx, not the Mode argument, so asking about the other arena reads from
    /// whichever week the selected arena qualifies for. Returns null when no record matches.
    /// </summary>
    public UserArenaRanking GetWeeklyRankInfo(MODEIDX Mode)
    {
        if (GetLastRewardHave((int)GetNowModeIdx()))
        {
            for (int i = 0; i < lastWeekUserRanking_list.Count; i++)
            {
                if (lastWeekUserRanking_list[i].iArenaId == (int)Mode)
                    return lastWeekUserRanking_list[i];
            }
        }
        else
        {
            for (int i = 0; i < userRanking_list.Count; i++)
            {
                if (userRanking_list[i].iArenaId == (int)Mode)
                    return userRanking_list[i];
            }
        }
        return null;
    }

    public bool GetRankRewardInfoCheck()
    {
        return ObjRanking.GetComponent<RankingPopupInfo>().GetRankRewardInfoCheck();
    }
    public void HideRankRewardList()
    {
        ObjRanking.GetComponent<RankingPopupInfo>().HideRankRewardList();
    }
    /// <summary>
    /// True when any arena, not only the selected one, has a reward waiting.
    /// </summary>
    public bool GoRankActive()
    {
        for (int i = 0; i < rankRewardStatusList.Count; i++)
        {
            if (rankRewardStatusList[i].iStatus == (int)RANKRWARDSTATUS.HAVEREWARD)
                return true;
        }
        return false;
    }
    /// <summary>
    /// Builds the reward scroll first and then fills it through InitRankReward.
    /// </summary>
    public void RarnkingRewardScrollInit()
    {
        ObjRanking.GetComponent<RankingPopupInfo>().RankRewardScroll();

        RankingManager.instance.InitRankReward();
    }
    public void RankRewardScroll_Taren()
    {
        ObjRanking.GetComponent<RankingPopupInfo>().RankRewardScroll_Taren();
    }
    public void RankRewardScroll_Lorensia()
    {
        ObjRanking.GetComponent<RankingPopupInfo>().RankRewardScroll_Lorensia();
    }
    /// <summary>
    /// Sets LoadingCheck so Update starts driving the refresh timer. It then refreshes the popup's
    /// reward texts and rank info, applies the current mode to the scroll, shows the reward list
    /// and hides the delay frame.
    /// </summary>
    public void InitRankReward()
    {
        LoadingCheck = true;
        ObjRanking.GetComponent<RankingPopupInfo>().SetRewardTextInfo();
        ObjRanking.GetComponent<RankingPopupInfo>().ViewRankingPopupInfo();
        ObjRanking.GetComponent<RankingPopupInfo>().SetRankRewardRankInfo();

        RankingManager.instance.RankingModeChoice(Mode);
        ObjRanking.GetComponent<RankingPopupInfo>().ViewRankRewardList();
        SysComManager.instance.HideDelayFrame(null);
    }

    /// <summary>
    /// Shows the delay frame named RankingPopup for the duration and hides any notice, then runs
    /// the same refresh sequence as InitRankReward without touching LoadingCheck.
    /// </summary>
    public void ShowRankReward()
    {   
        SysComManager.instance.ViewDelayFrame("RankingPopup");

        ObjRanking.GetComponent<RankingPopupInfo>().HideNoticeInfo();
        ObjRanking.GetComponent<RankingPopupInfo>().SetRewardTextInfo();
        ObjRanking.GetComponent<RankingPopupInfo>().ViewRankingPopupInfo();
        ObjRanking.GetComponent<RankingPopupInfo>().SetRankRewardRankInfo();

        RankingManager.instance.RankingModeChoice(Mode);
        ObjRanking.GetComponent<RankingPopupInfo>().ViewRankRewardList();

        SysComManager.instance.HideDelayFrame("ShowRankReward");
    }

    /// <summary>
    /// Status 1 is HAVEREWARD; a COMPLETEREWARD or NOTREWARD entry for the arena yields false.
    /// </summary>
    public bool GetLastRewardHave(int Mode)
    {
        for (int i = 0; i < rankRewardStatusList.Count; i++)
        {
            if (rankRewardStatusList[i].iArenaId == Mode && rankRewardStatusList[i].iStatus == 1)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Converts the rank record picked by GetWeeklyRankInfo into a class id; returns 0 when no
    /// record exists.
    /// </summary>
    public int GetNowWeeklyClass(MODEIDX Mode)
    {
        UserArenaRanking UserRankingInfo = GetWeeklyRankInfo(Mode);
        if (UserRankingInfo != null)
            return GetArenaClass(UserRankingInfo.iRank, UserRankingInfo.iTotalRanker);
        else
            return 0;
    }
    /// <summary>
    /// GetWeeklyRankInfo matches on iArenaId, so the value returned equals the current mode number
    /// whenever a last-week reward is pending and the record exists; otherwise it is 0.
    /// </summary>
    public int GetLastWeekArenaId()
    {
        if (GetLastRewardHave((int)GetNowModeIdx()))
        {
            if (GetWeeklyRankInfo(GetNowModeIdx()) != null)
                return GetWeeklyRankInfo(GetNowModeIdx()).iArenaId;
        }
        return 0;
    }
    /// <summary>
    /// Returns the timer id of the current mode's pending reward entry, the same entry
    /// SetLastWeekRewardSuccess later marks complete; returns 0 when none is pending.
    /// </summary>
    public int GetLastWeekRankingTimer()
    {
        if (GetLastRewardHave((int)GetNowModeIdx()))
        {
            for (int i = 0; i < rankRewardStatusList.Count; i++)
            {
                if (rankRewardStatusList[i].iArenaId == (int)GetNowModeIdx() && rankRewardStatusList[i].iStatus == 1)
                    return rankRewardStatusList[i].iRankingTimerId;
            }
        }
        return 0;
    }

    /// <summary>
    /// Works from the arena records set by SetComeInBattleUserRankList. Rank 3 of 1000 gives 0.3,
    /// which the #.## format writes as .3%; rank 42 of 1000 gives 4.2, written as 4%. An arena with
    /// no record reports 100%.
    /// </summary>
    public string GetRankerPercentage(int ArenaID)
    {
        if (m_ComeInBattleUserRanking.ContainsKey(ArenaID ))
        {
            float RankerPercentage = (float)m_ComeInBattleUserRanking[ArenaID].iRank / (float)m_ComeInBattleUserRanking[ArenaID].iTotalRanker * 100;
            if (RankerPercentage < 1f)
                return RankerPercentage.ToString("#.##") + "%";
            else
                return RankerPercentage.ToString("#") + "%";
        }
        return "100%";
    }
    public void SetRankReward(bool flag)
    {
        m_bRankReward = flag;
    }
    public bool GetRankReward()
    {
        return m_bRankReward;
    }


    /// <summary>
    /// Only the first character decides the type: u unit, i item, c gold, f FP, m mana, p coupon, g
    /// gem; anything else gives NONE. The string needs at least one character for Substring to
    /// succeed.
    /// </summary>
    public RANKREWARDTYPE GetRankRewardType(string parse)
    {
        string getTypeStr = parse.Substring(0, 1);
        RANKREWARDTYPE type = RANKREWARDTYPE.NONE;
        switch (getTypeStr)
        {
            case "u":
                type = RANKREWARDTYPE.UNIT;
                break;
            case "i":
                type = RANKREWARDTYPE.ITEM;
                break;
            case "c":
                type = RANKREWARDTYPE.GOLD;
                break;
            case "f":
                type = RANKREWARDTYPE.FP;
                break;
            case "m":
                type = RANKREWARDTYPE.MANA;
                break;
            case "p":
                type = RANKREWARDTYPE.COUPON;
                break;
            case "g":
                type = RANKREWARDTYPE.GEM;
                break;
            default:
                break;
        }

        return type;

    }
    // u10521001 잘라낸다.
    // 앞에 문자는 idx로 판별한다
    public int GetRankRewardItemInfo(string parse)
    {
         // Everything after the first letter is parsed as the number, so u10521001 yields
         // 10521001; Convert.ToInt32 throws if that remainder is not a valid integer.
         return Convert.ToInt32(parse.Substring(1, parse.Length - 1));    
    }

    /// <summary>
    /// Unit and item rewards resolve to a table name: items above SettingManager's m_ItemCutNumber
    /// come from ItemManager's drop cache, and the rest come from the use-item table. Currency
    /// types format their localized text with the amount. NONE, or any unhandled value, returns
    /// null.
    /// </summary>
    public string GetRewardItemStr(RANKREWARDTYPE type, int Reward)
    {
        string szText = null;

        switch (type)
        {
            case RANKREWARDTYPE.UNIT:
                szText = TableManager.instance.GetUnitTableOnStaticId(Reward, "GetRewardItemStr()").szName;
                break;
            case RANKREWARDTYPE.ITEM:
                if (Reward > SettingManager.instance.m_ItemCutNumber)
                {
                    szText = ItemManager.instance.FindDropItemCacheInfo(Reward).szName;
                }
                else
                {
                    szText = TableManager.instance.GetUseItemTableOnStaticId(Reward).szName;
                }
                break;
            case RANKREWARDTYPE.GOLD:
                szText = String.Format(LocalizeManager.instance.GetLocalTextLanguage((int)RANKREWARDSTRIDX.GOLD), Reward);
                break;
            case RANKREWARDTYPE.FP:
                szText = String.Format(LocalizeManager.instance.GetLocalTextLanguage((int)RANKREWARDSTRIDX.FP), Reward);
                break;
            case RANKREWARDTYPE.MANA:
                szText = String.Format(LocalizeManager.instance.GetLocalTextLanguage((int)RANKREWARDSTRIDX.MANA), Reward);
                break;
            case RANKREWARDTYPE.COUPON:
                szText = String.Format(LocalizeManager.instance.GetLocalTextLanguage((int)RANKREWARDSTRIDX.COUPON), Reward);
                break;
            case RANKREWARDTYPE.GEM:
                szText = String.Format(LocalizeManager.instance.GetLocalTextLanguage((int)RANKREWARDSTRIDX.GEM), Reward);
                break;

        }

        return szText;
    }
    /// <summary>
    /// Stores the caller's collections by reference, so the status entries later changed by
    /// SetLastWeekRewardSuccess are the same objects the caller holds. Until this runs, the reward
    /// and weekly lookups see the empty defaults.
    /// </summary>
    public void SetRankRewardSetting(Dictionary<string, RankReward[]> lastWeek, Dictionary<string, RankReward[]> weekly,List<UserArenaRanking> lastRanker, List<UserArenaRanking> weeklyRanker, List<RankRewardStatus> rankstatus)
    {
        lastWeekRankReward_list_map = lastWeek;
        weekRankReward_list_map = weekly;
        lastWeekUserRanking_list = lastRanker;
        userRanking_list = weeklyRanker;
        rankRewardStatusList = rankstatus;
    }

    /// <summary>
    /// Turns the current mode's HAVEREWARD entries into COMPLETEREWARD. Afterwards
    /// GetLastRewardHave is false for that mode, and GetWeeklyRankInfo reads this week's records.
    /// </summary>
    public void SetLastWeekRewardSuccess()
    {
        for (int i = 0; i < rankRewardStatusList.Count; i++)
        {
            if (rankRewardStatusList[i].iArenaId == (int)GetNowModeIdx() && rankRewardStatusList[i].iStatus == 1)
                rankRewardStatusList[i].iStatus = 2;
        }
    }

    /// <summary>
    /// Deactivates the popup, resets the scroll height to 0 and empties both the cached lists and
    /// the popup rows, so reopening requests data again.
    /// </summary>
    public void HideRanking()
    {
        ObjRanking.gameObject.SetActive(false);
        InitScrollRankingList(0);
        ClearRankingList();
    }
    public void ClearRankingList()
    {
        m_MyRankingTarenGlobal.Clear();
        m_MyRankingTarenMyRanking.Clear();
        m_MyRankingLorensiaGlobal.Clear();
        m_MyRankingLorensiaMyRanking.Clear();
        ObjRanking.GetComponent<RankingPopupInfo>().DestoryRankingList();
    }
    public void DestroyRankRewardList()
    {
        DestroyRankRewardList_Taren();
        DestroyRankingRewardList_Lorensia();
    }
    public void DestroyRankRewardList_Taren()
    {
        ObjRanking.GetComponent<RankingPopupInfo>().DestroyRankingRewardList_Taren();
    }
    public void DestroyRankingRewardList_Lorensia()
    {
        ObjRanking.GetComponent<RankingPopupInfo>().DestroyRankRewardList_Lorensia();
    }
    public RANKINGTOPIDX GetNowRankTopIdx() { return RankTop; }
    public MODEIDX GetNowModeIdx() { return Mode;}
    public RANKINGBOTTOMIDX GetNowBottomIdx() { return RankBottom; }

    /// <summary>
    /// With all defaults the key is 100 + 1 + 20 = 121, which is not a RANKINGRELEASE value, so
    /// GetNowRankingUserList gives null for that selection. Choosing bottom 10 or 30 instead gives
    /// 111 or 131.
    /// </summary>
    public void SetNowRankMenuIdx(RANKINGTOPIDX RankTopIdx = RANKINGTOPIDX.MYRANKING, MODEIDX ModeIdx = MODEIDX.ARENAOFTAREN, RANKINGBOTTOMIDX BottomIdx = RANKINGBOTTOMIDX.CONTURYRANKING)
    {
        RankTop = RankTopIdx;
        Mode = ModeIdx;
        RankBottom = BottomIdx;
    }
    public void SetLoadingCheck(bool flag)
    {
        LoadingCheck = flag;
    }
    public void SetMenuChoice(RANKINGTOPIDX TopIdx)
    {
        ObjRanking.GetComponent<RankingPopupInfo>().ChoiceMenu(TopIdx);
    }
    public void SetMenuChoice(RANKINGBOTTOMIDX BottomIdx)
    {
        ObjRanking.GetComponent<RankingPopupInfo>().ChoiceMenu(BottomIdx);   
    }
    /// <summary>
    /// Reports whether the current menu key is one of the RANKINGRELEASE values, e.g. true for 112
    /// and false for 121.
    /// </summary>
    public bool NowChoiceReleaseCheck()
    {
        int RankMenuNum = (int)RankTop + (int)Mode + (int)RankBottom;

        foreach (int i in Enum.GetValues(typeof(RANKINGRELEASE)))
        {
            if (i == RankMenuNum)
                return true;
        }

        return false;
    }
    // 아레나 변경시 스크롤 정보를 바꿔준다
    public void RankingModeChoice(MODEIDX idx)
    {
        ObjRanking.GetComponent<RankingPopupInfo>().SetModeChoice(idx);

    }

    #region Timer
    public string GetUserRankClass(int Rank, int TotalRanker)
    {
        List<ClassTable> classList = TableManager.instance.GetClassTable();

        //랭킹이 없는경우 가장낮은 등급의 소드를 보여준다.
        if (Rank == 0 && classList[classList.Count - 1] != null)
            return classList[classList.Count - 1].szFilname;

        // The integer multiply happens before the float division: rank 5 of 200 gives 500 / 200 =
        // 2.5 percent.
        float RankNumFloat = ((float)(Rank * 100) / (float)TotalRanker);

        // Takes the first row in table order that accepts the player either by absolute rank
        // (iCalssNum at least Rank) or by percentile (fClassRate at least the percentage); returns
        // null if no row does.
        for (int i = 0; i < classList.Count; i++)
        {
            if (Rank <= classList[i].iCalssNum || RankNumFloat <= classList[i].fClassRate)
            {
                return classList[i].szFilname;
            }
        }
        return null;
    }

    /// <summary>
    /// Removes every descendant of obj except those named like obj itself, which includes obj,
    /// since GetComponentsInChildren returns its own Transform too. It then attaches the class
    /// prefab for the rank. Destroy takes effect at the end of the frame, so the old children still
    /// exist for the rest of this call.
    /// </summary>
    public void ViewArenaClass(GameObject obj, int Rank, int TotalRanker)
    {
        string objName = obj.gameObject.name;

        Transform[] children = obj.GetComponentsInChildren<Transform>(true);
        foreach (Transform child in children)
        {
            if (child.name != objName)
                Destroy(child.gameObject);
        }

        string filname = GetUserRankClass(Rank, TotalRanker);
         
        if (filname != null)
        {
            GameObject prefab = (GameObject)Resources.Load("Prefab/UI/Other/" + filname);
            if (prefab != null)
            {
                // Setting parent keeps the world position, so the prefab's own local position and
                // scale are copied afterwards to place the icon as the prefab defines.
                GameObject newObj = (GameObject)Instantiate(prefab, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f));
                newObj.transform.parent = obj.transform;
                newObj.transform.localPosition = prefab.gameObject.transform.localPosition;
                newObj.transform.localScale = prefab.gameObject.transform.localScale;
            }
        }
    }

    /// <summary>
    /// Attaches the prefab the same way as ViewArenaClass but does not remove existing children, so
    /// calling it twice on one object leaves two icons.
    /// </summary>
    public void SetArenaClass(GameObject obj, string fileName)
    {
        if (fileName != null)
        {
            GameObject prefab = (GameObject)Resources.Load("Prefab/UI/Other/" + fileName);
            if (prefab != null)
            {
                GameObject newObj = (GameObject)Instantiate(prefab, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f));
                newObj.transform.parent = obj.transform;
                newObj.transform.localPosition = prefab.gameObject.transform.localPosition;
                newObj.transform.localScale = prefab.gameObject.transform.localScale;
            }
        }
    }

    /// <summary>
    /// Mirrors GetUserRankClass but returns the row's iID, with 0 when no row qualifies. The ids it
    /// returns feed GetNowWeeklyClass, GetLastWeekClass and GetWeekClassScrollHeight.
    /// </summary>
    public int GetArenaClass(int Rank, int TotalRanker)
    {
        List<ClassTable> classList = TableManager.instance.GetClassTable();

        //랭킹이 없는경우 가장낮은 등급의 소드를 보여준다.
        if (Rank == 0 && classList[classList.Count - 1] != null)
            return classList[classList.Count - 1].iID;

        float RankNumFloat = ((float)(Rank * 100) / (float)TotalRanker);

        for (int i = 0; i < classList.Count; i++)
        {
            if (Rank <= classList[i].iCalssNum || RankNumFloat <= classList[i].fClassRate)
                return classList[i].iID;
        }
        return 0;
    }
    /// <summary>
    /// Non-zero only while the current mode has a pending last-week reward, in which case
    /// GetWeeklyRankInfo reads last week's records.
    /// </summary>
    public int GetLastWeekClass()
    {
        if (GetLastRewardHave((int)GetNowModeIdx()))
        {
            UserArenaRanking UserRankingInfo = GetWeeklyRankInfo(GetNowModeIdx());
            if (UserRankingInfo != null)
                return GetArenaClass(UserRankingInfo.iRank, UserRankingInfo.iTotalRanker);
            else
                return 0;
        }
        return 0;
    }
    #endregion

    public void SetRankType(RANKTYPE Type) { m_iRankTypeIdx = (int)Type; }
    public int GetRankType() { return m_iRankTypeIdx; }

    /// <summary>
    /// Clears LoadingCheck so Update pauses the timer until ShowRanking finds cached rows and sets
    /// it again. It then sets the ranking texts, applies the mode and shows the list.
    /// </summary>
    public void InitRanking()
    {
        LoadingCheck = false;
        ObjRanking.GetComponent<RankingPopupInfo>().SetTextInfo();
        ObjRanking.GetComponent<RankingPopupInfo>().ViewRankingPopupInfo();

        RankingManager.instance.RankingModeChoice(Mode);
        ShowRanking();
    }

    public void GoRankRewardActive(bool flag)
    {
        ObjRanking.GetComponent<RankingPopupInfo>().ObjHonorNew.SetActive(flag);
    }
    /// <summary>
    /// Resets MyRankIdx because GetMyRankIdx only overwrites it when the player is found. With an
    /// empty cache for the current key, it clears the rows and passes that key to
    /// RankingPacket.RankingSendPacket. Otherwise it restarts the timer, shows a notice if needed
    /// and rebuilds the rows from the cache.
    /// </summary>
    public void ShowRanking()
    {
        SysComManager.instance.HideDelayFrame("ShowRanking");
        ObjRanking.gameObject.SetActive(true);
        SetMenuChoice(RankTop);
        SetMenuChoice(RankBottom);

        MyRankIdx = 0;

        ObjRanking.GetComponent<RankingPopupInfo>().HideNoticeInfo();
        if (EmptyNowRankingList())
        {
            ObjRanking.GetComponent<RankingPopupInfo>().DestoryRankingList();
            RankingPacket.instance.RankingSendPacket(GetNowRankingRelease());
        }
        else
        {
            RankingManager.instance.SetLoadingCheck(true);
            CheckNoticeInfo(GetNowRankingUserList());
            ObjRanking.GetComponent<RankingPopupInfo>().DestoryRankingList();
            ShowRankingUserList();
        }
    }

    public void ShowRankingUserList()
    {
        ObjRanking.GetComponent<RankingPopupInfo>().RankingListScroll();
    }

    /// <summary>
    /// Returns true for a non-empty list, with no side effect. For an empty list it picks a notice
    /// by key: 111 and 112 get TB_RANKING_NOTUSERRANK, 131 and 132 get TB_RANKING_INARENA_NOTICE,
    /// and other keys get none. It then returns false.
    /// </summary>
    public bool CheckNoticeInfo(List<Ranker> RankingList)
    {
        if (RankingList.Count > 0)
            return true;

        int RankMenuNum = (int)RankTop + (int)Mode + (int)RankBottom;

        switch (RankMenuNum)
        {
            case (int)RANKINGRELEASE.MYRANKINGTARENGLOBAL:
            case (int)RANKINGRELEASE.MYRANKINGRORENSIAGLOBAL:
                ObjRanking.GetComponent<RankingPopupInfo>().SetNoticeInfo(String_Define.T_String.TB_RANKING_NOTUSERRANK);
                break;
            case (int)RANKINGRELEASE.MYRANKINGTARENMY:
            case (int)RANKINGRELEASE.MYRANKINGRORENSIAMY:
                ObjRanking.GetComponent<RankingPopupInfo>().SetNoticeInfo(String_Define.T_String.TB_RANKING_INARENA_NOTICE);
                break;
        }
        return false;
    }
    /// <summary>
    /// Global keys replace the cached list with a copy of the received rows; my-ranking keys keep
    /// only a window around the player via SetMyRankListSort. An empty response shows the notice
    /// and leaves the cache unchanged, and other keys are ignored.
    /// </summary>
    public void SetServerReceiveRankingUserList(List<Ranker> RankingList)
    {
        List<Ranker> Temp = GetNowRankingUserList();

        int RankMenuNum = (int)RankTop + (int)Mode + (int)RankBottom;

        switch (RankMenuNum)
        {
            case (int)RANKINGRELEASE.MYRANKINGTARENGLOBAL:
            case (int)RANKINGRELEASE.MYRANKINGRORENSIAGLOBAL:
                if (Temp != null && CheckNoticeInfo(RankingList))
                {
                    Temp.Clear();
                    for (int i = 0; i < RankingList.Count; i++)
                        Temp.Add(RankingList[i]);
                }
                break;
            case (int)RANKINGRELEASE.MYRANKINGTARENMY:
            case (int)RANKINGRELEASE.MYRANKINGRORENSIAMY:
                if (CheckNoticeInfo(RankingList))
                {
                    SetMyRankListSort(RankingList);
                }
                break;
        }
    }

    /// <summary>
    /// Keeps at most five rows above the player, the player's row and five rows below, which
    /// matches the RankingScrollLimit of 11. Example: with 30 rows and the player at index 12, it
    /// keeps indexes 7 to 12 and then 13 to 17.
    /// </summary>
    private void SetMyRankListSort(List<Ranker> RankingList)
    {
        List<Ranker> Temp = GetNowRankingUserList();
        Temp.Clear();

        if (RankingList != null && RankingList.Count > 0)
        {
            int MyRankPos = 0;
            // There is no break, so the last matching row wins; a player not found leaves
            // MyRankPos at 0.
            for (int i = 0; i < RankingList.Count; i++)
            {
                if (RankingList[i].iUserId.ToString().Equals(UserManager.instance.GetUserKey()))
                {
                    MyRankPos = i;
                }
            }
            // When the player is at either end of the list, or not found, the whole received list
            // is kept.
            if (MyRankPos == 0 || MyRankPos == RankingList.Count - 1)
            {
                if (Temp != null)
                {
                    for (int i = 0; i < RankingList.Count; i++)
                        Temp.Add(RankingList[i]);
                }
                return;
            }
            // 윗 등수에 데이터
            if (MyRankPos > 5)
            {
                for (int i = MyRankPos - 5; i <= MyRankPos; i++)
                {
                    Temp.Add(RankingList[i]);
                }
            }
            else
            {
                for (int i = 0; i <= MyRankPos; i++)
                {
                    Temp.Add(RankingList[i]);
                }
            }

            if (RankingList.Count - MyRankPos > 5)
            {
                // num counts the rows beyond the fifth below the player, so the loop stops at
                // MyRankPos + 6. With 30 rows and position 12, num = 30 - 13 - 5 = 12, and the
                // loop ends before index 18.
                int num = (RankingList.Count - (MyRankPos + 1)) - 5;
                for (int i = MyRankPos + 1; i < RankingList.Count - num; i++)
                {
                    Temp.Add(RankingList[i]);
                }
            }
            else
            {
                for (int i = MyRankPos + 1; i < RankingList.Count; i++)
                {
                    Temp.Add(RankingList[i]);
                }
            }
        }
    }
    /// <summary>
    /// Global keys always return 0. For my-ranking keys it finds the player's 1-based position in
    /// the cached window and converts it: with more than five rows, positions 1 to 3 give 0, the
    /// last position gives Count - 5, and any other position p gives p - 3. With 11 rows, position
    /// 7 gives 4 and position 11 gives 6. Five or fewer rows give 0.
    /// </summary>
    public int GetMyRankIdx()
    {
        int RankMenuNum = (int)RankTop + (int)Mode + (int)RankBottom;

        switch (RankMenuNum)
        {
            case (int)RANKINGRELEASE.MYRANKINGTARENGLOBAL:
            case (int)RANKINGRELEASE.MYRANKINGRORENSIAGLOBAL:
                return 0;
            case (int)RANKINGRELEASE.MYRANKINGTARENMY:
            case (int)RANKINGRELEASE.MYRANKINGRORENSIAMY:
                List<Ranker> Temp = GetNowRankingUserList();
                for (int i = 0; i < Temp.Count; i++)
                {
                    if (Temp[i].iUserId.ToString().Equals(UserManager.instance.GetUserKey()))
                    {
                        MyRankIdx = i + 1;
                    }
                }

                if( Temp.Count > 5 )
                {
                    if (MyRankIdx <= 3)
                        MyRankIdx = 0;
                    else if (MyRankIdx == GetNowRankingUserList().Count)
                    {
                        MyRankIdx = GetNowRankingUserList().Count - 5;
                    }
                    else if (MyRankIdx > 3)
                    {
                        int Temp2 = MyRankIdx - 3;
                        MyRankIdx = Temp2;
                    }
                    return MyRankIdx;
                }
                return 0;
        }
        return 0;
    }
    /// <summary>
    /// ShowRanking uses this to decide between requesting rows and displaying the cached ones.
    /// </summary>
    public bool EmptyNowRankingList()
    {
        if (GetNowRankingUserList().Count > 0)
            return false;

        return true;
    }
    /// <summary>
    /// Maps the four ranking keys 111, 131, 112 and 132 to their cached lists. The returned list is
    /// the live cache, so callers that clear it or add to it change the stored data. Any other key
    /// returns null.
    /// </summary>
    public List<Ranker> GetNowRankingUserList()
    {
        int RankMenuNum = (int)RankTop + (int)Mode + (int)RankBottom;

        switch (RankMenuNum)
        {
            case (int)RANKINGRELEASE.MYRANKINGTARENGLOBAL:
                return m_MyRankingTarenGlobal;
            case (int)RANKINGRELEASE.MYRANKINGTARENMY:
                return m_MyRankingTarenMyRanking;
            case (int)RANKINGRELEASE.MYRANKINGRORENSIAGLOBAL:
                return m_MyRankingLorensiaGlobal;
            case (int)RANKINGRELEASE.MYRANKINGRORENSIAMY:
                return m_MyRankingLorensiaMyRanking;
            default:
                return null;
        }
    }
    /// <summary>
    /// The sum is cast directly, so a key such as 121 becomes an enum value with no name.
    /// </summary>
    public RANKINGRELEASE GetNowRankingRelease()
    {
        int RankMenuNum = (int)RankTop + (int)Mode + (int)RankBottom;

        return (RANKINGRELEASE)RankMenuNum;
    }

    public int GetLimitScrollList() { return RankingScrollLimit; }

    #region View/Hide List
    public void HideRankingListScroll() { ObjRanking.GetComponent<RankingPopupInfo>().HideRankingList(); }
    public void HideRankingTopMode() { ObjRanking.GetComponent<RankingPopupInfo>().HideMyRankignMode(); }
    public void ShowRankingListScroll() { ObjRanking.GetComponent<RankingPopupInfo>().ShowRankingList(); }
    public void ShowRankingTopMode() { ObjRanking.GetComponent<RankingPopupInfo>().ShowMyRankingMode(); }
    #endregion
    public void ShowBottomMenu() { ObjRanking.GetComponent<RankingPopupInfo>().ShowBottomMenu(); }
    public void HideBottomMenu() { ObjRanking.GetComponent<RankingPopupInfo>().HideBottomMenu(); }

    public void InitScrollRankingList(int initHeight)
    {
        ObjRanking.GetComponent<RankingPopupInfo>().InitScrollRankingList(initHeight);
    }

    /// <summary>
    /// Replaces the whole map; two records with the same iArenaId make Dictionary.Add throw.
    /// </summary>
    public void SetComeInBattleUserRankList(List<UserArenaRanking> tempUserRankList)
    {
        DestroyComInBattleArenaInfo();
        for (int i = 0; i < tempUserRankList.Count; i++)
        {
            m_ComeInBattleUserRanking.Add(tempUserRankList[i].iArenaId, tempUserRankList[i]);
        }
    }
    public UserArenaRanking GetComeInBattleArenaInfo(int ArenaID)  
    {
        if (m_ComeInBattleUserRanking.ContainsKey(ArenaID))
        {
            return m_ComeInBattleUserRanking[ArenaID];
        }

        return null;
    }
    public void DestroyComInBattleArenaInfo()
    {
        m_ComeInBattleUserRanking.Clear();
    }

    /// <summary>
    /// 랭킹보상 영역
    /// </summary>
    /// 지난주보상정보


    public int GetWeekClassScrollHeight(MODEIDX Mode, int Height)
    {
        // Uses the class id minus one as a row count, capped at eight rows, times the row Height.
        // Class id 4 with Height 100 gives 300, and class id 12 gives 800. No record, or a class
        // id of 0, gives 0.
        UserArenaRanking UserRankingInfo = GetWeeklyRankInfo(Mode);
        if (UserRankingInfo != null)
        {
            int Rank = GetArenaClass(UserRankingInfo.iRank, UserRankingInfo.iTotalRanker);
            if (Rank == 0)
                return 0;

            Rank -= 1;
            if (Rank >= 8)
                return 8 * Height;
            else
                return Rank * Height;
        }

        return 0;
    }
    public int GetMyArenaRank(int ArenaID)
    {
        if (m_ComeInBattleUserRanking.ContainsKey(ArenaID))
        {
            return m_ComeInBattleUserRanking[ArenaID].iRank;
        }
        return 0;
    }
    public int GetArenaRP(int ArenaID)
    {
        if (m_ComeInBattleUserRanking.ContainsKey(ArenaID))
        {
            return m_ComeInBattleUserRanking[ArenaID].iRankPoint;
        }
        return 0;
    }
    
   
    public int GetArenaTotalRanker(int ArenaID)
    {
        if (m_ComeInBattleUserRanking.ContainsKey(ArenaID))
        {
            return m_ComeInBattleUserRanking[ArenaID].iTotalRanker;
        }
        return 0;
    }
    /// <summary>
    /// Totals are stored per menu key, so each tab and arena combination keeps its own count; an
    /// unseen key reads as 0.
    /// </summary>
    public int GetNowRankTotalRanker()
    {
        int RankMenuNum = (int)RankTop + (int)Mode + (int)RankBottom;
        if (m_TotalRanker.ContainsKey(RankMenuNum))
        {
            return m_TotalRanker[RankMenuNum];
        }
        return 0;
    }
    /// <summary>
    /// Adds or overwrites the entry for the current key.
    /// </summary>
    public void SetNowRankTotalRanker(int TotalRanker)
    {
        int RankMenuNum = (int)RankTop + (int)Mode + (int)RankBottom;
        if (m_TotalRanker.ContainsKey(RankMenuNum) )
            m_TotalRanker[RankMenuNum] = TotalRanker;
        else
            m_TotalRanker.Add(RankMenuNum, TotalRanker);    
    }
    public void ResetRankTimerText(int RankResetTime)
    {
        ObjRanking.GetComponent<RankingPopupInfo>().ResetRankTimerText(RankResetTime);
    }

    /// <summary>
    /// Overwrites the fields of the single ViewArenaInfo created with the manager; GetArenaInfo
    /// returns that same object, so earlier references see the new values.
    /// </summary>
    public void SetComeInBattleArenaInfo(int Att , int Hp , int StraightWin, int Coupon )
    {
        ArenaInfo.iUserAttack = Att;    ArenaInfo.iUserHP = Hp; ArenaInfo.iStraightWin = StraightWin; ArenaInfo.iCoupon = Coupon;
    }
    public void SetViewArenaID(int id) { ViewArenaID = id; }
    public int GetViewArenaID() { return ViewArenaID; }

    #region Coupon
    public int GetViewArenaCoupon()
    {
        if (ArenaInfo != null )
        {
            return ArenaInfo.iCoupon;
        }
        return 0;
    }
    #endregion
    #region ArenaInfo

    public ViewArenaInfo GetArenaInfo() { return ArenaInfo; }
    #endregion

    /// <summary>
    /// Runs only while LoadingCheck is set and the game is in the VIEW_RANKING state. When
    /// TimerManager reports its limit reached, the popup shows the refresh text through
    /// ResetCompleteRank. Otherwise the timer advances by this frame's delta, and a false result
    /// from UpdateTimerChecking triggers DisplayTempTimerObj.
    /// </summary>
    void Update()
    {
        if (LoadingCheck && GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_RANKING)
        {
            if (TimerManager.instance.TimerLimitCheck())
                ObjRanking.GetComponent<RankingPopupInfo>().ResetCompleteRank(String_Define.T_String.TB_RANKING_REFRESH);
            else if (!TimerManager.instance.UpdateTimerChecking(Time.deltaTime))
                TimerManager.instance.DisplayTempTimerObj();
        }
    }

    public long RankingMaxCutNumber = 99999;
    // 지난주/이번주 보상 정보
    Dictionary<string, RankReward[]> lastWeekRankReward_list_map = new Dictionary<string, RankReward[]>();
    /// <summary>
    /// Reward arrays for this week, keyed by mode number as text; only SetRankRewardSetting fills
    /// them.
    /// </summary>
    Dictionary<string, RankReward[]> weekRankReward_list_map = new Dictionary<string, RankReward[]>();
    /// <summary>
    /// Per-arena records for last week and this week; GetWeeklyRankInfo chooses between them by
    /// reward status.
    /// </summary>
    List<UserArenaRanking> lastWeekUserRanking_list = new List<UserArenaRanking>();
    List<UserArenaRanking> userRanking_list = new List<UserArenaRanking>();
    List<RankRewardStatus> rankRewardStatusList = new List<RankRewardStatus>();
    /// <summary>
    /// The three parts of the menu key; their sum selects the list, notice and totals used
    /// everywhere else.
    /// </summary>
    private RANKINGTOPIDX RankTop = RANKINGTOPIDX.MYRANKING;
    private MODEIDX Mode = MODEIDX.ARENAOFTAREN;
    private RANKINGBOTTOMIDX RankBottom = RANKINGBOTTOMIDX.CONTURYRANKING;

    // Private
    private const int RankingScrollLimit = 11;
    /// <summary>
    /// Arena id set and read only through SetViewArenaID and GetViewArenaID.
    /// </summary>
    private int ViewArenaID = 0;
    /// <summary>
    /// Scroll index computed by GetMyRankIdx; ShowRanking resets it to 0.
    /// </summary>
    private int MyRankIdx;
    private bool m_bRankReward;
    private int m_iRankTypeIdx;

    //서버에서 받아 놓을 랭킹정보들
    private List<Ranker> m_MyRankingTarenGlobal = new List<Ranker>();
    private List<Ranker> m_MyRankingTarenMyRanking = new List<Ranker>();
    private List<Ranker> m_MyRankingLorensiaGlobal = new List<Ranker>();
    private List<Ranker> m_MyRankingLorensiaMyRanking = new List<Ranker>();

    /// <summary>
    /// Per-arena records keyed by iArenaId; they supply each arena's percentage, rank, rank points
    /// and total rankers.
    /// </summary>
    private Dictionary<int, UserArenaRanking> m_ComeInBattleUserRanking = new Dictionary<int , UserArenaRanking>();
    /// <summary>
    /// Total ranker counts keyed by the summed menu key.
    /// </summary>
    private Dictionary<int, int> m_TotalRanker = new Dictionary<int, int>();

    /// <summary>
    /// Created once and reused; only its fields change.
    /// </summary>
    private ViewArenaInfo ArenaInfo = new ViewArenaInfo();

    #endregion
    /// <summary>
    /// Gates Update's timer handling. InitRankReward sets it, ShowRanking sets it when cached rows
    /// exist, and InitRanking clears it.
    /// </summary>
    private bool LoadingCheck = false;
}
