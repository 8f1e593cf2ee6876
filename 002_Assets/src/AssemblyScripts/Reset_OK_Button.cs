/*
 * Confirms an account reset once the typed text is WIZARD in any letter case. It resets push
 * options and tables. A coroutine then logs in again by the route the settings select, waits for
 * the reply, sends the reset request, waits again and reloads scene index 3.
 */
using UnityEngine;
using System.Collections;

public class Reset_OK_Button : MonoBehaviour {

	public UILabel m_Wizard_Text;
	
	void OnClick(){
		string TextCheck = m_Wizard_Text.text;
		// ToUpper makes the match case-insensitive, so "wizard" and "Wizard" both pass. Any other
		// text only plays the warning sound.
		if(TextCheck.ToUpper() == "WIZARD"){
			Sound_Effect_Manager_fix.instance.SetEffectandPlay (
					Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONOK, 
					Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);		
			
			//게임 시작 대기 상태로 전환
			ValrefenPushManager.instance.CallSetPushOptionReset();
			GameLoopManager.instance.SetGameState(GameLoopManager.INIT_STEP.GAME_START_WAIT);
			TableManager.instance.ReLoadGameTable();
			ValrefenPushManager.instance.SetResetCheckCancel(false);
			// The coroutine is started by its name as a string, so renaming ResetAccountSchedule
			// would stop it from starting without a compile error.
			StartCoroutine("ResetAccountSchedule");			
		}else{
			Sound_Effect_Manager_fix.instance.SetEffectandPlay (
					Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_WARNING, 
					Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		}
	}	
	
	private IEnumerator ResetAccountSchedule(){
		SysComManager.instance.ViewDelayFrame("ResetAccountSchedule");
		
		//소셜SDK 사용 유무
		if(SettingManager.instance.m_eDRATADEXHub == SettingManager.SWITCH.ON){			
			if(C2SHub2Manager.instance.IsGuest()){
				//게스트라면 게스트 로그를 보내고				
		    	Hub2GuestLoginPacket.instance.CheckHub2GuestLoginPacketSendMessage();
				while(!Hub2GuestLoginPacket.instance.GetReceiveSuccessFlag()) yield return null;
			}
			else{
				//일반 유저면 휴스 로그인 패킷을 날려
		    	Hub2LoginPacket.instance.CheckHub2LoginPacketSendMessage();
				
				//유저 데이타가 등록이 완전히 끝날때까지 대기하고
				while(!Hub2LoginPacket.instance.GetReceiveSuccessFlag()) yield return null;
			}
		//소셜SDK 사용 여부
		}
		else{
			if(SettingManager.instance.m_eDRATADEXPassID == SettingManager.C2SHUB_PASS_ID.NONE){
				EmulatorLoginPacket.instance.CheckEmulatorLoginPacketSendMessage(SettingManager.instance.m_strTestUDID);
				
				//유저 데이타가 등록이 완전히 끝날때까지 대기하고
				while(!EmulatorLoginPacket.instance.GetReceiveSuccessFlag()) yield return null;
			}else{
				// The pass ID enum value, cast to int, indexes m_lHubUid to pick the hub UID sent.
				PassHubLoginPacket.instance.CheckPassHubLoginPacketSendMessage(
						SettingManager.instance.m_lHubUid[(int)SettingManager.instance.m_eDRATADEXPassID], 0, "0");
				
				//유저 데이타가 등록이 완전히 끝날때까지 대기하고
				while(!PassHubLoginPacket.instance.GetReceiveSuccessFlag()) yield return null;
			}
		}
				
		// The reset request is sent only after a login reply has arrived. Like the login waits,
		// its loop yields one frame at a time with no timeout.
		ResetAccountPacket.instance.ResetAccountPacketSendMessage();
		while(!ResetAccountPacket.instance.GetReceiveSuccessFlag()) yield return null;
		
		SysComManager.instance.HideDelayFrame(null);
		GameLoopManager.instance.SetGameLoadedFlag(false);
		Application.LoadLevel(3);
		NetProcManager.instance.setInit();
	}
}
