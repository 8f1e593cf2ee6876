/*
 * Tracks the normal-enchant side of item enchanting. InitEnchant splits ItemManager's items whose
 * static id is above the settings cut number into equipped and carried lists, each with a map from
 * item id to cached drop-table detail. Lookups, the maximum check and the ordering key all read
 * those maps. Material edits are capped at ItemEnchantManager.m_iMeterialMax, and results go back
 * through ItemEnchantManager.ProgressItemEnchant, which itself calls InitEnchant,
 * NormalEnchantItemMaxCheck, AddMeterial and DeleteMeterial, so the two classes call each other to
 * advance the state. Chance getters combine the base, failure and event values.
 */
using System.Collections.Generic;
using UnityEngine;

public class NormalEnchantManager : MonoBehaviour
{
    /// <summary>
    /// Reset to 0 by each InitEnchant and raised only through AddMeterialChance.
    /// </summary>
    int m_iNormalEnchantChance = 0; // 저장된 아이템강화시 실패할 확률 (쿼리서버에서 강화시 수신함)

    /// <summary>
    /// Set through ItemEnchantManager.SetFailEnchantChance. InitEnchant keeps it, and only
    /// DestroyNormalEnchant clears it.
    /// </summary>
    int m_iFailNormalEnchantChance = 0; //디비에 저장된 정보기반으로 현재 강화실패 확률을 저장

    /// <summary>
    /// Acts as a multiplier in the chance totals, so its default of 1 leaves them unchanged.
    /// </summary>
    int m_iEventEnchantChance = 1; //이벤트용 강화할 확률을 저장

    /// <summary>
    /// Stored and returned by its getter, but no calculation in this class uses it.
    /// </summary>
    int m_iEventEnchantSale = 0; //이벤트용 강화 소비 골드 할인 비율 

    int m_iNormalEnchantGold = 0;

    List<ItemManager.ItemDto> m_ArrMeterial = new List<ItemManager.ItemDto>();

    List<ItemManager.ItemDto> m_EquipItemList = new List<ItemManager.ItemDto>();   //장비한 아이템 리스트
    /// <summary>
    /// Holds only items whose drop-table lookup succeeded, so m_EquipItemList may contain items
    /// that have no entry here.
    /// </summary>
    Dictionary<int, ItemManager.DropItemTable> m_DetailEquipItemList = new Dictionary<int, ItemManager.DropItemTable>();    //장비한 아이템 상세정보

    List<ItemManager.ItemDto> m_UserHaveItem = new List<ItemManager.ItemDto>();      //보유중인 아이템 리스트
    /// <summary>
    /// Like the equipped map, this has entries only for carried items whose drop-table lookup
    /// succeeded.
    /// </summary>
    Dictionary<int, ItemManager.DropItemTable> m_UserItemInfoList = new Dictionary<int, ItemManager.DropItemTable>();     //보유중인 아이템 상세정보   
    

    #region :: Init ::
    void ClearUserItem()
    {
        m_UserItemInfoList.Clear();
    }

    void ClearEquipDetailItem()
    {
        m_DetailEquipItemList.Clear();
    }

    void ClearEquipItem()
    {
        m_EquipItemList.Clear();
    }

    void ClearUserHaveItem()
    {
        m_UserHaveItem.Clear();
    }

    #endregion

    /// <summary>
    /// 보유 중인 장비리스트 얻기
    /// </summary>
    public List<ItemManager.ItemDto> GetUserEquipList()
    {
        // Returns the internal list itself, so the Clear in the next InitEnchant empties what
        // callers hold.
        return m_EquipItemList;
    }

    /// <summary>
    /// 가지고 있는 장비 리스트 얻기
    /// </summary>
    public List<ItemManager.ItemDto> GetUserHaveItem()
    {
        return m_UserHaveItem;
    }

    #region :: Act ::
    /// <summary>
    /// A full reset: unlike InitEnchant, it also clears the failure chance and restores the event
    /// values to their defaults.
    /// </summary>
    public void DestroyNormalEnchant()
    {
        ClearMerterial();
        ClearEquipDetailItem();
        ClearUserHaveItem();
        ClearUserItem();
        ClearEquipItem();
        InitNormalEnchantChance();
        InitEnchantGold();
        InitFailNormalEnchantChance();
        InitEventNormalEnchant();
    }

