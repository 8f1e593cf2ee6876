/*
 * Holds the player's received mail and builds the post window from it. SetMailList copies incoming
 * mail, capped by a setting, into m_MailList and splits it into friend requests and everything
 * else. Both delete methods rebuild the lists through SetMailList and then pass the remaining
 * count to UserManager. The getters sort the shared lists in place, highest mail id first.
 * SetPostFrame instantiates the post window prefabs and fills their labels and buttons from the
 * current lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;


public class MailManager : MonoBehaviour{
	private static MailManager	s_Instance = null;
	public static MailManager instance {
		get{
			// Reuses a component already in the scene, and creates a new GameObject only when none
			// is found.
			if(s_Instance == null){
				s_Instance = FindObjectOfType(typeof(MailManager)) as MailManager;
				if (s_Instance == null){
					GameObject obj = new GameObject("MailManager");
					s_Instance =  obj.AddComponent(typeof(MailManager)) as MailManager;
				}
			}
			return s_Instance;
		}
	}

	public List<MailDto> m_MailList = new List<MailDto>();
	public List<MailDto> m_Present_Mail_List = new List<MailDto>();
	public List<MailDto> m_Post_Mail_List = new List<MailDto>();

	GameObject m_MailPost_Frame;
	GameObject m_MailPost_Back_Frame;

	public enum MAIL_TYPE
	{
		MAIL_TYPE_MESSAGE,
		MAIL_TYPE_FRIEND_REQUEST,
		MAIL_TYPE_PRESENT_FRIEND_POINT,
		MAIL_TYPE_PRESENT_LOGIN,
		MAIL_TYPE_PRESENT_PVP,
		MAIL_TYPE_PRESENT_CONNECT_ERROR,
		MAIL_TYPE_PRESENT_HERO_BATTLE,
		MAIL_TYPE_PRESENT_GM,
		MAIL_TYPE_PRESENT_PVP_RANK,
		MAIL_TYPE_PRESENT_FRIEND_INVITE,
		MAIL_TYPE_PRESENT_CASH_ERROR,
		MAIL_TYPE_PRESENT_GAME_ERROR,
		MAIL_TYPE_PRESENT_GALRAREX_TEST,
		MAIL_TYPE_PRESENT_USER_TEST,
		MAIL_TYPE_PRESENT_SPECIAL_CASH,
		MAIL_TYPE_PRESENT_HUB_ACCOUNT,
		MAIL_TYPE_PRESENT_FACEBOOK_ACCOUNT,
		MAIL_TYPE_PRESENT_MARK_REVIEW,
		MAIL_TYPE_PRESENT_FRIEND_CODE,
		MAIL_TYPE_PRESENT_SERVER_MAINTENANCE,
		MAIL_TYPE_PRESENT_COLLECTION_REWARD,
	};

	public enum POST_TAB
	{
		POST_PRESENT,
		POST_MESSAGE,
	};

	public enum POST_TYPE
	{
		POST_USER,
		POST_GM,
	};

	public class MailDto
	{
		public long			iMailId;
		public int			iFromType;
		public long			iFromUserId;
		public long			iFromUserHubUid;
		public int			iFromUserInflowType;
		public string		szNickname;
		public int			iUserLevel;
		public string		szParam;
		public int			iMailType;
		public bool			bNew;
		public long 		iReceiveTime;
		public string 		szReceiveTime;
		public string 		szFromUserCountry;
		/// <summary>
		/// Created along with each mail object, so a new MailDto never has a null reward.
		/// </summary>
		public TreasureManager.RewardDto	reward		= new TreasureManager.RewardDto();
	};

	public class MailFunction
	{
		public long		iMailId;
		public int		iMailFunctionType;
	};

	void OnApplicationQuit(){
		// Clears the cached reference so the next access searches or creates again.
		s_Instance = null;
	}

	public void SetMailList(List<MailDto> listMailInfo){
		// Replaces rather than merges: each call rebuilds all three lists from listMailInfo.
		m_MailList.Clear ();

		int i = 0;

		foreach(MailDto mailInfo in listMailInfo) 
		{
			// The counter is compared against SettingManager's maximum post count, and copying
			// stops as soon as the counter exceeds it.
			if (i > SettingManager.instance.m_iMaxPostCnt) {
				break;
			}
			m_MailList.Add (mailInfo);
			i++;
		}

		m_Present_Mail_List.Clear ();
		m_Post_Mail_List.Clear ();

		foreach (MailDto mailInfo in m_MailList) 
		{
			// Only friend requests go to the post list; every other type, plain messages included,
			// goes to the present list.
			if (mailInfo.iMailType == (int)MAIL_TYPE.MAIL_TYPE_FRIEND_REQUEST) {
				m_Post_Mail_List.Add (mailInfo);
			} else {
				m_Present_Mail_List.Add (mailInfo);
			}
		}
	}

	public void MailClear (){
		m_MailList.Clear ();
		m_Present_Mail_List.Clear ();
		m_Post_Mail_List.Clear ();
	}

	public List<MailDto> GetPresentMailList(){
		// Sorts the stored list in place, descending by iMailId, and returns that same list object
		// rather than a copy.
		m_Present_Mail_List.Sort(delegate(MailDto m1, MailDto m2){
			return m2.iMailId.CompareTo(m1.iMailId);
		});
		return m_Present_Mail_List;
	}

	public List<MailDto> GetPostMailList(){
		m_Post_Mail_List.Sort(delegate(MailDto m1, MailDto m2){
			return m2.iMailId.CompareTo(m1.iMailId);
		});
		return m_Post_Mail_List;
	}

	public List<MailDto> GetMailList(){
		m_MailList.Sort(delegate(MailDto m1, MailDto m2){
			return m2.iMailId.CompareTo(m1.iMailId);
		});
		return m_MailList;
	}

	public void DeleteMailList (long MailID){
		// Builds a copy without the matching mail and reports each removed mail through
		// KontagentManager. An id that matches nothing leaves the mail unchanged but still
		// refreshes the user's mail count.
		List<MailDto> temp_List = new List<MailDto>();
		for (int i = 0; i < m_MailList.Count; i++) {
			if (m_MailList [i].iMailId == MailID) {
				KontagentManager.instance.CallC2SKontagentEventForMail(m_MailList[i]);
			} else {
				temp_List.Add (m_MailList [i]);
			}
		}
		// Rebuilding through SetMailList re-splits the remaining mail into the two tabs and
		// applies the cap again.
		MailClear ();
		SetMailList (temp_List);
		UserManager.instance.SetUserMailCount (m_MailList.Count);
	}

	public void PresentPostAllDelete(){
		List<MailDto> temp_List = new List<MailDto>();
		for (int i = 0; i < m_MailList.Count; i++) {
			// Keeps friend requests and drops every other mail, which empties the present list.
			if (m_MailList [i].iMailType == (int)MAIL_TYPE.MAIL_TYPE_FRIEND_REQUEST) {
				temp_List.Add (m_MailList [i]);
			} else {
				KontagentManager.instance.CallC2SKontagentEventForMail(m_MailList[i]);
			}
		}

		MailClear ();
		SetMailList (temp_List);
		UserManager.instance.SetUserMailCount (m_MailList.Count);
	}

	public void SetPostFrame(){
		GameObject barFrame = Ui_Link.instance.m_Bar_Frame;
		GameObject goPostFrame = Ui_Link.instance.m_Post_Frame;

		// Instantiates the post window and its backdrop under the bar frame. Afterwards it copies
		// each prefab's local position and scale, because assigning transform.parent keeps the
		// world-space values.
		m_MailPost_Frame = Instantiate(goPostFrame, new Vector3(0f,0f,0.0001f), Quaternion.Euler(0f, 0f,0.0001f)) as GameObject;
		m_MailPost_Frame.transform.parent = barFrame.transform;
		m_MailPost_Frame.transform.localPosition = goPostFrame.gameObject.transform.localPosition;
		m_MailPost_Frame.transform.localScale = goPostFrame.gameObject.transform.localScale;
		Ui_Link.instance.Set_Card(m_MailPost_Frame);

		GameObject goPostBackFrame = Ui_Link.instance.m_Post_Back_Frame;
		
		m_MailPost_Back_Frame = Instantiate(goPostBackFrame, new Vector3(0f,0f,0.0001f), Quaternion.Euler(0f, 0f,0.0001f)) as GameObject;
		m_MailPost_Back_Frame.transform.parent = barFrame.transform;
		m_MailPost_Back_Frame.transform.localPosition = goPostBackFrame.gameObject.transform.localPosition;
		m_MailPost_Back_Frame.transform.localScale = goPostBackFrame.gameObject.transform.localScale;
		Ui_Link.instance.Set_Card(m_MailPost_Back_Frame);

		Color c_green;
		c_green = new Color(0.54f, 0.89f, 0f,1.0f);

		// Passing true includes inactive children, so buttons that are currently hidden are still
		// found and toggled.
		Transform[] goTranList = m_MailPost_Frame.GetComponentsInChildren<Transform> (true);
		
		foreach(Transform goTran in goTranList)
		{
			if(goTran.name == "_Title1"){
				LocalizeManager.instance.SetLocalTextKey(goTran.gameObject,String_Define.T_String.TB_SUB_MAIL);
				goTran.GetComponent<UILabel>().color = c_green;
			}

			if(goTran.name == "_Title2"){
				LocalizeManager.instance.SetLocalTextKey(goTran.gameObject,String_Define.T_String.TB_MAIL_REQUEST);
				goTran.GetComponent<UILabel>().color = Color.white;
			}

			// The counts reflect the lists as split by the most recent SetMailList call.
			if(goTran.name == "_text(Count_Present)"){
				goTran.GetComponent<UILabel>().text = instance.m_Present_Mail_List.Count.ToString();
			}

			if(goTran.name == "_text(Count_Post)"){
				goTran.GetComponent<UILabel>().text = instance.m_Post_Mail_List.Count.ToString();
			}

			if(goTran.name == "Have_Not_Post"){

				// An empty present list shows the localized no-present text; otherwise the label
				// is blanked.
				if(instance.GetPresentMailList().Count == 0){
					LocalizeManager.instance.SetLocalTextKey(goTran.gameObject,String_Define.T_String.TB_PRESENT_NOT_HAVE);
				}else{
					goTran.GetComponent<UILabel>().text = string.Empty;
				}
			}

			if(goTran.name == "bt_get_all"){
				List<MailDto> temp_list = instance.GetPresentMailList();
				// bt_get_all and bt_get_all_off are toggled opposite to each other depending on
				// whether any present mail exists.
				if(temp_list.Count > 0){
					goTran.gameObject.SetActive(true);
				}else{
					goTran.gameObject.SetActive(false);
				}
			}

			if(goTran.name == "bt_get_all_off"){
				List<MailDto> temp_list = instance.GetPresentMailList();
				if(temp_list.Count > 0){
					goTran.gameObject.SetActive(false);
				}else{
					goTran.gameObject.SetActive(true);
				}
			}

			if(goTran.name == "_get_all"){
				LocalizeManager.instance.SetLocalTextKey(goTran.gameObject,String_Define.T_String.TB_BUTTON_ALL_GET);
			}
		}
	}

	POST_TAB m_PostTab;
	/// <summary>
	/// Only stores the chosen tab; nothing here redraws the window.
	/// </summary>
	public void SetPostTab(POST_TAB tab_type){
		m_PostTab = tab_type;
	}
	public POST_TAB GetPostTab(){
		return m_PostTab;
	}

	public GameObject GetPostFrame(){
		return m_MailPost_Frame;
	}

	public GameObject GetPostBackFrame(){
		return m_MailPost_Back_Frame;
	}

	public void Set_Count_Attack ( System.Collections.ArrayList m_EnemyList){
		// Destroys the current cards and scroll content before opening menu bar entry 4.
		Ui_Link.instance.Destroy_Card();
		Total_Scroll_Manager.instance.Destroy_Card();
		Game_Ui_Controller.instance.Set_Open_In_Menu_Bar(4);
	}
}
