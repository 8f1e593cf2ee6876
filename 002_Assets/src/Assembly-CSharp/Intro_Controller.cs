/*
 * Runs the intro as a coroutine and can first swap the title for the logo for a set time. It then
 * sends a version check and polls once per frame until the reply arrives. Depending on the reply
 * it shows the update UI, or continues with either a local start or the CDN download.
 */
using UnityEngine;
using System.Collections;

public class Intro_Controller : MonoBehaviour {
	public GameObject m_ObjNewVersionUI;
	
	void Start () {
		// Called with zero time and false, so the logo phase is skipped.
		StartCoroutine(TitleControlSchedule(0.0f, false));
	}
	
	IEnumerator TitleControlSchedule(float fTime, bool bTitleDelay)
	{
		if (bTitleDelay) {
			IntroManager.instance.m_objMain_title.SetActive(false);
			IntroManager.instance.m_objLogo_Galrarex.SetActive(true);
			yield return new WaitForSeconds(fTime);
			IntroManager.instance.m_objMain_title.SetActive(true);
			IntroManager.instance.m_objLogo_Galrarex.SetActive(false);
		}
		CheckVerPacket.instance.CheckVerPacketSendMessage();
		// Yields one frame per pass until the packet reports a received reply.
		while(!CheckVerPacket.instance.GetReceiveSuccessFlag()) {
			yield return null;
		}
		
		if(CheckVerPacket.instance.GetNeedUpdateFlag() == true) {
			m_ObjNewVersionUI.SetActive(true);
		}
		else {
			if (SettingManager.instance.m_eAllowCDN == SettingManager.SWITCH.OFF)
			{
				StartGame();
			}
			else	// CDN 게임 다운로드 시작
			{
				CDNManager.instance.StartCDNGame();
			}
		}
	}

	void StartGame() {
		SysComManager.instance.ViewDelayFrame("Intro_Controller.Start()");
		LocalizeManager.instance.LoadFontResource();
		
		// Loads the scene at build index 1 additively, so this scene's objects stay loaded.
		Application.LoadLevelAdditive(1);
	}
}
