/*
 * Draws one inventory item card from an ItemDto and keeps that DTO for GetItemInfo. SetItemInfo
 * first hands the item to the Item_Info_Controller for the touch popup. It then shows either the
 * add-slot card or calls Item_Card_Setting, which fills name, image, level, options, count, rank
 * and buttons. IDs at or above m_ItemCutNumber are equipment from the drop item cache, with equip,
 * unequip and sell buttons driven by SetEquipSetting. Lower IDs are use items with a held count
 * and only a sell button.
 */
using UnityEngine;

public class Item_Card : MonoBehaviour
{
	public GameObject m_Item_Frame;
	public GameObject m_Item_Slot_Plus;
	public GameObject m_Item_Name;
	public GameObject m_Item_Img;
	public GameObject m_Item_Level;
	public GameObject m_Item_Need_Level;
	public GameObject m_Item_Count;
	public GameObject m_Item_Option;
	public GameObject m_Item_Option_Name;

	public GameObject m_Item_Rank1;
	public GameObject m_Item_Rank2;
	public GameObject m_Item_Rank3;
	public GameObject m_Item_Rank4;
	public GameObject m_Item_Rank5;
	public GameObject m_Item_Rank6;

	public GameObject m_Item_Equip;
	public GameObject m_Item_Equip_Button;
	public GameObject m_Item_UnEquip_Button;
	public GameObject m_Item_Sell_Button;

	public ItemManager.ItemDto m_ItemInfoList = new ItemManager.ItemDto();

	// 아이템 정보를 직접 넘겨준다.
	public void SetItemInfo( ItemManager.ItemDto ItemInfo )
	{
		m_ItemInfoList = ItemInfo;

		// 카드 터치 (아이템 정보 팝업)
		GetComponent<Item_Info_Controller>().Set_Item_Info(ItemInfo);
		GetComponent<Item_Info_Controller>().Push_Flag(true);

		// 슬롯 추가 카드
		if(ItemInfo.iItemMastery == SettingManager.instance.m_iAddSlotNumber && ItemInfo.iStaticItemId == 0)
		{
			m_Item_Slot_Plus.gameObject.SetActive(true);
			m_Item_Frame.gameObject.SetActive(false);
			m_Item_Equip.gameObject.SetActive(false);
			m_Item_Equip_Button.gameObject.SetActive(false);
			m_Item_UnEquip_Button.gameObject.SetActive(false);
			m_Item_Sell_Button.gameObject.SetActive(false);
			return;
		}

		m_Item_Slot_Plus.gameObject.SetActive(false);
		m_Item_Frame.gameObject.SetActive(true);

		Item_Card_Setting(ItemInfo);
	}

	public ItemManager.ItemDto GetItemInfo()
	{
		return m_ItemInfoList;
	}

	// 장착 표시와 장착 / 해제 버튼
	public void SetEquipSetting( bool flag )
	{
		m_Item_Equip.gameObject.SetActive(flag);
		m_Item_Equip_Button.gameObject.SetActive(!flag);
		m_Item_UnEquip_Button.gameObject.SetActive(flag);
		m_Item_Sell_Button.gameObject.SetActive(!flag);
	}

