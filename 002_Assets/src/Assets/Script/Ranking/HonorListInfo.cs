/*
 * Fills one row of the ranking reward list for a single class. SetRewardItemInfo parses a
 * semicolon-separated reward string into m_ArrRewardList and then calls the other setters in turn.
 * SetRewardItem writes the rewards as text lines, and SetRankPercent writes the rank range the
 * class covers. SetRewardItemSetting fills the slot objects with unit, item or currency visuals,
 * and SetRewardItemBackGround picks which background is shown. The reward list is the state these
 * steps share, so it must be filled before SetRewardItem and SetRewardItemSetting run.
 */
using UnityEngine;
using System.Collections.Generic;
using RANKING = RankingManager;

public class HonorListInfo : MonoBehaviour {
    public GameObject ObjListClass;
    public GameObject ObjListPercent;
    public GameObject ObjRewardItem;
    public GameObject ObjRewardBack;
    public GameObject ObjRewardMyBack;
    public GameObject ObjRewardLastWeekBack;

    private int m_iClassID;
    private List<RANKING.RewardItemInfo> m_ArrRewardList = new List<RANKING.RewardItemInfo>();
    /// <summary>
    /// Filled in order by SetRewardItemSetting: reward entry i is drawn into slot i.
    /// </summary>
    public GameObject[] m_ArrObjRewardSlot = new GameObject[3];


    /// <summary>
    /// RankingManager resolves each ';'-separated token to a reward type and index, so a string
    /// such as "a;b" yields two entries. The list is built first because the text and slot setup
    /// below both read it.
    /// </summary>
    public void SetRewardItemInfo(int ClassID, string RewardItemList,RANKING.MODEIDX Mode)
    {
        m_iClassID = ClassID;
        //Case보상
        string[] StrRewardItemInfo = RewardItemList.Split(';');
        for (int i = 0; i < StrRewardItemInfo.Length; i++)
        {
            RANKING.RewardItemInfo iteminfo = new RANKING.RewardItemInfo();
            iteminfo.type = RANKING.instance.GetRankRewardType(StrRewardItemInfo[i]);
            iteminfo.RewardIdx = RANKING.instance.GetRankRewardItemInfo(StrRewardItemInfo[i]);
            m_ArrRewardList.Add(iteminfo);
        }
        SetRewardItem();

        //랭킹 리스트
        ClassTable ClassInfo = TableManager.instance.GetClassFileNameStaticId(ClassID);
        SetRankPercent(ClassID);
        SetRewardItemSetting();
        SetRewardItemBackGround(ClassID,Mode);

        //랭킹 랭크
        RANKING.instance.SetArenaClass(ObjListClass.gameObject, ClassInfo.szFilname);
    }

    //배경 리워드이미지 설정
    public void SetRewardItemBackGround(int iClassId , RANKING.MODEIDX Mode)
    {
        // The class held this week in the given mode gets the 'my' background. Otherwise, a
        // pending last-week reward for the mode shows the last-week background, and if there is
        // none the plain background is shown. The first branch leaves ObjRewardLastWeekBack as it
        // was.
        int NowIdx = RankingManager.instance.GetNowWeeklyClass(Mode);
        if(NowIdx == iClassId)
        {
            ObjRewardBack.SetActive(false);
            ObjRewardMyBack.SetActive(true);
        }
        else if (RankingManager.instance.GetLastRewardHave((int)Mode) == true)
        {
            ObjRewardLastWeekBack.SetActive(true);
            ObjRewardBack.SetActive(false);
            ObjRewardMyBack.SetActive(false);
        }
        else
        {
            ObjRewardLastWeekBack.SetActive(false);
            ObjRewardBack.SetActive(true);
            ObjRewardMyBack.SetActive(false);
        }

    }


