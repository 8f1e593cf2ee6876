/*
 * Raises the battle game speed and refreshes the speed button on click, but only after
 * SpeedButton_ClickFlag(true) has enabled it.
 */
using UnityEngine;

public class BattleSpeedClick : MonoBehaviour {

	
	void OnClick()
	{
		// m_bClickFlag starts false, so clicks are ignored until SpeedButton_ClickFlag enables
		// them.
		if( m_bClickFlag )
		{
			Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
			
			BattlePlayerManager.instance.IncreaseGameSpeed();
			BattlePlayerManager.instance.SpeedButtonSetting();
		}
	}

	public void SpeedButton_ClickFlag( bool Flag )
	{
		m_bClickFlag = Flag;
	}
	
	///private
	private bool m_bClickFlag;
}
