/*
 * Sends a notice request with the fixed code "KR", then calls the main title controller's Notice.
 */
using UnityEngine;


public class Notice_Button_Controller : MonoBehaviour {
	void OnClick (){
		Sound_Effect_Manager_fix.instance.SetEffectandPlay (
				Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_NORAMLOPEN, 
				Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);	
		
		NoticePacket.instance.NoticePacketSendMessage("KR");
		MainTitle_Controller.instance.Notice();
	}
}
