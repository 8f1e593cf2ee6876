/*
 * Sends a batch of mail actions to the server and updates mail data and the post-box UI from the
 * reply. MailFucPacketSendMessage records the action type, gift flag, accepted-friend UID and mail
 * list in fields, queues the request and shows a delay frame; ReceiveMessage reads those fields to
 * pick its path, so a second send before a reply overwrites what the first reply will use. On
 * success it takes either the gift path, which resyncs and refreshes present counters, or the
 * read/accept path, which deletes the returned mail IDs, and it may then notify the hub of an
 * accepted friend. On failure it handles a full friend list, ignores one specific code and resets
 * the whole UI for the rest; both outcomes hide the delay frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;

public class MailFucPacket : MonoBehaviour 
{
	//------------------------MailFuc_SendPacket
	private class SendPacket
	{
		public long iCommandTime;

		/// <summary>
		/// One MailManager.MailFunction per mail acted on; the same list object is kept in
		/// m_MailList.
		/// </summary>
		public List<MailManager.MailFunction> mailFunction_list = new List<MailManager.MailFunction>();
	}	
	//------------------------MailFuc_SendPacket
	
	//-----------------------MailFuc_ReceivePacket
	private class ReceivePacket
	{
		public int		iErrorCode;
		public string	szErrorMsg = string.Empty;

		/// <summary>
		/// IDs of the mails the server processed; the success paths delete exactly these from
		/// MailManager and the scroll view.
		/// </summary>
		public List<long> iMailId_list = new List<long>();

		public List<TreasureManager.RewardDto> reward_list = new List<TreasureManager.RewardDto>();		//리워드 리스트
	}
	//-----------------------MailFuc_ReceivePacket

	///////////////////////
	public enum MAIL_FUNC_TYPE
	{
		READ = 0,
		FRIEND_ACCEPT,
		FRIEND_REJECT,
		PLAY_BATTLE,
		ALLIANCE_ACCEPT,
		ALLIANCE_REFUSE,
	}
	///////////////////////

	private static MailFucPacket s_Instance = null;
	public static MailFucPacket instance
	{
		get 
		{
			if(s_Instance == null)
			{	
				s_Instance = FindObjectOfType(typeof(MailFucPacket)) as MailFucPacket;
				if (s_Instance == null)
				{	
					GameObject go = new GameObject ("MailFucPacket"); s_Instance = go.AddComponent(typeof(MailFucPacket)) as MailFucPacket;}
				}
			return s_Instance;
		}
	}
	void OnApplicationQuit () {s_Instance = null;}

	bool m_bReceiveSuccessFlag;
	/// <summary>
	/// Action type of the last send; read only when its reply is handled.
	/// </summary>
	MAIL_FUNC_TYPE m_Mail_func;
	/// <summary>
	/// Chooses the gift branch on success, and is cleared at the end of that branch.
	/// </summary>
	bool m_Mail_GiftFlag;
	/// <summary>
	/// UID passed to the hub after a successful FRIEND_ACCEPT; defaults to 0 when the caller omits
	/// it.
	/// </summary>
	long m_lAcceptFriendUID;

	List<MailManager.MailFunction> m_MailList = new List<MailManager.MailFunction>();
	ArrayList m_arrayEnemyInfo = new ArrayList();

	void Awake()
	{
		DontDestroyOnLoad(this);
		m_bReceiveSuccessFlag = false;
	}

	//-----------------------MailFuc_함수

	public void MailFucPacketSendMessage(List<MailManager.MailFunction> MailFunction, MAIL_FUNC_TYPE eMailFunctionType, bool bGiftFlag=false, long lAcceptFriendUID=0)
	{
		m_lAcceptFriendUID = lAcceptFriendUID;
		m_Mail_func = eMailFunctionType;
		m_Mail_GiftFlag = bGiftFlag;
		SendPacket SendMessage = new SendPacket();
		SendMessage.iCommandTime = UserManager.instance.GetCommandTime();
		SendMessage.mailFunction_list = MailFunction;

		// Kept so that a friend-full error reply, which is handled without the reply's ID list,
		// can still remove the mails that were sent.
		m_MailList = MailFunction;

		if(SettingManager.instance.GetPostUse() == false)
		{
			string SendMSG = JsonWriter.Serialize( SendMessage );
			NetProcManager.instance.addInterruptPacket( NetProcManager.NetMessageType.MAIL_FUNCTION, SendMSG );
		}
		else
		{
			NetProcManager.instance.addInterruptPostPacket( NetProcManager.NetMessageType.MAIL_FUNCTION, SendMessage );
		}
		// Shows a wait frame until the reply; ReceiveMessage hides it on both success and error.
		SysComManager.instance.ViewDelayFrame("MailFucPacketSendMessage");

		m_bReceiveSuccessFlag = false;
	}
	
	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket ReceiveMessage =  JsonReader.Deserialize<ReceivePacket>(strMessage);
		
		if( ReceiveMessage.iErrorCode == 0 )
		{
			m_bReceiveSuccessFlag = true;

			if(m_Mail_GiftFlag == true)					//보상 받기
			{
				//치유 받은 스테미너 정보량 갱신
				SyncPacket.instance.SyncPacketSendMessage();
				//보상 받은 효과음
				Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

				// Exactly one ID deletes just that mail from the data and the scroll; more than
				// one clears every present mail, shows the collect-all popup and rebuilds the
				// present scroll; zero IDs change neither.
				if(ReceiveMessage.iMailId_list.Count == 1)		//1개만 받는 경우
				{
					for(int i=0; i<ReceiveMessage.iMailId_list.Count; i++)
					{
						//전체 메일 리스트에서 받은 버튼 메일 삭제
						MailManager.instance.DeleteMailList(ReceiveMessage.iMailId_list[i]);
						//스크롤 미리보기에서 받은 버튼 메일 삭제
						Ui_Link.instance.m_Post_Scroll_Grid.GetComponent<Post_Scroll_Grid>().ReView(ReceiveMessage.iMailId_list[i]);
					}
				}
				if(ReceiveMessage.iMailId_list.Count > 1)		//여러개를 받은 경우
				{
					MailManager.instance.PresentPostAllDelete();
					Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.ALL_GET_PRESENT_POST, 0);

					Total_Scroll_Manager.instance.Destroy_Card();
					Total_Scroll_Manager.instance.Create_Post_Present_Scroll_Frame();
				}

				// Passing true includes inactive children, so hidden objects such as whichever
				// get-all button is off are found and can be switched back on.
				Transform[] children = MailManager.instance.GetPostFrame().GetComponentsInChildren<Transform>(true);
				
				foreach(Transform names in children)  
				{
					// UI parts are found by GameObject name, so renaming one in the prefab
					// silently stops its update.
					if(names.name == "_text(Count_Present)")		{names.GetComponent<UILabel>().text = MailManager.instance.m_Present_Mail_List.Count.ToString(); }
					
					if(names.name == "_text(Count_Post)")			{names.GetComponent<UILabel>().text = MailManager.instance.m_Post_Mail_List.Count.ToString(); }
					
					if(names.name == "_count")
					{
						// Red markup only when the total mail count equals the maximum: with a
						// maximum of 50 and 50 mails the label reads "[FF0000]50/50[-]", with 12
						// mails it reads "12/50".
						if(MailManager.instance.m_MailList.Count == SettingManager.instance.m_iMaxPostCnt)		//최대치와 같은 경우는 빨간색으로 만들어준다.
						{
							names.GetComponent<UILabel>().text = "[FF0000]" + SettingManager.instance.m_iMaxPostCnt.ToString() + "/" + SettingManager.instance.m_iMaxPostCnt.ToString() + "[-]";
						}
						else
						{
							names.GetComponent<UILabel>().text = MailManager.instance.m_MailList.Count.ToString() + "/" + SettingManager.instance.m_iMaxPostCnt.ToString();
						}
					}
					
					// In this branch emptiness is judged by the present list; tab 0 gets the
					// no-present text and POST_MESSAGE gets the no-mail text.
					if(names.name == "Have_Not_Post")				//받을 우편이 없는 경우
					{
						if(MailManager.instance.m_Present_Mail_List.Count == 0)
						{
							if((int)MailManager.instance.GetPostTab() == 0)
							{ LocalizeManager.instance.SetLocalTextKey(names.gameObject, String_Define.T_String.TB_PRESENT_NOT_HAVE); }
							
							if(MailManager.instance.GetPostTab() == MailManager.POST_TAB.POST_MESSAGE)
							{ LocalizeManager.instance.SetLocalTextKey(names.gameObject, String_Define.T_String.TB_MAIL_NOT_HAVE); }
						}
						else
						{
							names.GetComponent<UILabel>().text = string.Empty;
						}
					}
					
					// bt_get_all and bt_get_all_off are set as opposites: the first is active
					// exactly when present mail remains, the second exactly when none does.
					if(names.name == "bt_get_all")		//전체 활성화 버튼
					{
						//선물만 있는 화면에서 받을 선물 없으면 전체 받기 버튼 비활성화 시킨다. 
						List<MailManager.MailDto> GetPresent = MailManager.instance.GetPresentMailList();
						if(GetPresent.Count > 0)	{ names.gameObject.SetActive(true); }
						else						{ names.gameObject.SetActive(false);}
					}
					if(names.name == "bt_get_all_off")	//전체 비활성화 버튼
					{
						//선물 리스트가 비어 있으면 버튼 비활성화
						List<MailManager.MailDto> GetPresent = MailManager.instance.GetPresentMailList();
						if(GetPresent.Count > 0)	{ names.gameObject.SetActive(false); }
						else						{ names.gameObject.SetActive(true);}
					}
					if(names.name == "_get_all")		// "모두받기" 로컬 텍스트
					{ LocalizeManager.instance.SetLocalTextKey(names.gameObject, String_Define.T_String.TB_BUTTON_ALL_GET); 	}
				}

				m_Mail_GiftFlag = false;
			}
			else	//확인 하기 / 친구 수락
			{		
				// For an accept, deletion and the accept popup happen only when the reply holds
				// exactly one ID; the popup receives that mail ID as its value.
				if(m_Mail_func == MAIL_FUNC_TYPE.FRIEND_ACCEPT)													//친구 수락
				{
					if(ReceiveMessage.iMailId_list.Count == 1)
					{
						Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.POST_GET_FRIEND_ACCEPT, ReceiveMessage.iMailId_list[0] );
					//삭제되는 mail 번호 대입
						if( ReceiveMessage.iMailId_list.Count > 0 )
						{
							for(int j=0; j<ReceiveMessage.iMailId_list.Count; j++ )
							{
								//전체 메일 리스트에서 수락한 친구 메일 삭제
								MailManager.instance.DeleteMailList( ReceiveMessage.iMailId_list[j] );
								//스크롤 미리보기에서 수락한 친구 메일 삭제
								Ui_Link.instance.m_Post_Scroll_Grid.GetComponent<Post_Scroll_Grid>().ReView( ReceiveMessage.iMailId_list[j] );
							}
						}
					}
				}
				else					//확인 하기, 연합 받기/ 거절
				{
					//삭제되는 mail 번호 대입
					if( ReceiveMessage.iMailId_list.Count > 0 )
					{
						for(int j=0; j<ReceiveMessage.iMailId_list.Count; j++ )
						{
							//전체 메일 리스트에서 수락한 친구 메일 삭제
							MailManager.instance.DeleteMailList( ReceiveMessage.iMailId_list[j] );
							//스크롤 미리보기에서 수락한 친구 메일 삭제
							Ui_Link.instance.m_Post_Scroll_Grid.GetComponent<Post_Scroll_Grid>().ReView( ReceiveMessage.iMailId_list[j] );
						}
					}
				}

				// Without the true argument inactive children are skipped here, unlike the gift
				// branch.
				Transform[] children = MailManager.instance.GetPostFrame().GetComponentsInChildren<Transform>();
				
				foreach(Transform names in children)  
				{
					if(names.name == "_text(Count_Present)")		{names.GetComponent<UILabel>().text = MailManager.instance.m_Present_Mail_List.Count.ToString(); }
					
					if(names.name == "_text(Count_Post)")			{names.GetComponent<UILabel>().text = MailManager.instance.m_Post_Mail_List.Count.ToString(); }
					
					if(names.name == "_count")
					{
						// Here the counter shows the count of the current tab's list: present
						// mails for tab 0, post mails for POST_MESSAGE, each over the maximum.
						if((int)MailManager.instance.GetPostTab() == 0)
						{names.GetComponent<UILabel>().text = MailManager.instance.m_Present_Mail_List.Count.ToString() + "/" + SettingManager.instance.m_iMaxPostCnt.ToString();}
						if(MailManager.instance.GetPostTab() == MailManager.POST_TAB.POST_MESSAGE)
						{names.GetComponent<UILabel>().text = MailManager.instance.m_Post_Mail_List.Count.ToString() + "/" + SettingManager.instance.m_iMaxPostCnt.ToString();}
					}
					
					if(names.name == "Have_Not_Post")				//받을 우편이 없다는 메시지 출력
					{
						// This branch checks the post list for emptiness, while the gift branch
						// checks the present list.
						if(MailManager.instance.m_Post_Mail_List.Count == 0)
						{
							if((int)MailManager.instance.GetPostTab() == 0)
							{ LocalizeManager.instance.SetLocalTextKey(names.gameObject, String_Define.T_String.TB_PRESENT_NOT_HAVE); }
							
							if(MailManager.instance.GetPostTab() == MailManager.POST_TAB.POST_MESSAGE)
							{ LocalizeManager.instance.SetLocalTextKey(names.gameObject, String_Define.T_String.TB_MAIL_NOT_HAVE); }
						}
						else
						{
							names.GetComponent<UILabel>().text = string.Empty;
						}
					}
				}
			}

			//C2S 수락한 친구에게 허브에 수락했다는 신호 정보 Open
			if(SettingManager.instance.m_eDRATADEXHub == SettingManager.SWITCH.ON)
			{
				if(m_Mail_func == MAIL_FUNC_TYPE.FRIEND_ACCEPT)
				{
					C2SHub2Manager.instance.AcceptHubFriend(m_lAcceptFriendUID);
				}
			}

			SysComManager.instance.HideDelayFrame();
		}
		else
		{
			m_bReceiveSuccessFlag = false;

			//친구 수락했는데 최대치를 넘어서는 친구수일경우
			if(ReceiveMessage.iErrorCode == 12800)		//"12800	MS_FRIEND_FULL_MAX_FRIEND_NUM	친구수 꽉참" ==> 12800
			{
				//최대 친수수에 걸리면 팝업 메시지를 띄운다.
				Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.FRIEND_FULL, 0);
				
				//우편 삭제
				//삭제되는 mail 번호 대입
				for(int j=0; j<m_MailList.Count; j++ )
				{
					//전체 메일 리스트에서 수락한 친구 메일 삭제
					MailManager.instance.DeleteMailList( m_MailList[j].iMailId );
					//스크롤 미리보기에서 수락한 친구 메일 삭제
					Ui_Link.instance.m_Post_Scroll_Grid.GetComponent<Post_Scroll_Grid>().ReView( m_MailList[j].iMailId );
				}
			}
			else if(ReceiveMessage.iErrorCode == 12803)		//"12803	MS_PRESENT_ALREADY_HAS_ITEM	받을 수 없는 선물 (이미 가지고 있는 장비)" ==> 12803
			{
			}
			else
			{
				// Any other error shows the error and then returns the UI to its normal state:
				// scroll cards destroyed, menu bars restored, friend and mail data cleared and the
				// game state set to NORMAL.
				SysComManager.instance.ViewErrorCheck( ReceiveMessage.iErrorCode );
				//루트장비 UI에서 우편을 확인 할수 없으므로 잠시 UI 상태를 초기화 시킨다. 받았을때 장비 정보 갱신이 필요함
				AndroidBackBtnManager.instance.SetBtnIdxInit();
				Ui_Link.instance.Destroy_Card();
				Total_Scroll_Manager.instance.Destroy_Card();
				Game_Ui_Controller.instance.TopBar_Down_Button();
				Game_Ui_Controller.instance.MainBar_Up_Button();
				Game_Ui_Controller.instance.LMainBar_View();
				Game_Ui_Controller.instance.Alpha_BackGround_Button(false);
				Game_Ui_Controller.instance.SetPushMenuBar(false);
				FriendManager.instance.SetFriendListClear();
				FriendManager.instance.ClearCheckFriendList();
				MailManager.instance.MailClear();
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
			}
			
			SysComManager.instance.HideDelayFrame();
		}
	}

	//-----------------------MailFuc_함수
	
	
	
	
	//UI Get Send
	public bool GetReceiveSuccessFlag()		{ return m_bReceiveSuccessFlag; }
}
