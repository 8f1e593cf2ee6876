/*
 * Runs the options panel: sound and music volume, language, push-notification switches, localized
 * labels and account info. ViewOptionFrame is called when the panel opens. It loads saved volumes
 * and sets the four push checkboxes from its arguments. It also snapshots those flags and the
 * current language code, and the change-check methods later compare the live UI against that
 * snapshot. A master all-push switch, drawn by toggling m_ObjAllPushOn and m_ObjAllPushOff, is
 * kept in step with the checkboxes. The all-push methods send the four checkbox states to
 * ValrefenPushManager after updating it.
 */
using UnityEngine;

public class OptionManager : MonoBehaviour
{
	public GameObject m_ObjOption;
	
	public GameObject   m_objSoundFXVolume;
	public GameObject   m_objMusicVolume;
	public GameObject   m_objLanguage;
	
	
	public GameObject   m_ObjBackBtn;
	public GameObject   m_objCreditBtn;
	public GameObject   m_objResetBtn;
	public GameObject   m_objExitBtn;
		
	/// <summary>
	/// The 1.0 default is kept when no saved value exists under the matching PlayerPrefs key.
	/// </summary>
	float               m_fSoundFXVolume = 1.0f;
	float               m_fMusicVolume = 1.0f;
	public GameObject m_ObjCheckPreset;
	public GameObject m_ObjCheckBattle;
	public GameObject m_ObjFriend;
	public GameObject m_objEtc;
	
	
	public UILabel m_LabelOptionTitle;
	public UILabel m_LabelOptionFX;
	public UILabel m_LabelOptionBGM;
	public UILabel m_LabelOptionPresent;
	public UILabel m_LabelOptionBattle;
	public UILabel m_LabelOptionFriend;
	public UILabel m_LabelOptionEtc;
	public UILabel m_LabelOptionLanguage;
	public UILabel m_LabelOptionMultiLanguage;
	public UILabel m_LabelOptionMultiLanguage_BG;
	public UILabel m_LabelOptionMulti_BG;
	public UILabel  m_LabelOptionMulti;
	public UILabel   m_LabelOptionTerms;
	public UILabel   m_LabelOptionTerms_BG;
	public UILabel   m_LabelOptionCredit;
	public UILabel   m_LabelOptionCredit_BG;
	public UILabel   m_LabelOptionReset;
	public UILabel   m_LabelOptionReset_BG;
	public UILabel   m_LabelOptionExit;
	public UILabel   m_LabelOptionExit_BG;
	public UILabel m_LabelOptionIDTitleText;
	public UILabel m_LabelOptionIDText;
	public UILabel m_LabelOptionVersionText;
	public UILabel m_LabelOptionVersion;	
	public UILabel m_LabelOptionCS;

	/// <summary>
	/// Language code as of the last ViewOptionFrame or GetChangeLanguage call.
	/// </summary>
	int m_iLanguage;
	/// <summary>
	/// Push flags passed to ViewOptionFrame, kept so GetPushChangeCheck can tell whether the user
	/// changed any checkbox.
	/// </summary>
	bool m_OriginalPresentCheck;
	bool m_OriginalBattleCheck;
	bool m_OriginalFriendCheck;
	bool m_OriginalEtcCheck;
	/// <summary>
	/// Language code captured by ViewOptionFrame. Unlike m_iLanguage, it is not refreshed by
	/// GetChangeLanguage.
	/// </summary>
	int m_OiriginalLanguageIdx;

	
	public GameObject m_ObjiOSGameCenter;
	public GameObject m_ObjAndroidGameCenter;
	public GameObject m_ObjHubGameCenter;
	public GameObject m_CheckEffect;
	public GameObject m_CheckBGM;
	public GameObject m_LabelAllPushText;
	public GameObject m_ObjAllPushOn;
	public GameObject m_ObjAllPushOff;
	public GameObject m_ObjSwitchPush;

