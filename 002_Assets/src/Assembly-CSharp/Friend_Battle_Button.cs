/*
 * Starts a battle against a friend, but first checks whether item or unit storage is at its
 * maximum. If either is full, it tears down the friend screen, moves the bars away and shows the
 * matching limit popup instead. Otherwise, and only when the flag set through
 * Friend_Send_Battle_Flag is true, it stores the friend as the battle enemy and requests the
 * friend list with true.
 */
using UnityEngine;

public class Friend_Battle_Button : MonoBehaviour {
	private FriendManager.FriendDto m_FriendInfo;
	private bool bPush_flag = false;
	public Friend_Battle_Button() {
	}
	
	void OnClick() {
		// The max checks are reset and then recomputed before they are read.
		ModuleManager.instance.InitItemMaxCheck();
		ModuleManager.instance.ItemUnitMaxCheck(null);
		if(ModuleManager.instance.CheckItemMax() || ModuleManager.instance.CheckUnitMax()) {
			AndroidBackBtnManager.instance.SetBtnIdxInit();
			Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL,Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
			Ui_Link.instance.Destroy_Card();
			Total_Scroll_Manager.instance.Destroy_Card();
			FriendManager.instance.SetFriendListClear();
			MailManager.instance.MailClear();
			// State is set to NORMAL and then to NORMAL_POPUP; the last call is what remains.
			GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
			Game_Ui_Controller.instance.MainBar_Down_Button();
			Game_Ui_Controller.instance.TopBar_Up_Button();
			Game_Ui_Controller.instance.LMainBar_Hide();
			GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);
			// The item limit takes precedence: when both are full, only the item popup is shown.
			if(ModuleManager.instance.CheckItemMax()) {
				Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.ITEM_LIMIT_SLOT);
			}else if(ModuleManager.instance.CheckUnitMax()) {
				Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.UNIT_LIMIT_SLOT);
			}
		}else {
			// With the flag false, a click that passes the limit checks does nothing.
			if(bPush_flag) {
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_FRIEND_BATTLE);
				// Only id, nickname, level, inflow type and hub uid are copied from the friend
				// record into the enemy record.
				ArmyManager.EnemyDto BattleEnemy = new ArmyManager.EnemyDto();
				BattleEnemy.iEnemyUserId = m_FriendInfo.iUserId;
				BattleEnemy.szNickname = m_FriendInfo.szNickname;
				BattleEnemy.iUserLevel = m_FriendInfo.iUserLevel;
				BattleEnemy.iInflowType = m_FriendInfo.iInflowType;
				BattleEnemy.hub_uid = m_FriendInfo.hub_uid;
				FriendManager.instance.SetEnemyUserInfo(BattleEnemy);
				FriendListPacket.instance.FriendListPacketSendMessage(true);
			}
		}
	} 
	public void FriendInfoSetting(FriendManager.FriendDto friend_info) {
		m_FriendInfo = friend_info;
	}
	public void Friend_Send_Battle_Flag(bool flag) {
		bPush_flag = flag;
	}
	public bool Get_Send_Battle_Flag() {
		return bPush_flag;
	}
}
