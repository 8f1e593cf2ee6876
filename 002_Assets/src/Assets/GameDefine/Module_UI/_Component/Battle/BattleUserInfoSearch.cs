/*
 * On click, opens the battle user info popup for the stored lobby user if the player's coins cover
 * a rental of user level × 100; otherwise it opens a coin shortage popup.
 */
using UnityEngine;

public class BattleUserInfoSearch : MonoBehaviour {

	private long	Battle_Lobby_User_Index;
	private NetProcManager.INFLOW_TYPE m_Inflow_Type;
	private int m_ArenaID;
	
	public void SetBattleLobbyUserIndex(long User_Index)
	{
		Battle_Lobby_User_Index = User_Index;
	}

	public void SetBattleInflowType(NetProcManager.INFLOW_TYPE type)
	{
		m_Inflow_Type = type;
	}
	
	public void SetArenaID(int ArenaId)
	{
		m_ArenaID = ArenaId;
	}
	
	private void OnClick()
	{
		int Coin = Game_Ui_Controller.instance.GetCoin();
		// For example, at level 12 the rental is 1200. A player with exactly 1200 coins passes,
		// and no coins are deducted here.
		int Rental = UserManager.instance.UserInfoValue.iUserLevel * 100;
		if( Coin >= Rental )
		{
			// The arena id is handed to the popup controller before the popup opens, with the
			// inflow type cast to int.
			Popup_UI_Controller.instance.SetSecondStaticNumber(m_ArenaID);
			Popup_UI_Controller.instance.Set_Popup_Other(Popup_UI_Controller.Popup_Mode_Style.BATTLE_USER_INFO, (int)m_Inflow_Type, Battle_Lobby_User_Index);
		}
		else
		{
			Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE, 0);
		}
	}
}