    //보상
    public void SetRewardItemSetting()
    {
        // Entry i uses slot i, so the reward count must not exceed the length of
        // m_ArrObjRewardSlot, which is three as initialised. Units and items hide the box graphic
        // and build their own visuals. Currency types show the box instead, and any other type
        // leaves its slot untouched.
        for (int i = 0; i < m_ArrRewardList.Count; i++)
        {
            switch (m_ArrRewardList[i].type)
            {
                case RANKING.RANKREWARDTYPE.UNIT :
                    m_ArrObjRewardSlot[i].GetComponent<RankingRewardBox>().ObjBoxReward.SetActive(false);
                    RewardUnitSetting(m_ArrObjRewardSlot[i], m_ArrRewardList[i].RewardIdx);
                    break;
                case RANKING.RANKREWARDTYPE.ITEM:
                    m_ArrObjRewardSlot[i].GetComponent<RankingRewardBox>().ObjBoxReward.SetActive(false);
                    RewardItemSettting(m_ArrObjRewardSlot[i], m_ArrRewardList[i].RewardIdx);
                    break;
                case RANKING.RANKREWARDTYPE.GOLD:
                case RANKING.RANKREWARDTYPE.COUPON:
                case RANKING.RANKREWARDTYPE.GEM:
                case RANKING.RANKREWARDTYPE.FP:
                case RANKING.RANKREWARDTYPE.MANA:
                    //재화
                    SetBoxRewardSetting(m_ArrObjRewardSlot[i], m_ArrRewardList[i].type, m_ArrRewardList[i].RewardIdx);

                    break;
            }

        }
    }

    //유닛,아이템 없이 이미지만 있는거
    public void SetBoxRewardSetting(GameObject ObjReward, RANKING.RANKREWARDTYPE type,int RewardInfo)
    {
        ObjReward.GetComponent<RankingRewardBox>().ObjBoxReward.SetActive(true);
        ObjReward.GetComponent<RankingRewardBox>().ObjBoxReward.transform.localScale = new Vector3(1.34f,1.34f,1f);
        ObjReward.GetComponent<RankingRewardBox>().SetRewardBox(type, RewardInfo);
    }

    //순위에서 퍼센트 설정
    public void SetRankPercent(int ClassId)
    {
        //직업최대 숫자 찾아서 클래스 퍼센트 작업
        List<ClassTable> ClassInfo = TableManager.instance.GetClassTable();
        // Class IDs start at 1 and the table list is zero-based, so entry ClassId-1 is this class
        // and the entry before it gives the lower bound of the range. ClassID must therefore be at
        // least 1.
        ClassId = ClassId - 1;
        string StrRatePercent = string.Empty;

        // The first class shows only its own count. Other classes join a lower bound taken from
        // the previous entry to an upper bound taken from this entry. A previous count of 10 and a
        // current count of 50 give "11~50". A previous count of 0 with rate 5 and a current count
        // of 0 with rate 10 give "5%~10%".
        if (ClassId == 0)
        {
            StrRatePercent = ClassInfo[ClassId].iCalssNum.ToString();
        }
        else
        {
            if (ClassInfo[ClassId - 1].iCalssNum > 0)
            {
                if (ClassInfo[ClassId].iCalssNum > 0)
                {
                    StrRatePercent = (ClassInfo[ClassId - 1].iCalssNum+1).ToString() + "~";
                }
                else
                {
                    // A previous class with a count followed by a class without one drops the
                    // lower bound, producing for example "~10%".
                    StrRatePercent = "~";
                }
            }
            else
            {
                StrRatePercent = ClassInfo[ClassId - 1].fClassRate.ToString() + "%~";
            }


            if (ClassInfo[ClassId].iCalssNum > 0)
            {
                StrRatePercent += ClassInfo[ClassId].iCalssNum.ToString();
            }
            else
            {
                StrRatePercent = StrRatePercent + ClassInfo[ClassId].fClassRate.ToString() + "%";
            }
        }

        ObjListPercent.GetComponent<UILabel>().text = StrRatePercent;
    }

