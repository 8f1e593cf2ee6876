/*
 * Tracks the jewel side of item enchanting. InitEnchant scans ItemManager's full item list and
 * keeps each item whose static id is at or below the settings cut number. Of those, it maps by
 * item id the ones whose use-item table row has the jewel type. AddJewel and DeleteJewel edit a
 * selection capped at ItemEnchantManager.m_iJewelMax and report each result through
 * ItemEnchantManager.ProgressItemEnchant, which is also their caller, so each edit ends with the
 * state at READY, MAX or DELETE_FAIL.
 */
using System.Collections.Generic;
using UnityEngine;

public class JewelEnchantManager : MonoBehaviour
{
    int m_iJewelEnchantGold = 0;

    List<ItemManager.ItemDto> m_ArrJewel = new List<ItemManager.ItemDto>();

    List<ItemManager.ItemDto> m_UseItemInfo = new List<ItemManager.ItemDto>();
    Dictionary<int, UseItemTable> m_UseItemList = new Dictionary<int, UseItemTable>();

    public void DestoryJewelEnchant()
    {
        ClearJewel();
        ClearUseitem();
        ClearUseItemInfo();
        InitEnchantGold();
    }

    void ClearJewel()
    {
        m_ArrJewel.Clear();
    }

    void ClearUseitem()
    {
        m_UseItemList.Clear();
    }

    void ClearUseItemInfo()
    {
        m_UseItemInfo.Clear();
    }

    public void InitEnchant()
    {
        // 전체 아이템 리스트 정보
        List<ItemManager.ItemDto> AllItemInfo = ItemManager.instance.m_AllItemInfoList;

        ClearJewel();
        ClearUseitem();
        ClearUseItemInfo();

        InitEnchantGold();

        // 보유중인 보석 아이템 리스트
        for (int i = 0; i < AllItemInfo.Count; i++)
        {
            //스태틱 아이템 찾기 - 컷넘버로 체크
            if (AllItemInfo[i].iStaticItemId <= SettingManager.instance.m_ItemCutNumber)
            {
                UseItemTable UseItem = TableManager.instance.GetUseItemTableOnStaticId(AllItemInfo[i].iStaticItemId);

                m_UseItemInfo.Add(AllItemInfo[i]);

                // Only jewel-type rows enter the map, and Dictionary.Add throws if two entries
                // share an iItemId.
                if (UseItem != null && UseItem.iType == ItemEnchantManager.m_iJewelType)
                {
                    m_UseItemList.Add(AllItemInfo[i].iItemId, UseItem);
                }
            }
        }
    }

    public int GetJewelEnchantItemKey(ItemManager.ItemDto _Item)
    {
        UseItemTable UseItem = GetDropItemInfo(_Item.iItemId);
        if (UseItem != null)
        {
            // Rank, level and mastery sit in separate digit ranges, so rank 3, level 4 and mastery
            // 2 give 30042. This ordering holds while mastery stays under 10 and level under 1000;
            // items that are not in the jewel map give 0.
            return (UseItem.iItemRank * 10000) + (UseItem.iLevel * 10) + (_Item.iItemMastery * 1);
        }
        else
            return 0;
    }

    UseItemTable GetDropItemInfo(int _iItemId)
    {
        if (m_UseItemList.ContainsKey(_iItemId))
        {
            return m_UseItemList[_iItemId];
        }
        else
            return null;
    }

    public void AddJewel(ItemManager.ItemDto _Item)
    {
        // With m_iJewelMax at 3, a fourth add is refused and only MAX is reported.
        if (m_ArrJewel.Count < ItemEnchantManager.m_iJewelMax)
        {
            m_ArrJewel.Add(_Item);
            ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.JEWEL_ENCHANT_METERIAL_READY);
        }
        else
        {
            ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.JEWEL_ENCHANT_METERIAL_MAX);
        }
    }

    public void DeleteJewel(ItemManager.ItemDto _Item)
    {
        // Rebuilding from a copy drops every entry with the matching item id. READY is reported
        // even when nothing matched, and DELETE_FAIL only when the selection was already empty.
        List<ItemManager.ItemDto> TempList = new List<ItemManager.ItemDto>(m_ArrJewel);
        m_ArrJewel.Clear();

        if (TempList.Count > 0)
        {
            for (int i = 0; i < TempList.Count; i++)
            {
                if (TempList[i].iItemId != _Item.iItemId)
                {
                    m_ArrJewel.Add(TempList[i]);
                }
            }
            ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.JEWEL_ENCHANT_METERIAL_READY);
        }
        else
        {
            ItemEnchantManager.instance.ProgressItemEnchant(ItemEnchantManager.ITEM_ENCHANT_STATE.JEWEL_ENCHANT_METERIAL_DELETE_FAIL);
        }
    }

    void InitEnchantGold()
    {
        m_iJewelEnchantGold = 0;
    }


    void AddEnchantGold(int _iGold)
    {
        m_iJewelEnchantGold += _iGold;
    }

    public int GetJewelEnchantGold()
    {
        return m_iJewelEnchantGold;
    }
}
