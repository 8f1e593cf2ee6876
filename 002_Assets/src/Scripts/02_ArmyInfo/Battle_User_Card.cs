/*
 * Fills one arena opponent card from a Battle_Enemy_Info entry. It sets the picture, flag,
 * nickname, power and HP, and the cost to reveal hidden stats. It also passes on the data the lock
 * frame and battle button need.
 */
using UnityEngine;

public class Battle_User_Card : MonoBehaviour {

	public GameObject m_User_Img;
	public GameObject m_User_Flag;
	public GameObject m_User_Name;

	public GameObject m_User_Info_Lock_Frame;
	public GameObject	m_User_Info_Lock_Info_Text;
	public GameObject m_User_Info_Lock_Coin_Text;

	public GameObject m_User_Info_View_Frame;
	public GameObject m_User_Info_View_Attack_Text;
	public GameObject m_User_Info_View_Attack_Value_Text;
	public GameObject m_User_Info_View_Hp_Text;
	public GameObject m_User_Info_View_Hp_Value_Text;
	public GameObject m_User_Battle_Button;

	/// <summary>
	/// ArenaID defaults to 0 and is passed unchanged to both the lock frame's search component and
	/// the battle button.
	/// </summary>
	public	void	Set_Battle_User_Card(ArmyManager.Battle_Enemy_Info stEnemyInfo, int ArenaID = 0)
	{
		ImageStreamManager.instance.SetFriendImage(m_User_Img, stEnemyInfo.EnemyInfo.hub_uid, (int)stEnemyInfo.EnemyInfo.iInflowType);

		ImageStreamManager.instance.SetFlagImage(m_User_Flag, stEnemyInfo.EnemyInfo.szCountry);

		m_User_Name.GetComponent<UILabel>().text = stEnemyInfo.EnemyInfo.szNickname;
		LocalizeManager.instance.SetLaocalizeFont(m_User_Name);

		// The reveal cost uses the local player's level, not the opponent's. Level 12 with an
		// m_iOpenUserCoin of 100 shows 1200.
		int	UnLockGem	= SettingManager.instance.m_iOpenUserCoin;
        m_User_Info_Lock_Coin_Text.GetComponent<UILabel>().text = (UserManager.instance.UserInfoValue.iUserLevel * UnLockGem).ToString();

        // Power and HP labels are filled regardless of bInfoOpen.
        m_User_Info_View_Attack_Value_Text.GetComponent<UILabel>().text = stEnemyInfo.iPower.ToString();
        m_User_Info_View_Hp_Value_Text.GetComponent<UILabel>().text = stEnemyInfo.iHp.ToString();
		
		// The lock frame's search component receives the opponent's inflow type, user id and arena
		// id.
		m_User_Info_Lock_Frame.GetComponent<BattleUserInfoSearch>().SetBattleInflowType((NetProcManager.INFLOW_TYPE)stEnemyInfo.EnemyInfo.iInflowType);

		m_User_Info_Lock_Frame.GetComponent<BattleUserInfoSearch>().SetBattleLobbyUserIndex(stEnemyInfo.EnemyInfo.iEnemyUserId);
		m_User_Info_Lock_Frame.GetComponent<BattleUserInfoSearch>().SetArenaID(ArenaID);

        LocalizeManager.instance.SetLocalTextKey(m_User_Info_View_Attack_Text.gameObject, String_Define.T_String.TB_ITEM_OPTION_ATTACK);
        LocalizeManager.instance.SetLocalTextKey(m_User_Info_View_Hp_Text.gameObject, String_Define.T_String.TB_ITEM_OPTION_HP);
		LocalizeManager.instance.SetLocalTextKey(m_User_Info_Lock_Info_Text.gameObject, String_Define.T_String.TB_ARENA_VIEW_INFO);

		// bInfoOpen shows exactly one of the two frames: the stats view when true, or the lock
		// frame with its cost when false.
		if (stEnemyInfo.bInfoOpen) 
		{
			m_User_Info_Lock_Frame.gameObject.SetActive(false);
			m_User_Info_View_Frame.gameObject.SetActive(true);
		}
		else
		{
			m_User_Info_Lock_Frame.gameObject.SetActive(true);
			m_User_Info_View_Frame.gameObject.SetActive(false);
		}
			
		m_User_Battle_Button.GetComponent<Soldier_Setting_Controller>().SetEnemyUserInfo(stEnemyInfo.EnemyInfo);
		m_User_Battle_Button.GetComponent<Soldier_Setting_Controller>().SetArenaInfo(ArenaID);

	}
}
