/*
 * Opens the sell popup for the item whose server id matches the stored one. On a click in
 * VIEW_ITEM_INVENTORY it scans ItemManager's full item list. For a match it enters PUSH_MODE,
 * passes the enclosing Item_Info_Controller card to the popup and shrinks that card.
 */
using UnityEngine;
using System.Collections.Generic;

public class Item_Sell_Button : MonoBehaviour {

	private long 						m_lItem_Server_Unique_Number;
	
	void OnClick()
	{
		if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_ITEM_INVENTORY)
		{
			List<ItemManager.ItemDto> m_ItemInfoList = ItemManager.instance.m_AllItemInfoList;
			// The loop has no break, so every entry with a matching iItemId opens the popup again;
			// if nothing matches, the click has no effect.
			for(int i = 0; i < m_ItemInfoList.Count; i++)
			{
				if(m_ItemInfoList[i].iItemId == m_lItem_Server_Unique_Number)
				{
					Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT,
				                                               Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
					GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.PUSH_MODE);

					// 판매 팝업 (확인은 PopupOK_Move 에서 판매 패킷을 보낸다)
					GameObject Card_Frame = NGUITools.FindInParents<Item_Info_Controller>(gameObject).gameObject;
					Popup_UI_Controller.instance.Set_Item_Popup(Card_Frame, Popup_UI_Controller.Popup_Mode_Style.ITEM_SELL, m_ItemInfoList[i]);
					Card_Frame.transform.localScale = new Vector3(0.0001f, 0.0001f, 1.0f);
				}
			}
		}
	}
	
	public void Set_Item_Sell_Server_Unique_Number(long Unique_Number)
	{
		m_lItem_Server_Unique_Number = Unique_Number;
	}
}