	/// <summary>
	/// True when any of the four checkboxes differs from the value given to the last
	/// ViewOptionFrame call. False when all four still match.
	/// </summary>
	public bool GetPushChangeCheck(){
		
		if(m_OriginalPresentCheck != m_ObjCheckPreset.GetComponent<UICheckBox_Ex>().GetCheckBox() ||
		   m_OriginalBattleCheck != m_ObjCheckBattle.GetComponent<UICheckBox_Ex>().GetCheckBox() ||
		   m_OriginalFriendCheck != m_ObjFriend.GetComponent<UICheckBox_Ex>().GetCheckBox() ||
		   m_OriginalEtcCheck != m_objEtc.GetComponent<UICheckBox_Ex>().GetCheckBox()){
			
				
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Compares the current language code with the one snapshotted in ViewOptionFrame without
	/// updating the snapshot. It keeps returning true after a change until ViewOptionFrame runs
	/// again.
	/// </summary>
	public bool GetLanguageChangeCheck(){
		
		if(m_OiriginalLanguageIdx != ValrefenModuleManager.instance.CallC2SGetLanguageCode(""))
		{			
			return true;
		}
		return false;
	}
	
	
	/// <summary>
	/// Master switch turned on: all four checkboxes are forced on before their states are read, so
	/// the push manager receives four trues.
	/// </summary>
	public void ActiveAllPush(){	
		m_ObjAllPushOn.SetActive(true);
		m_ObjAllPushOff.SetActive(false);
		ShowPushAllPush();
		ValrefenPushManager.instance.CallDRATADEXPushOptionSetting( m_ObjCheckPreset.GetComponent<UICheckBox_Ex>().GetCheckBox(), 
		                                                     m_ObjCheckBattle.GetComponent<UICheckBox_Ex>().GetCheckBox(), 
		                                                     m_ObjFriend.GetComponent<UICheckBox_Ex>().GetCheckBox(),
		                                                     m_objEtc.GetComponent<UICheckBox_Ex>().GetCheckBox());
	}
	
	/// <summary>
	/// Mirror of ActiveAllPush: all four checkboxes are cleared first, so the push manager receives
	/// four falses.
	/// </summary>
	public void notAactiveAllPush(){
		m_ObjAllPushOn.SetActive(false);
		m_ObjAllPushOff.SetActive(true);
		HidePushAllPush();	
		ValrefenPushManager.instance.CallDRATADEXPushOptionSetting( m_ObjCheckPreset.GetComponent<UICheckBox_Ex>().GetCheckBox(), 
		                                                     m_ObjCheckBattle.GetComponent<UICheckBox_Ex>().GetCheckBox(), 
		                                                     m_ObjFriend.GetComponent<UICheckBox_Ex>().GetCheckBox(),
		                                                     m_objEtc.GetComponent<UICheckBox_Ex>().GetCheckBox());
		
		
	}
	
	/// <summary>
	/// Used when a single checkbox is turned on. If the master switch is off, it turns it on and
	/// sends the states. If the switch is already on, nothing is sent.
	/// </summary>
	public void OptionCheckActiveAllPush(){
		if(!m_ObjAllPushOn.activeSelf){
			m_ObjAllPushOn.SetActive(true);
			m_ObjAllPushOff.SetActive(false);
			
			ValrefenPushManager.instance.CallDRATADEXPushOptionSetting( m_ObjCheckPreset.GetComponent<UICheckBox_Ex>().GetCheckBox(), 
			                                                     m_ObjCheckBattle.GetComponent<UICheckBox_Ex>().GetCheckBox(), 
			                                                     m_ObjFriend.GetComponent<UICheckBox_Ex>().GetCheckBox(),
			                                                     m_objEtc.GetComponent<UICheckBox_Ex>().GetCheckBox());
		}
	}
	
	/// <summary>
	/// Used when a checkbox is turned off. Only when none of the four is checked does it switch the
	/// master off and send the states. While any remains checked, nothing happens.
	/// </summary>
	public void OptionCheckNotActiveAllPush(){
		if(!GetAllPushCheck()){
			m_ObjAllPushOn.SetActive(false);
			m_ObjAllPushOff.SetActive(true);
			
			ValrefenPushManager.instance.CallDRATADEXPushOptionSetting( m_ObjCheckPreset.GetComponent<UICheckBox_Ex>().GetCheckBox(), 
			                                                     m_ObjCheckBattle.GetComponent<UICheckBox_Ex>().GetCheckBox(), 
			                                                     m_ObjFriend.GetComponent<UICheckBox_Ex>().GetCheckBox(),
			                                                     m_objEtc.GetComponent<UICheckBox_Ex>().GetCheckBox());
		}
	}
	
	public void ShowPushAllPush(){
		m_ObjCheckPreset.GetComponent<UICheckBox_Ex>().SetCheckBox(true);
		m_ObjCheckBattle.GetComponent<UICheckBox_Ex>().SetCheckBox(true);
		m_ObjFriend.GetComponent<UICheckBox_Ex>().SetCheckBox(true);
		m_objEtc.GetComponent<UICheckBox_Ex>().SetCheckBox(true);
	}
	
	public void HidePushAllPush(){
		m_ObjCheckPreset.GetComponent<UICheckBox_Ex>().SetCheckBox(false);
		m_ObjCheckBattle.GetComponent<UICheckBox_Ex>().SetCheckBox(false);
		m_ObjFriend.GetComponent<UICheckBox_Ex>().SetCheckBox(false);
		m_objEtc.GetComponent<UICheckBox_Ex>().SetCheckBox(false);
	}
	
	/// <summary>
	/// True if at least one checkbox is checked: only Etc checked gives true, none checked gives
	/// false.
	/// </summary>
	public bool GetAllPushCheck(){
		if(m_ObjCheckPreset.GetComponent<UICheckBox_Ex>().GetCheckBox() == true
		   || m_ObjCheckBattle.GetComponent<UICheckBox_Ex>().GetCheckBox() == true
		   || m_ObjFriend.GetComponent<UICheckBox_Ex>().GetCheckBox() == true
		   || m_objEtc.GetComponent<UICheckBox_Ex>().GetCheckBox() == true){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Reports the master switch from the on-object's own active flag, not from the checkboxes.
	/// </summary>
	public bool GetActiveAllPush(){
		return m_ObjAllPushOn.activeSelf;
	}
	
	/// <summary>
	/// Saves under the key that ViewOptionFrame reads back, applies the level to the effect sound
	/// manager and caches it.
	/// </summary>
	void SetSoundFXVolume(float fValue)
	{
		PlayerPrefs.SetFloat("SoundFXVolume", fValue);
		Sound_Effect_Manager_fix.instance.Set_Sound_Volume(fValue);
		this.m_fSoundFXVolume = fValue;
	
	}
	
	/// <summary>
	/// Same pattern as SetSoundFXVolume, for background music.
	/// </summary>
	void SetMusicVolume(float fValue)
	{
		PlayerPrefs.SetFloat("MusicVolume", fValue);
		Sound_BGM_Manager_fix.instance.Set_Sound_Volume(fValue);
		this.m_fMusicVolume = fValue;
	}
	
	/// <summary>
	/// The four flags set both the checkboxes and the snapshot that GetPushChangeCheck compares
	/// against.
	/// </summary>
	public void ViewOptionFrame(bool Gift, bool Battle, bool Friend, bool Etc)
	{

		
		m_iLanguage = ValrefenModuleManager.instance.CallC2SGetLanguageCode("");
		
		
		// Without a saved key the field keeps its current value, which is 1.0 on first open.
		if(PlayerPrefs.HasKey("SoundFXVolume") == true)
		{
			m_fSoundFXVolume = PlayerPrefs.GetFloat("SoundFXVolume");
		}
		
		if(PlayerPrefs.HasKey("MusicVolume") == true)
		{
			m_fMusicVolume = PlayerPrefs.GetFloat("MusicVolume");
		}

		m_objSoundFXVolume.GetComponent<UISlider>().sliderValue = m_fSoundFXVolume;
		m_objMusicVolume.GetComponent<UISlider>().sliderValue = m_fMusicVolume;


		m_objLanguage.GetComponent<Language_Button>().SetLanguageIdx(m_iLanguage);


		m_OriginalPresentCheck = Gift;
		m_OriginalBattleCheck = Battle;
		m_OriginalFriendCheck = Friend;
		m_OriginalEtcCheck = Etc;
		
		m_ObjCheckPreset.GetComponent<UICheckBox_Ex>().SetCheckBox(Gift);
		m_ObjCheckBattle.GetComponent<UICheckBox_Ex>().SetCheckBox(Battle);		
		m_ObjFriend.GetComponent<UICheckBox_Ex>().SetCheckBox(Friend);
		m_objEtc.GetComponent<UICheckBox_Ex>().SetCheckBox(Etc);
		
		// The master switch shows on if any flag is true; for example, Gift false and Battle true
		// gives on. No push settings are sent from here.
		if(GetAllPushCheck()){
			m_ObjAllPushOn.SetActive(true);
			m_ObjAllPushOff.SetActive(false);
		}else {
			m_ObjAllPushOn.SetActive(false);
			m_ObjAllPushOff.SetActive(true);
		}
		// Snapshot taken from the same code read at the top of the method, after the language
		// button has been set.
		m_OiriginalLanguageIdx = m_iLanguage;

		// Each _BG label gets the same key as its foreground label.
		LocalizeManager.instance.SetLocalTextKey(m_LabelOptionTitle,String_Define.T_String.TB_OPTION_TEXT);
		LocalizeManager.instance.SetLocalTextKey(m_LabelOptionFX,String_Define.T_String.TB_OPTION_FX_TEXT);
		LocalizeManager.instance.SetLocalTextKey(m_LabelOptionBGM,String_Define.T_String.TB_OPTION_BGM_TEXT);
		LocalizeManager.instance.SetLocalTextKey(m_LabelOptionPresent,String_Define.T_String.TB_OPTION_PRESENT_TEXT);
		LocalizeManager.instance.SetLocalTextKey(m_LabelOptionBattle,String_Define.T_String.TB_OPTION_BATTLE_TEXT);
		LocalizeManager.instance.SetLocalTextKey(m_LabelOptionEtc,String_Define.T_String.TB_OPTION_ETC_TEXT);
		LocalizeManager.instance.SetLocalTextKey(m_LabelOptionLanguage,String_Define.T_String.TB_OPTION_LANGUAGE_TEXT);
		LocalizeManager.instance.SetLocalTextKey(m_LabelOptionMultiLanguage,String_Define.T_String.TB_OPTION_KOREAN_TEXT);
		LocalizeManager.instance.SetLocalTextKey(m_LabelOptionMultiLanguage_BG,String_Define.T_String.TB_OPTION_KOREAN_TEXT);
		LocalizeManager.instance.SetLocalTextKey(m_LabelOptionTerms,String_Define.T_String.TB_OPTION_TERMS_TEXT);
		LocalizeManager.instance.SetLocalTextKey(m_LabelOptionTerms_BG,String_Define.T_String.TB_OPTION_TERMS_TEXT);
		LocalizeManager.instance.SetLocalTextKey(m_LabelOptionCredit,String_Define.T_String.TB_OPTION_CREDIT_TEXT);
		LocalizeManager.instance.SetLocalTextKey(m_LabelOptionCredit_BG,String_Define.T_String.TB_OPTION_CREDIT_TEXT);
		LocalizeManager.instance.SetLocalTextKey(m_LabelOptionReset,String_Define.T_String.TB_OPTION_RESET_TITLE_TEXT);
		LocalizeManager.instance.SetLocalTextKey(m_LabelOptionReset_BG,String_Define.T_String.TB_OPTION_RESET_TITLE_TEXT);
		LocalizeManager.instance.SetLocalTextKey(m_LabelOptionExit,String_Define.T_String.TB_OPTION_EXIT);
		LocalizeManager.instance.SetLocalTextKey(m_LabelOptionExit_BG,String_Define.T_String.TB_OPTION_EXIT);
		LocalizeManager.instance.SetLocalTextKey(m_LabelOptionFriend,String_Define.T_String.TB_OPTION_FRIEND_TEXT);
		LocalizeManager.instance.SetLocalTextKey(m_LabelOptionCS,String_Define.T_String.TB_OPTIOB_CS_TEXT);

				
		LocalizeManager.instance.SetLocalTextKey(m_LabelAllPushText,String_Define.T_String.TB_OPRION_PUSHALL_TEXT);

		
		// When a game center is available, the iOS object and game-center text are shown.
		// Otherwise the hub object and more-games text are shown. The Android object is hidden in
		// both cases.
		if(ModuleManager.instance.GetPossibleGameCenter()){
			m_ObjiOSGameCenter.SetActive(true);
			m_ObjAndroidGameCenter.SetActive(false);
			m_ObjHubGameCenter.SetActive(false);
			
			LocalizeManager.instance.SetLocalTextKey(m_LabelOptionMulti,String_Define.T_String.TB_OPTION_GAMCENTER_TEXT);
			LocalizeManager.instance.SetLocalTextKey(m_LabelOptionMulti_BG,String_Define.T_String.TB_OPTION_GAMCENTER_TEXT);
		}else{
			m_ObjiOSGameCenter.SetActive(false);
			m_ObjAndroidGameCenter.SetActive(false);
			m_ObjHubGameCenter.SetActive(true);
			
			
			LocalizeManager.instance.SetLocalTextKey(m_LabelOptionMulti,String_Define.T_String.TB_OPTION_MOREGAMES_TEXT);
			LocalizeManager.instance.SetLocalTextKey(m_LabelOptionMulti_BG,String_Define.T_String.TB_OPTION_MOREGAMES_TEXT);
		}
				
		// The back and exit buttons are handed the panel root object.
		m_ObjBackBtn.GetComponent<Option_Out_Button>().SetOptionFrame(m_ObjOption);
		m_objExitBtn.GetComponent<Exit_Button>().SetOptionFrame(m_ObjOption);
		
		// ID and version come from the hub and setting managers; only the prefixes are fixed text.
		m_LabelOptionIDTitleText.text = "ID : ";
		m_LabelOptionIDText.text = C2SHub2Manager.instance.GetHubUserID();
		
		m_LabelOptionVersionText.text = "Ver. ";
		m_LabelOptionVersion.text = SettingManager.instance.GetReleaseVersion(); 


	}

	
	/// <summary>
	/// Unlike GetLanguageChangeCheck, this updates m_iLanguage when the code differs, so a second
	/// call with no further change returns false.
	/// </summary>
	public bool GetChangeLanguage()
	{
		if(m_iLanguage != ValrefenModuleManager.instance.CallC2SGetLanguageCode(""))
		{			
			m_iLanguage = ValrefenModuleManager.instance.CallC2SGetLanguageCode("");
			return true;
		}	
		
		
		return false;
		
	}
}