    /// <summary>
    /// The failure chance and event values survive this rebuild, so they still apply after the
    /// reloads that follow success or failure.
    /// </summary>
    public void InitEnchant()
    {
        // 전체 아이템 리스트 정보
        List<ItemManager.ItemDto> ArrItemInfo = ItemManager.instance.m_AllItemInfoList;

        ClearMerterial();
        ClearUserItem();
        ClearEquipDetailItem();
        ClearUserHaveItem();
        ClearEquipItem();

        InitNormalEnchantChance();
        InitEnchantGold();

        // 장비한 아이템(장비하고 있는 아이템 리스트에 추가)
        for (int i = 0; i < ArrItemInfo.Count; i++)
        {
            //스태틱 아이템 찾기 - 컷넘버로 체크
            if (ArrItemInfo[i].iStaticItemId > SettingManager.instance.m_ItemCutNumber)
            {
                //퀘스트 아템으로 인해 매뉴얼 테이블에 있지 않을경우를 대빗해 드랍 아이템 정보를 대신 가져옵니다.
                ItemManager.DropItemTable DropItem = ItemManager.instance.FindDropItemCacheInfo(ArrItemInfo[i].iStaticItemId);

                // bItemEquip decides which list and map each item joins. Dictionary.Add throws if
                // two items share an iItemId.
                if (ArrItemInfo[i].bItemEquip)
                {
                    //장비중인 아이템 추가
                    if (DropItem != null)
                        m_DetailEquipItemList.Add(ArrItemInfo[i].iItemId, DropItem);
                    // The item is listed even without drop-table detail, and lookups for it then
                    // return null.
                    m_EquipItemList.Add(ArrItemInfo[i]);
                }
                else
                {
                    //보유중인 아이템 추가

                    if (DropItem != null)
                        m_UserItemInfoList.Add(ArrItemInfo[i].iItemId, DropItem);
                    m_UserHaveItem.Add(ArrItemInfo[i]);
                }
            }
        }
    }

