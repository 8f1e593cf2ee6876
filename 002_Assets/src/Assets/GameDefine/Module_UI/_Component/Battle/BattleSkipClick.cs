using UnityEngine;
using System.Collections;

public class BattleSkipClick : MonoBehaviour {
	
	/// <summary>
	/// Seconds the boost tip stays visible before HideBattleBoostTip hides it.
	/// </summary>
	private const float HideTime = 2.5f;
	
	/// public variable - prefab
	public GameObject objBlackOnOff;
	public GameObject objTip;
	public GameObject objTipText;
	
	/// bool private
	private bool m_bBtnCheck;
	


	void Awake()
	{
		// The tip starts hidden and is only shown when a click finds no boost in use.
		objTip.SetActive(false);
	}
	
	void OnClick()
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		/// 스토리가 플레이 중이 아니라면...
		if( !StoryManager.instance.GetStoryPlay() )
		{
			
		/// 부스트 아이템 사용 유무
		if( Boost_Item_Manager.instance.GetUseBoostCheck() ){	
			objTip.SetActive(false);
			Boost_Item_Manager.instance.UseBoostItemSwitch();
			
			/// 사용 유무에 따라 부스트 아이템 적용 및 통신처리
			BattlePlayerManager.instance.SetBattleBoostSetting();		
		} else {
			
			/// 버튼을 반복적으로 누를 수 없도록 한다
			if( !m_bBtnCheck ) {
				// Stays set until HideBattleBoostTip clears it, so repeated clicks within HideTime
				// start no extra coroutine.
				m_bBtnCheck = true;
				objTip.SetActive(true);
				LocalizeManager.instance.SetLocalTextKey(objTipText.gameObject, String_Define.T_String.TB_BATTLE_BOOST_ITEM_TIP);
				StartCoroutine("HideBattleBoostTip");
			}	
		}
		}
	}
	
	IEnumerator HideBattleBoostTip()
	{
		yield return new WaitForSeconds(HideTime);
		objTip.SetActive(false);
		m_bBtnCheck = false;
	}
}
