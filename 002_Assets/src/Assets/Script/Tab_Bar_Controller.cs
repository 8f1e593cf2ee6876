/*
 * Holds a friend's hero info and an equip flag; on click it plays the menu sound and passes both
 * to the scroll manager's arena friend setting. The flag starts false until Setting_Equip_Flag
 * changes it.
 */
using UnityEngine;

public class Friend_Arena_Equip_Controller : MonoBehaviour
{
	
	//static AI 정보
	FriendManager.TotalFriendHeroInfo m_Friend_Hero_Info = new FriendManager.TotalFriendHeroInfo();
	private bool bFriend_Equip = false;
	void OnClick()
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, 
				Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		
		Total_Scroll_Manager.instance.Set_Arena_Friend_Setting(m_Friend_Hero_Info, bFriend_Equip);
	}
	
	public void SetTotalUnitInfo(FriendManager.TotalFriendHeroInfo HeroInfo)
	{
		m_Friend_Hero_Info = HeroInfo;
	}
	
	public FriendManager.TotalFriendHeroInfo GetTotalFriendHeroInfo()
	{
		return (m_Friend_Hero_Info);
	}
	
	public void Setting_Equip_Flag(bool flag)
	{
		bFriend_Equip = flag;
	}
}