    /// <summary>
    /// If there is no selection, or the selection has no detail entry, nothing is reported and the
    /// state stays where the caller set it. For example, mastery 5 against a maximum of 5 reports
    /// MAX_LOADING, while mastery 3 reports MATERIAL_READY.
    /// </summary>
    public void NormalEnchantItemMaxCheck()
    {
        //현재 선택한 아이템이 있는지 체크
        ItemManager.ItemDto Selected = ItemEnchantManager.instance.GetSelectedItem();

        //현재 아이템이 있다면?
        if (Selected != null)
        {
            //드랍아이템과 매칭되는 리스트가 있는지 체크
            ItemManager.DropItemTable DropItem = GetDropItemInfo(Selected.iItemId);

            if (DropItem != null)
            {
                //현재 단계가 최대치에 도달한 경우
                if (Selected.iItemMastery >= DropItem.iMasteryMax)
                {
                    ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_MAX_LOADING);
                }
                else
                {
                    ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_MERTERIAL_READY);
                }
            }
        }
    }

    /// <summary>
    /// Mastery is not checked again here. GOTOJEWEL is reported only when the selected item still
    /// has detail after the InitEnchant that ItemEnchantManager runs just before this call.
    /// </summary>
    public void NormalEnchantItemMaxGoto()
    {
        //현재 선택한 아이템이 있는지 체크
        ItemManager.ItemDto Selected = ItemEnchantManager.instance.GetSelectedItem();

        //현재 아이템이 있다면?
        if (Selected != null)
        {
            //드랍아이템과 매칭되는 리스트가 있는지 체크
            ItemManager.DropItemTable DropItem = GetDropItemInfo(Selected.iItemId);
            if (DropItem != null)
            {
                ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_GOTOJEWEL);
            }
        }
    }

    /// <summary>
    /// Uses the same weights as ItemEnchantManager.m_iRankKey, m_iLevelKey and m_iMasteryKey: rank
    /// 2, level 4 and mastery 3 give 20043. Items without detail give 0.
    /// </summary>
    public int GetNormalEnchantItemKey(ItemManager.ItemDto _Item)
    {
        ItemManager.DropItemTable DropItem = GetDropItemInfo(_Item.iItemId);
        if (DropItem != null)
        {
            return (DropItem.iItemRank * 10000) + (DropItem.iLevel * 10) + (_Item.iItemMastery * 1);
        }
        else
            return 0;
    }

    /// <summary>
    /// Checks equipped items first and then carried ones. After DestroyNormalEnchant both maps are
    /// empty, so every lookup returns null until InitEnchant runs again.
    /// </summary>
    public ItemManager.DropItemTable GetDropItemInfo(int _iItemId)
    {
        if (m_DetailEquipItemList.ContainsKey(_iItemId))
        {
            return m_DetailEquipItemList[_iItemId];
        }
        else if (m_UserItemInfoList.ContainsKey(_iItemId))
        {
            return m_UserItemInfoList[_iItemId];
        }
        else
            return null;
    }

    /// <summary>
    /// With a cap of 4, a fifth material is refused and only MAX is reported. Chance and gold do
    /// not change here.
    /// </summary>
    public void AddMeterial(ItemManager.ItemDto _Item)
    {
        if (m_ArrMeterial.Count < ItemEnchantManager.m_iMeterialMax)
        {
            m_ArrMeterial.Add(_Item);
            ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_MERTERIAL_READY);
        }
        else
        {
            ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_METERIAL_MAX);
        }
    }

    /// <summary>
    /// Removes every entry with the matching item id. READY is reported even if nothing matched,
    /// and DELETE_FAIL only when the list was already empty.
    /// </summary>
    public void DeleteMeterial(ItemManager.ItemDto _Item)
    {
        List<ItemManager.ItemDto> TempList = new List<ItemManager.ItemDto>(m_ArrMeterial);
        m_ArrMeterial.Clear();

        if (TempList.Count > 0)
        {
            for (int i = 0; i < TempList.Count; i++)
            {
                if (TempList[i].iItemId != _Item.iItemId)
                {
                    m_ArrMeterial.Add(TempList[i]);
                }
            }
            ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_MERTERIAL_READY);
        }
        else
        {
            ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.NORMAL_ENCHANT_METERIAL_DELETE_FAIL);
        }
    }

    void ClearMerterial()
    {
        m_ArrMeterial.Clear();
    }
    #endregion

    #region :: Normal Enchant Possiblity ::

    /// <summary>
    /// 이벤트용 강화 성공 확률 셋팅
    /// </summary>
    public void SetEventNormalEnchant(int _iChance, int _iSale)
    {
        m_iEventEnchantChance = _iChance;
        m_iEventEnchantSale = _iSale;
    }


    /// <summary>
    /// 이벤트용 강화 성공 확률 얻기
    /// </summary>
    public int GetEventNormalEnchantChance()
    {
        return m_iEventEnchantChance;
    }

    /// <summary>
    /// 이벤트용 강화 소비 골드 할인 비율 얻기
    /// </summary>
    public int GetEventNormalEnchantSale()
    {
        return m_iEventEnchantSale;
    }

    /// <summary>
    /// 이벤트용 강화 초기화
    /// </summary>
    void InitEventNormalEnchant()
    {
        m_iEventEnchantChance = 1;
        m_iEventEnchantSale = 0;
    }

    /// <summary>
    /// 강화 재료 아이템의 총합 확률
    /// </summary>
    public int GetTotalNormalEnchantChance()
    {
        // For example, base 30, failure 10 and event 2 give (30 + 10) * 2 = 80.
        return ((m_iNormalEnchantChance + m_iFailNormalEnchantChance) * m_iEventEnchantChance);
    }

    public int GetTotalGemEnchantChance()
    {
        // Doubles the normal total, matching ItemEnchantManager.m_iGemEnchantChance; the inputs
        // above give 160.
        return ((m_iNormalEnchantChance + m_iFailNormalEnchantChance) * m_iEventEnchantChance) * 2;
    }

    void AddMeterialChance(int _iChance)
    {
        m_iNormalEnchantChance += _iChance;
    }

    void InitNormalEnchantChance()
    {
        m_iNormalEnchantChance = 0;
    }
    #endregion

    #region :: Fail Normal Enchant Possiblity ::

    public void SetFailNormalEnchantChance(int _iChance)
    {
        // Replaces the previous value instead of adding to it.
        m_iFailNormalEnchantChance = _iChance;
    }

    public int GetFailNormalEnchantChance()
    {
        return m_iFailNormalEnchantChance;
    }

    void InitFailNormalEnchantChance()
    {
        m_iFailNormalEnchantChance = 0;
    }


    #endregion

    #region :: Enchant Gold ::


    void InitEnchantGold()
    {
        m_iNormalEnchantGold = 0;
    }

    void AddEnchantGold(int _iGold)
    {
        m_iNormalEnchantGold += _iGold;
    }

    public int GetNormalEnchantGold()
    {
        return m_iNormalEnchantGold;
    }
    #endregion
}