	void Item_Card_Setting( ItemManager.ItemDto ItemInfo )
	{
		int Station_Item_Id = ItemInfo.iStaticItemId;
		long Server_Item_Id = ItemInfo.iItemId;

		// 판매 버튼 (장착중인 장비는 팔 수 없다)
		m_Item_Sell_Button.GetComponent<Item_Sell_Button>().Set_Item_Sell_Server_Unique_Number(Server_Item_Id);

		string szName;
		int ItemRank;
		int ItemLevel;

		// At or above is equipment. Example: with a cut number of 1000, ID 1000 is equipment and
		// 999 is a use item.
		if(Station_Item_Id >= SettingManager.instance.m_ItemCutNumber)
		{
			//장비 아이템.
			ItemManager.DropItemTable table_info = ItemManager.instance.FindDropItemCacheInfo(Station_Item_Id);
			szName = table_info.szName;
			ItemRank = table_info.iItemRank;
			ItemLevel = table_info.iLevel;

			ItemManager.instance.SetItemImage(m_Item_Img.transform, Station_Item_Id, -10.0f);

			m_Item_Option.GetComponent<UILabel>().text = Total_Scroll_Manager.instance.Get_Item_Total_Option(Station_Item_Id);//아이템 옵션들 모두 담음.
			LocalizeManager.instance.SetLaocalizeFont(m_Item_Option.gameObject);
			m_Item_Option_Name.GetComponent<UILabel>().text = Total_Scroll_Manager.instance.Get_Item_Total_Option_Name(Station_Item_Id);// 아이템 옵션명 모두 담음.
			LocalizeManager.instance.SetLaocalizeFont(m_Item_Option_Name.gameObject);

			m_Item_Count.gameObject.SetActive(false);

			//대상 버튼에 #번호 값을 보내줌.
			m_Item_Equip_Button.GetComponent<Item_Equip_Button>().Set_Item_Equip_Static_Number(Station_Item_Id);
			m_Item_Equip_Button.GetComponent<Item_Equip_Button>().Set_Item_Equip_Server_Unique_Number(Server_Item_Id);
			m_Item_UnEquip_Button.GetComponent<Item_UnEquip_Button>().Set_Item_UnEquip_Static_Number(Station_Item_Id);
			m_Item_UnEquip_Button.GetComponent<Item_UnEquip_Button>().Set_Item_UnEquip_Server_Unique_Number(Server_Item_Id);

			// Runs after the four button setters so the visible buttons already carry this item's
			// IDs.
			SetEquipSetting(ItemInfo.bItemEquip);
		}
		else
		{
			//사용 아이템.
			UseItemTable m_UseItemTable = TableManager.instance.GetUseItemTableOnStaticId(Station_Item_Id);
			szName = m_UseItemTable.szName;
			ItemRank = m_UseItemTable.iItemRank;
			ItemLevel = m_UseItemTable.iLevel;

			ItemManager.instance.SetUseItemImage(m_Item_Img.transform, Station_Item_Id, -10.0f);

			m_Item_Option.GetComponent<UILabel>().text = string.Empty;
			m_Item_Option_Name.GetComponent<UILabel>().text = string.Empty;

			//아이템 보유개수
			m_Item_Count.gameObject.SetActive(true);
			// Shows the localized TB_ITEM_HAVEITEM text with a space and the held count appended.
			LocalizeManager.instance.SetLocalTextKey(m_Item_Count.gameObject, string.Empty, String_Define.T_String.TB_ITEM_HAVEITEM, " " + ItemInfo.iItemNumber.ToString());

			//장착버튼과 장착해제 버튼을 나타내지않음.
			m_Item_Equip.gameObject.SetActive(false);
			m_Item_Equip_Button.gameObject.SetActive(false);
			m_Item_UnEquip_Button.gameObject.SetActive(false);
			m_Item_Sell_Button.gameObject.SetActive(true);
		}

		//강화 수치가 +0이 아닌 아이템의 경우.
		if(ItemInfo.iItemMastery > 0)
		{
			m_Item_Name.GetComponent<UILabel>().text = ItemManager.instance.ItemRankColor(ItemRank, false) + "+" + ItemInfo.iItemMastery + " " + szName;
		}
		else
		{
			m_Item_Name.GetComponent<UILabel>().text = ItemManager.instance.ItemRankColor(ItemRank, false) + szName;
		}
		LocalizeManager.instance.SetLaocalizeFont(m_Item_Name.gameObject);

		m_Item_Level.GetComponent<UILabel>().text = "@" + ItemLevel.ToString();

		//레벨이 모자라면 필요 레벨 표시.
		if(Game_Ui_Controller.instance.GetLevel() < ItemLevel)
		{
			m_Item_Need_Level.gameObject.SetActive(true);
			m_Item_Need_Level.GetComponent<UILabel>().text = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_CARD_NEED_LEVEL) + " " + ItemLevel.ToString();
			LocalizeManager.instance.SetLaocalizeFont(m_Item_Need_Level.gameObject);
		}
		else
		{
			m_Item_Need_Level.gameObject.SetActive(false);
		}

		//등급.
		m_Item_Rank1.gameObject.SetActive(ItemRank == 1);
		m_Item_Rank2.gameObject.SetActive(ItemRank == 2);
		m_Item_Rank3.gameObject.SetActive(ItemRank == 3);
		m_Item_Rank4.gameObject.SetActive(ItemRank == 4);
		m_Item_Rank5.gameObject.SetActive(ItemRank == 5);
		m_Item_Rank6.gameObject.SetActive(ItemRank == 6);
	}
}
