/*
 * Opens an item's info popup when its inventory card is clicked, if push is enabled, the inventory
 * is showing and the card's static item id is not 0. It enters PUSH_MODE, hands this card to the
 * popup and shrinks the card in the scroll.
 */
using UnityEngine;

public class Item_Info_Controller : MonoBehaviour {

	private ItemManager.ItemDto 		m_ItemInfo = new ItemManager.ItemDto();
	private bool 						m_bPush = true;
	
	void OnClick()
	{
		// 아이템 사용창 카드는 정보를 띄우지 않는다.
		if(m_bPush == false)
		{
			return;
		}

		if(GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_ITEM_INVENTORY)
		{
			// A card whose static item id is 0 does not react to clicks.
			if(m_ItemInfo.iStaticItemId != 0)
			{
				Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT,
			                                               Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.PUSH_MODE);

				// 카드를 팝업으로 올리고 스크롤의 카드는 숨긴다.
				Popup_UI_Controller.instance.Set_Item_Popup(gameObject, Popup_UI_Controller.Popup_Mode_Style.ITEM_INFO, m_ItemInfo);
				// Near-zero x and y hide the card while it stays in the scroll.
				transform.localScale = new Vector3(0.0001f, 0.0001f, 1.0f);
			}
		}
	}
	
	public void Set_Item_Info(ItemManager.ItemDto ItemInfo)
	{
		m_ItemInfo = ItemInfo;
	}
	
	public void Push_Flag(bool flag)
	{
		m_bPush = flag;
	}
	
	public int Get_Item_Static_Info()
	{
		return m_ItemInfo.iStaticItemId;
	}
}
