/*
 * Switches the item inventory to the tab this button stands for, but only while the state is
 * VIEW_ITEM_INVENTORY. It records the tab number, updates the tab buttons, clears the scroll and
 * its cards, then builds the scroll frame for the new tab.
 */
using UnityEngine;

public class ItemTab_Button_Controller : MonoBehaviour
{
	public Game_Ui_Controller.ITEM_TAB TabNumber;
	
	void OnClick()
	{
		if( GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_ITEM_INVENTORY )
		{
			Sound_Effect_Manager_fix.instance.SetEffectandPlay( Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_CATEGORYCLICK , 
			                                                     Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL );
			
			// 탭 번호는 판매 후 다시 그릴 때 쓴다 (ItemInvenFuncPacket)
			Game_Ui_Controller.instance.Set_Item_Tab_Push_Number( (int)TabNumber );
			Game_Ui_Controller.instance.Set_Item_Button_Setting( TabNumber );
			Game_Ui_Controller.instance.Reset_Item_Scroll();
			Total_Scroll_Manager.instance.Destroy_Card();
			Total_Scroll_Manager.instance.Create_Inven_Item_Scroll_Frame( (int)TabNumber );
		}
	}
}
