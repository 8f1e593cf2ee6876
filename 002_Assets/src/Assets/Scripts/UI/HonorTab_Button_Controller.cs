/*
 * Handles the honor screen's two tab kinds, both with the same click sound. The trophy tab resets
 * the scroll and sets up the trophy shop buttons. Any other tab value sends a rank-reward request
 * instead.
 */
using UnityEngine;

public class HonorTab_Button_Controller : MonoBehaviour 
{
	public Game_Ui_Controller.TROPHY_TAB TabNumber;

	void OnClick()
	{	
		// Only TROPHY_TAB takes the local path; every other TROPHY_TAB value falls to the network
		// request below.
		if( TabNumber == Game_Ui_Controller.TROPHY_TAB.TROPHY_TAB )
		{
			Sound_Effect_Manager_fix.instance.SetEffectandPlay( Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_CATEGORYCLICK , 
				                        			 			Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL );			
			
			Game_Ui_Controller.instance.In_ScrollReset();
			
			Game_Ui_Controller.instance.Set_TrophyShop_Button_Setting( TabNumber ); 
		}
		else
		{
			Sound_Effect_Manager_fix.instance.SetEffectandPlay( Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_CATEGORYCLICK , 
				                        			 			Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL );					
			
			// No scroll reset or button setup happens on this path.
			Come_In_Rank_Reward_Packet.instance.ComeInRankRwardSendMessage( false );
		}
	}
}
