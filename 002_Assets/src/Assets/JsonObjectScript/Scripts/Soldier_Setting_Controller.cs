/*
 * Click handler for an arena opponent entry. Entry is allowed when mana covers the arena table's
 * mana cost or a view arena coupon is held; then the arena id, arena cost and enemy user id are
 * loaded into Popup_UI_Controller, the enemy is stored in FriendManager, and a friend list packet
 * is sent. Otherwise an ENERGY_SHORTAGE popup opens. SetArenaInfo and SetEnemyUserInfo must be
 * called first.
 */
using UnityEngine;

public class Soldier_Setting_Controller : MonoBehaviour 
{
	private int m_ArenaID = 0;
	private ArmyManager.EnemyDto m_stEnemyUserInfo = new ArmyManager.EnemyDto();
	
	private void OnClick()
	{
        int mana = Game_Ui_Controller.instance.GetMana();
        ArenaTable _ArenaTable = TableManager.instance.GetArenaTableOnStaticID(m_ArenaID);
		int viewarenacoupon = RankingManager.instance.GetViewArenaCoupon();

        if (mana >= _ArenaTable.iManaCost || viewarenacoupon > 0)
        {
            Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, 
                    Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

			int _ArenaCost = ArmyManager.instance.GetArenaCost(m_ArenaID);
			Popup_UI_Controller.instance.SetStaticNumber(m_ArenaID);
			Popup_UI_Controller.instance.SetSecondStaticNumber(_ArenaCost);
			Popup_UI_Controller.instance.SetlongStaticNumber(m_stEnemyUserInfo.iEnemyUserId);
			FriendManager.instance.SetEnemyUserInfo(m_stEnemyUserInfo);

			FriendListPacket.instance.FriendListPacketSendMessage(true);
        }
        else
        {
			Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.ENERGY_SHORTAGE, 0);
        }
     }

	public void SetEnemyUserInfo(ArmyManager.EnemyDto stEnemyUserInfo)
	{
		m_stEnemyUserInfo = stEnemyUserInfo;
	}
	
	public void SetArenaInfo(int ArenaID)
	{
		m_ArenaID = ArenaID;
	}
}
