/*
 * Drives the title and login screens by turning frames on and off, and is reached through a lazily
 * found or created singleton. On start it may add a title image. A coroutine then shows the
 * background, plays the title music and shows the notice frame. Login outcomes arrive through
 * public methods that each hide one frame and show the next, ending on the start frame with the
 * grade badge set by system language. The exit path instantiates a prefab and keeps both created
 * objects so they can be destroyed together.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainTitle_Controller : MonoBehaviour {
	
	/// <summary>
	/// Cached instance, cleared in OnApplicationQuit.
	/// </summary>
	private static MainTitle_Controller s_Instance = null;
	public static MainTitle_Controller instance
	{
		get
		{
			// An existing component in the scene is searched for first; a new GameObject holding
			// one is created only when none is found.
			if(s_Instance == null) {
				s_Instance = FindObjectOfType(typeof(MainTitle_Controller)) as MainTitle_Controller;
				if(s_Instance == null) {
					GameObject go = new GameObject("MainTitle_Controller");
					s_Instance = go.AddComponent( typeof ( MainTitle_Controller ) ) as MainTitle_Controller;
				}
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit() {
		s_Instance = null;
	}

	private float wait_time;

	public GameObject BackGroundImage;
	public GameObject m_Galrarex_Logo;
	public GameObject m_Start_Frame;
	public UILabel m_Start_ID;
	public GameObject m_DownLoad_Frame;

	public GameObject m_Login_Frame;
	public GameObject m_Galrarex_Hub_Frame;
	public GameObject m_Guest_Login_Frame;
	public GameObject m_ID_PW_Frame;
	public UILabel m_ID_Text;
	public UILabel m_PW_Text;
	public GameObject m_Notice_Frame;
	public UILabel m_Notice_Date;
	public UILabel m_Notice_Text;
	public GameObject m_Option_Frame;
	public UISlider m_Effect_Sound;
	public UISlider m_BGM_Sound;
	public GameObject m_Credit_Frame;
	public GameObject m_Reset_Frame;
	public GameObject m_Reset_1;
	public GameObject m_Reset_2;

	public GameObject m_PopOther;
	public GameObject m_KoreaGrade;

	/// <summary>
	/// Holds the objects GameExitPopup creates so DestoryGameExitPopup can destroy them.
	/// </summary>
	ArrayList m_PopupArray = new ArrayList();

	/// <summary>
	/// Runs before any Start: clears both notice labels when assigned and resets the game loop's
	/// loaded and social-point flags.
	/// </summary>
	void Awake() {
		if(m_Notice_Date) {
			m_Notice_Date.text = null;
		}
		if(m_Notice_Text) {
			m_Notice_Text.text = null;
		}
		GameLoopManager.instance.SetGameLoadedFlag(false);
		GameLoopManager.instance.SetAccountSocialPoint(false);
	}

	
	void Start () {
		// The title image is added only while the settings flag is false.
		if(SettingManager.instance.GetTitleImageFlag()==false)
			AddTitleImage();
		StartCoroutine("StartLoginProcess");
	}

	void AddTitleImage()
	{
		// The instantiated image is not kept; only the loading bar is hidden.
		GameObject mTitle = Instantiate( Resources.Load("Prefab/UI_Prefrb/01_Main_title/IntroTitleImage"),new Vector3(0.0f,0.0f,0.0001f),Quaternion.Euler(0.0f,0.0f,0.0001f) ) as GameObject;
		IntroManager.instance.m_objLoadingBar.SetActive(false);
	}
	
	void CheckKoreaGrade() {
		// Compares the system language's name, so only Korean shows the grade badge.
		if (Application.systemLanguage.ToString().Equals("Korean")) {
			m_KoreaGrade.gameObject.SetActive(true);
		}
		else {
			m_KoreaGrade.gameObject.SetActive(false);
		}
	}
	
	IEnumerator StartLoginProcess()
	{
		// Waits 0.1 seconds before changing any frame.
		yield return new WaitForSeconds(0.1f);
		
		if(BackGroundImage)
		{
			BackGroundImage.gameObject.SetActiveRecursively(true);
		}
		if(m_Galrarex_Logo)
		{
			m_Galrarex_Logo.gameObject.SetActiveRecursively(false);
		}
		Sound_BGM_Manager_fix.instance.SetBGMandPlay(Sound_BGM_Manager_fix.SOUNDBGMINDEX.BGM_TITLE,Sound_BGM_Manager_fix.SOUNDBGMICHANNELNDEX.MAIN_SOUND_CHANNEL);

		// Notice runs right after the request is sent, so the frame shows whatever notice text the
		// settings hold at that moment.
		NoticePacket.instance.NoticePacketSendMessage("KR");
		instance.Notice();

		// Same language check as CheckKoreaGrade, repeated inline.
		if (Application.systemLanguage.ToString().Equals("Korean")) {
			m_KoreaGrade.gameObject.SetActive(true);
		}
		else {
			m_KoreaGrade.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Builds the exit confirmation: it hides the login frames and instantiates the popup prefab.
	/// The exit child is moved under the alert back frame, then a two-button alert is shown and set
	/// as the back-button parent.
	/// </summary>
	public void GameExitPopup()
	{
		AndroidBackBtnManager.instance.SetTitleExit(true);
		
		m_Login_Frame.gameObject.SetActiveRecursively(false);
		m_ID_PW_Frame.gameObject.SetActiveRecursively(false);
		GameObject m_AlertBackFrame = SysComManager.instance.m_AlertBackFrame;
		GameObject Option_Exit_Popup = Instantiate(m_PopOther,new Vector3(0.0f,0.0f,0.0001f),Quaternion.Euler(0.0f,0.0f,0.0001f)) as GameObject;
		GameObject Exit_Popup = Option_Exit_Popup.GetComponent<PopOtherInfo>().GetPopOtherGameObject(PopOtherInfo.PopOtherInfoIndex.OPTIONEXIT);
		// Setting the parent keeps the world transform, so the local position and scale are copied
		// from the prefab root afterward.
		Exit_Popup.transform.parent = m_AlertBackFrame.transform;
		Exit_Popup.transform.localPosition = Option_Exit_Popup.gameObject.transform.localPosition;
		Exit_Popup.transform.localScale = Option_Exit_Popup.gameObject.transform.localScale;

		SysComManager.instance.ViewAlertFrame(0,SysComManager.ALERTPOPUP_TYPE.ALERTTWOBUTTON,SysComManager.ALERTERROR_TYPE.GAMEEXIT);
		
		AndroidBackBtnManager.instance.SetParentObj(SysComManager.instance.m_AlertFrame);
		
		// The child and the root are both stored, because the child was moved out from under the
		// root and destroying one would leave the other.
		m_PopupArray.Add(Exit_Popup);
		m_PopupArray.Add(Option_Exit_Popup);
	}
	
	public void DestoryGameExitPopup() {
		// Destroy takes effect at the end of the current frame, not immediately.
		foreach(GameObject destroy in m_PopupArray) {
			Destroy(destroy);	
		}
	}
	
	public void Login() {
		m_Login_Frame.gameObject.SetActiveRecursively(false);
		m_ID_PW_Frame.gameObject.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// Called after a successful login: hides the delay and login frames and shows the start frame
	/// with the given id. It then initializes the module and game center managers and resets the
	/// back-button index.
	/// </summary>
	public void Login_Success(string strIdText) {
		SysComManager.instance.HideDelayFrame();
		m_Login_Frame.gameObject.SetActiveRecursively(false);
		m_ID_PW_Frame.gameObject.SetActiveRecursively(false);
		m_Start_Frame.gameObject.SetActive(true);

		CheckKoreaGrade();
		m_Start_ID.text = strIdText;
		
		ModuleManager.instance.MercuryInit();
		ValrefenGameCenterManager.instance.CallC2SGameCenterInit();
		AndroidBackBtnManager.instance.SetBtnIdxInit();
	}

	/// <summary>
	/// Goes back to the login choice and writes the placeholder texts back into the id and password
	/// labels.
	/// </summary>
	public void LoginSelect() {
		SysComManager.instance.HideDelayFrame();
		m_Start_Frame.gameObject.SetActive(false);
		m_Login_Frame.gameObject.SetActiveRecursively(true);
		m_ID_Text.text = "ID";
		m_PW_Text.text = "Password";	
		AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.LOGINSELECT);
	}

	/// <summary>
	/// Shows the hub frame and fills its labels by child name, inserting strUserName into the info
	/// text.
	/// </summary>
	public void ExistUserAccount(string strUserName) {
		m_Login_Frame.gameObject.SetActiveRecursively(false);
		
		m_Galrarex_Hub_Frame.gameObject.SetActiveRecursively(true);
		// With no argument inactive children are skipped; the frame was activated recursively just
		// above, so its labels are found.
		Transform[] AllTransforms = m_Galrarex_Hub_Frame.GetComponentsInChildren<Transform>();
		foreach(Transform child in AllTransforms) {
			if(child.name == "_Title") {
				LocalizeManager.instance.SetLocalTextKey(child.gameObject,String_Define.T_String.TB_POPUP_GALRAREX_HUB_SUBJECT);
			}
			if(child.name == "Label_(info)") {
				LocalizeManager.instance.SetLocalTextKey(child.gameObject,String_Define.T_String.TB_POPUP_GALRAREX_HUB_CONTENTS,strUserName);
			}
		}
	}

	/// <summary>
	/// Same label setup as ExistUserAccount, with an open-popup sound played first.
	/// </summary>
	public void Guest_Login(string strUserName) {
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_NORAMLOPEN,Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		m_Login_Frame.gameObject.SetActiveRecursively(false);
		
		m_Galrarex_Hub_Frame.gameObject.SetActiveRecursively(true);
		Transform[] AllTransforms = m_Galrarex_Hub_Frame.GetComponentsInChildren<Transform>();
		foreach(Transform child in AllTransforms) {
			if(child.name == "_Title") {
				LocalizeManager.instance.SetLocalTextKey(child.gameObject,String_Define.T_String.TB_POPUP_GALRAREX_HUB_SUBJECT);
			}
			if(child.name == "Label_(info)") {
				LocalizeManager.instance.SetLocalTextKey(child.gameObject,String_Define.T_String.TB_POPUP_GALRAREX_HUB_CONTENTS,strUserName);
			}

		}

	}
	//게스트 로그인 버튼
	public void Guest_Login_Open() {
		// Swaps the hub frame for the guest login frame and sets both of its labels by child name.
		m_Galrarex_Hub_Frame.gameObject.SetActiveRecursively(false);
		m_Guest_Login_Frame.gameObject.SetActiveRecursively(true);
		Transform[] AllTransforms = m_Guest_Login_Frame.GetComponentsInChildren<Transform>();
		foreach(Transform child in AllTransforms) {
			if(child.name == "_Title") {
				LocalizeManager.instance.SetLocalTextKey(child.gameObject,String_Define.T_String.TB_POPUP_GUEST_LOGIN_SUBJECT);
			}
			if(child.name == "Label_(info)") {
				LocalizeManager.instance.SetLocalTextKey(child.gameObject,String_Define.T_String.TB_POPUP_GUEST_LOGIN_SUBJECT);
			}
		}
	}

	// 허브 YES 버튼 
	public void Galrarex_Hub_Yes() {
		// Moves from the hub frame to the id and password frame.
		m_Galrarex_Hub_Frame.gameObject.SetActiveRecursively(false);
		m_ID_PW_Frame.gameObject.SetActiveRecursively(true);
	}
	//게스트 로그인 NO버튼 
	public void Guest_Login_No() {
		m_Guest_Login_Frame.gameObject.SetActiveRecursively(false);
		m_Login_Frame.gameObject.SetActiveRecursively(true);
	}
	// 게스트 로그인 확인버튼
	public void Guest_Login_Start() {
		// Shows the start frame and the grade badge like Login_Success, but leaves the id label
		// alone and initializes no managers.
		m_Guest_Login_Frame.gameObject.SetActiveRecursively(false);
		m_Start_Frame.gameObject.SetActive(true);
		
		CheckKoreaGrade();
	}
	
	//Notice Frame
	public void Notice() {
		// Returns early when no notice frame is assigned, so scenes without one skip the notice
		// entirely.
		if(!m_Notice_Frame) return;
		m_Start_Frame.gameObject.SetActive(false);
		m_Notice_Frame.gameObject.SetActive(true);
		string noticedate = SettingManager.instance.Get_Notice_Date();
		string noticetitle = SettingManager.instance.Get_Notice_Title();
		string noticemessage = SettingManager.instance.Get_Notice_Message();
		m_Notice_Date.text = noticedate;
		// Title and message are joined with a newline into one label; the date goes to its own
		// label.
		m_Notice_Text.text = noticetitle + "\n" + noticemessage;
		LocalizeManager.instance.SetLaocalizeFont(m_Notice_Text.gameObject);
		SysComManager.instance.HideDelayFrame("MainTitle_Controller.Notice");
	}
	
	public void Notice_OK_Button() {
		// Closing the notice shows the start frame again, which Notice had hidden.
		m_Notice_Frame.gameObject.SetActive(false);
		m_Start_Frame.gameObject.SetActive(true);
		CheckKoreaGrade();
	}
}
