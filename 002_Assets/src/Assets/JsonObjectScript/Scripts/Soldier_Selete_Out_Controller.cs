/*
 * Click handler for an equipped slot that hands its unit back to Total_Scroll_Manager with a false
 * flag. A UNIT slot calls Set_Setting_Equip_Unit; an ARENA_ALLIANCE_HERO slot wraps the unit and
 * ally user id in a friend info record for Set_Arena_Friend_Setting. HERO and ALLIANCE_HERO slots
 * only play the sound.
 */
using UnityEngine;

public class Soldier_Selete_Out_Controller : MonoBehaviour 
{
	/// <summary>
	/// Public, so it can be set per slot in the inspector; picks which branch OnClick takes.
	/// </summary>
	public SOIDER_EQUIP_TYPE m_SoiderType = SOIDER_EQUIP_TYPE.HERO;
	private Total_Scroll_Manager.EquipUnitSlot m_UnitInfo = new Total_Scroll_Manager.EquipUnitSlot();

	public enum SOIDER_EQUIP_TYPE
	{
		HERO = 0,
		UNIT = 1,
		ALLIANCE_HERO = 2,
		ARENA_ALLIANCE_HERO = 3
	}

	private void OnClick()
	{
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, 
                Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		// A static id above 0 is required, so zero or negative ids do nothing beyond the sound.
		if (m_SoiderType == SOIDER_EQUIP_TYPE.UNIT && m_UnitInfo.UnitInfo.iStaticUnitId > 0)
		{
			Total_Scroll_Manager.instance.Set_Setting_Equip_Unit(m_UnitInfo.UnitInfo,false);
		}

		if (m_SoiderType == SOIDER_EQUIP_TYPE.ARENA_ALLIANCE_HERO && m_UnitInfo.UnitInfo.iStaticUnitId > 0)
		{
			FriendManager.TotalFriendHeroInfo _FriendInfo = new FriendManager.TotalFriendHeroInfo();
			// The stored ally type integer is cast to UNIT_ALLY_TYPE; only FRIEND and ADVENTURE
			// fill a list entry, any other value sends nothing.
			_FriendInfo.m_Unit_Type = (ArmyManager.UNIT_ALLY_TYPE)m_UnitInfo.iAlliesUserType;
			if(_FriendInfo.m_Unit_Type == ArmyManager.UNIT_ALLY_TYPE.FRIEND) 
			{
				_FriendInfo.m_FriendList.unit = m_UnitInfo.UnitInfo;
				_FriendInfo.m_FriendList.iUserId = m_UnitInfo.lAllies_User_Id;
				Total_Scroll_Manager.instance.Set_Arena_Friend_Setting(_FriendInfo,false);
			}
			else if (_FriendInfo.m_Unit_Type == ArmyManager.UNIT_ALLY_TYPE.ADVENTURE) 
			{
				_FriendInfo.m_AdventurerList.unit = m_UnitInfo.UnitInfo;
				_FriendInfo.m_AdventurerList.iUserId = m_UnitInfo.lAllies_User_Id;
				Total_Scroll_Manager.instance.Set_Arena_Friend_Setting(_FriendInfo,false);
			}
		}
	}

	public void Setting_UnitInfo(Total_Scroll_Manager.EquipUnitSlot UnitInfo)
	{
		m_UnitInfo = UnitInfo;
	}
}
