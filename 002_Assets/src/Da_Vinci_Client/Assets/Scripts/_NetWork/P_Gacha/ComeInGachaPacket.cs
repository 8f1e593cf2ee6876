/*
 * Requests entry to the friend point summons screen and switches the UI to it.
 * ComeInGachaPacketSendMessage sends the client language and records which entry path, a
 * GACHPROCESS value, made the call. On success ReceiveMessage opens the gacha frame with the
 * returned notice and sets the VIEW_GAMBLE state. On failure it backs out of the gacha screen when
 * the path was COMINTGACHA. It then shows a slot-limit popup or the generic error view.
 */
using UnityEngine;
using JsonFx.Json;

public class ComeInGachaPacket : MonoBehaviour 
{
	public enum GACHPROCESS
	{
		GACHABUTTON = 0,
		COMINTGACHA
	}
	private bool m_bReceiveSuccessFlag = false;

	private static ComeInGachaPacket	s_Instance	=	null;
	/// <summary>
	/// Entry path of the last request, read only when the reply carries an error.
	/// </summary>
	private GACHPROCESS GachaErrorIdx;
	
	class SendPacket
	{
		public long 			iCommandTime 				= 0;
		public string			language					= null;
	}
	
	class ReceivePacket
	{
		public int 				iErrorCode					= 0;
		public string			szErrorMsg					= string.Empty;
		public NoticePacket.NoticeDto notice			    = new NoticePacket.NoticeDto();
	}
	
	public static ComeInGachaPacket instance
	{ 
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (ComeInGachaPacket)) as ComeInGachaPacket;
				if (s_Instance == null)
				{	
					GameObject container;
					container = new GameObject("ComeInGachaPacket");
					s_Instance = container.AddComponent(typeof(ComeInGachaPacket)) as ComeInGachaPacket;
				}
			}
			return s_Instance;
		}
	}
	
	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	// Use this for initialization
	void Awake() 
	{
		DontDestroyOnLoad(this);
		
		m_bReceiveSuccessFlag		= false;
	}

	public void ComeInGachaPacketSendMessage(GACHPROCESS Idx)
	{
		SendPacket reqPacket 		= new SendPacket();
		reqPacket.iCommandTime		= UserManager.instance.GetCommandTime();
		reqPacket.language = ValrefenModuleManager.instance.CallC2SGetLanguage();
		
		if(SettingManager.instance.GetPostUse() == false)
		{
			string json = JsonWriter.Serialize (reqPacket);	
			NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.COME_IN_GACHA, json );
		}
		else 
		{
			NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.COME_IN_GACHA, reqPacket );
		}
		
		m_bReceiveSuccessFlag   	= false;
		// Stored after queueing; ReceiveMessage uses it to decide whether to run the back button
		// handler.
		GachaErrorIdx				= Idx;
	}
	
	public void ReceiveMessage(string strMessage)
	{
		ReceivePacket receivePacket	= JsonReader.Deserialize<ReceivePacket>(strMessage);
		if(receivePacket.iErrorCode == 0)
		{
			m_bReceiveSuccessFlag	= true;
			GaChaManager.instance.Set_Open_GaCha_Frame( GaChaManager.GACHA_TYPE.GACHA_FP_SUMMONS, receivePacket.notice );
			
			// The state is read here before VIEW_GAMBLE is set below. From the first friend point
			// view or the power up view, the top bar, left main bar and main bar are left as they
			// are.
			if( GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_FIRST_FRIEND_POINT ||
				GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_POWER_UP )
			{
				
			}
			else
			{
				Game_Ui_Controller.instance.TopBar_Up_Button();
				Game_Ui_Controller.instance.LMainBar_Hide();
				Game_Ui_Controller.instance.MainBar_Down_Button();
			}
			
			GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.VIEW_GAMBLE );
		}
		else
		{
			if( GachaErrorIdx == GACHPROCESS.COMINTGACHA )
			{
				// Each such error adds another GaCha_Back_Button component to this persistent
				// object and calls its OnClick.
				GaCha_Back_Button buttonClass	= gameObject.AddComponent<GaCha_Back_Button>();
				buttonClass.OnClick();
			}			
			// The item and unit limit codes come from ModuleManager. These branches show a
			// slot-limit popup in NORMAL_POPUP state instead of calling ViewErrorCheck. They also
			// leave the success flag as the send left it.
			if( receivePacket.iErrorCode == ModuleManager.instance.GetItemLimitError() )
			{
				Game_Ui_Controller.instance.MainBar_Down_Button();
				Game_Ui_Controller.instance.TopBar_Up_Button();
				Game_Ui_Controller.instance.LMainBar_Hide();
				GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.NORMAL_POPUP );
				Popup_UI_Controller.instance.Set_Popup_Normal( Popup_UI_Controller.Popup_Mode_Style.ITEM_LIMIT_SLOT, 0 );
			}
			else if( receivePacket.iErrorCode == ModuleManager.instance.GetUnitLimitError() )
			{
				Game_Ui_Controller.instance.MainBar_Down_Button();
				Game_Ui_Controller.instance.TopBar_Up_Button();
				Game_Ui_Controller.instance.LMainBar_Hide();
				GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.NORMAL_POPUP );
				Popup_UI_Controller.instance.Set_Popup_Normal( Popup_UI_Controller.Popup_Mode_Style.UNIT_LIMIT_SLOT, 0 );
			}
			else
			{
				SysComManager.instance.ViewErrorCheck(receivePacket.iErrorCode);
				
				m_bReceiveSuccessFlag	= false;
			}
		}
	}
	
	public bool GetReceiveSuccessFlag()
	{
		return m_bReceiveSuccessFlag;
	}
}