    /// <summary>
    /// Shows the 'my' background the same way as the current-class branch of
    /// SetRewardItemBackGround.
    /// </summary>
    public void SetMyRankBack()
    {
        ObjRewardBack.gameObject.SetActive(false);
        ObjRewardMyBack.gameObject.SetActive(true);
    }

    public void SetRewardItem()
    {
        string StrRewardItemInfo = string.Empty;
        // Walks the list backwards and puts a newline only between entries, so rewards A, B, C
        // become "C\nB\nA" with no trailing line break.
        for (int i = m_ArrRewardList.Count-1; i >= 0 ; i--)
        {
            StrRewardItemInfo += RANKING.instance.GetRewardItemStr(m_ArrRewardList[i].type, m_ArrRewardList[i].RewardIdx);
            if(i != 0 )
            {
                StrRewardItemInfo += "\n";
            }
        }

        LocalizeManager.instance.SetLaocalizeFont(ObjRewardItem.gameObject);
        ObjRewardItem.GetComponent<UILabel>().text = StrRewardItemInfo;
    }

    public void RewardItemSettting(GameObject ObjSlot, int Reward) {

        // Rewards above m_ItemCutNumber come from the drop item cache and the rest from the use
        // item table. The same test decides below whether the level is shown or hidden.
        int iRankValue = 0;
        int iLebel = 0;

        //데일리,아레나 아이템과 일반 아이템 구분
        if (Reward > SettingManager.instance.m_ItemCutNumber)
        {
            ItemManager.DropItemTable DropTable = ItemManager.instance.FindDropItemCacheInfo(Reward);
            iRankValue = DropTable.iItemRank;            
            iLebel = DropTable.iLevel;
        }
        else
        {
            UseItemTable UseTable = TableManager.instance.GetUseItemTableOnStaticId(Reward);
            iRankValue = UseTable.iItemRank;
            iLebel = UseTable.iLevel;
        }

        //ItemInfo
        GameObject ItemRank = Resources.Load("Prefab/UI/ItemRank/" + iRankValue.ToString() + "_Item_case") as GameObject;
        // Loads the case prefab named after the item rank (rank 3 loads
        // "Prefab/UI/ItemRank/3_Item_case") and parents the copy to the slot. The prefab's local
        // scale is copied back afterwards because setting transform.parent keeps the world scale.
        GameObject CaseObj = Instantiate(ItemRank, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
        CaseObj.transform.parent = ObjSlot.gameObject.transform;
        CaseObj.transform.localPosition = new Vector3(0f, 0f, -50f);
        CaseObj.transform.localScale = ItemRank.gameObject.transform.localScale;

        //LEvel
        Transform[] CaseCompon;
        // Inactive children are included so the level nodes are found even when they are hidden.
        // Drop items get "@" plus their level written into _Level, and use items have info_level
        // hidden.
        CaseCompon = CaseObj.GetComponentsInChildren<Transform>(true);
        foreach (Transform child in CaseCompon)
        {
            //데일리,아레나 아이템과 일반 아이템 구분
            if (Reward > SettingManager.instance.m_ItemCutNumber)
            {
                if (child.name == "_Level")
                {
                    child.GetComponent<UILabel>().text = "@" + iLebel.ToString();
                }
            }
            else
            {
                if (child.name == "info_level")
                {
                    child.gameObject.SetActive(false);
                }
            }
        }

        //ItemImg
        ItemManager.instance.SetDropItemImage(ObjSlot.transform, Reward, -50f);
    }

    public void RewardUnitSetting(GameObject ObjSlot, int Reward)
    {
        // Builds a unit record from the reward ID, with mastery and count both set to 1, and hands
        // it to ArmyManager to draw into the slot.
        ArmyManager.UnitDto Arm = new ArmyManager.UnitDto();
        Arm.iStaticUnitId = Reward;
        Arm.iUnitMastery = 1;
        Arm.iUnitNumber = 1;

        ArmyManager.instance.Set_Unit_Equip_Case_Setting(ObjSlot.gameObject, Arm, false, true, false);
    }
}
