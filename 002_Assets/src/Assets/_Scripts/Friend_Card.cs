/*
 * Fills one friend list entry from a FriendManager.FriendDto and keeps its battle and gift
 * cooldowns counting down. SetFriendInfo stores the record and builds the card: avatar, flag,
 * name, level, trophies and a time-since-login label. It then shows either the owner's own layout
 * or a layout with battle and present buttons. For other players the expiry timestamps are
 * compared with UserManager's command time, and the button components hold the send flags that
 * both the setup and Update read. Update polls those flags, refreshes the remaining-time labels
 * and sets a flag once its timestamp passes.
 */
using UnityEngine;

public class Friend_Card : MonoBehaviour
{
	public GameObject m_Friend_Flag;
	public GameObject m_Friend_Level;	
	public GameObject m_Friend_Img;
	public GameObject m_Friend_Name;
	public GameObject m_Friend_Time;
	public GameObject m_Friend_Trophy;
	public GameObject m_Friend_Info;
	
	public GameObject m_Friend_Rank1;	
	public GameObject m_Friend_Rank2;	
	public GameObject m_Friend_Rank3;	

	public GameObject m_Friend_Battle;
	public GameObject m_Friend_Battle_Frame;	
	public GameObject m_Friend_Battle_Time_Frame;	
	public GameObject m_Friend_Battle_Time_Text;	
	
	public GameObject m_Friend_Present_Frame;
	public GameObject m_Friend_Present_On;
	public GameObject m_Friend_Present_Off;
	public GameObject m_Friend_Present;
	public GameObject m_Friend_Present_Time_Frame;
	public GameObject m_Friend_Present_Time_Text;
	
	public GameObject m_Friend_Back;
	public GameObject m_Friend_Back_My;	
	
	
	public FriendManager.FriendDto m_Friend_List;
	/// <summary>
	/// Frame time summed by Update; the countdown labels are only refreshed once it reaches one
	/// second.
	/// </summary>
	float deltaTime = 0.0f;	
	
	/// <summary>
	/// Expiry timestamps copied from the record when a cooldown is running at setup, and not set
	/// otherwise. Update subtracts the current command time from them.
	/// </summary>
	long m_fBattleRefreshTimer;	
	long m_fPresentRefreshTimer;	

	public void SetFriendInfo(FriendManager.FriendDto Friend_Info)
	{
		m_Friend_List = Friend_Info;
		Friend_Card_Setting();
	}
	
	void Friend_Card_Setting()
	{
		m_Friend_Flag.gameObject.SetActive(true);

		ImageStreamManager.instance.SetFriendImage(m_Friend_Img,m_Friend_List.hub_uid,m_Friend_List.iInflowType);
		
		ImageStreamManager.instance.SetFlagImage(m_Friend_Flag,m_Friend_List.szCountry);
		
		m_Friend_Info.GetComponent<Friend_Info_Controller>().SetFriendUserID(m_Friend_List.iUserId);
		m_Friend_Info.GetComponent<Friend_Info_Controller>().SetViewMode(true);
		
		m_Friend_Name.GetComponent<UILabel>().text=m_Friend_List.szNickname;		
		LocalizeManager.instance.SetLaocalizeFont(m_Friend_Name.gameObject);
		m_Friend_Level.GetComponent<UILabel>().text="@"+m_Friend_List.iUserLevel.ToString();
		m_Friend_Trophy.GetComponent<UILabel>().text=m_Friend_List.iTrophy.ToString();		
		
		// Time elapsed since the friend's last login, in the command time's unit. For example, a
		// command time of 5000 and a last login of 3200 give 1800 for the before-string.
		long v_iLastTime = UserManager.instance.GetCommandTime() - m_Friend_List.iLastLoginDateTime;
		
		m_Friend_Time.GetComponent<UILabel>().text = Total_Scroll_Manager.instance.GetTime_BeforeString_Setting((int)v_iLastTime);
		
		LocalizeManager.instance.SetLaocalizeFont(m_Friend_Time.gameObject);
			
		m_Friend_Rank1.gameObject.SetActive(false);
		m_Friend_Rank2.gameObject.SetActive(false);
		m_Friend_Rank3.gameObject.SetActive(false);
		
		
		// The player's own entry shows the alternative background and hides the battle, present
		// and info controls, so no cooldown is set up for it.
		if(m_Friend_List.bOwner)
		{
			m_Friend_Present_Frame.gameObject.SetActive(false);
			
			m_Friend_Back.gameObject.SetActive(false);
			m_Friend_Back_My.gameObject.SetActive(true);
			
			m_Friend_Battle_Frame.gameObject.SetActive(false);			
			m_Friend_Present_Time_Frame.gameObject.SetActive(false);			
			
			m_Friend_Present.gameObject.SetActive(false);
			m_Friend_Info.gameObject.SetActive(false);
		}
		else
		{
			m_Friend_Present_Frame.gameObject.SetActive(true);
			
			m_Friend_Back.gameObject.SetActive(true);
			m_Friend_Back_My.gameObject.SetActive(false);
			
			// Both gift indicators start hidden; only SetOwnerSetting turns one of them on.
			m_Friend_Present_On.gameObject.SetActive(false);
			m_Friend_Present_Off.gameObject.SetActive(false);
			
			m_Friend_Battle_Frame.gameObject.SetActive(true);
			m_Friend_Present.gameObject.SetActive(true);
			m_Friend_Info.gameObject.SetActive(true);
			
			// Remaining battle cooldown; zero or less means a battle request can be sent now. For
			// example, expiry 1000 at command time 400 leaves 600, which shows the timer and
			// clears the send flag.
			long v_iFriendTime = m_Friend_List.iBattleOffExpireDate - UserManager.instance.GetCommandTime() ;
			
			if(v_iFriendTime <= 0)
			{
				m_Friend_Battle_Time_Frame.gameObject.SetActive(false);			
				m_Friend_Battle.GetComponent<Friend_Battle_Button>().Friend_Send_Battle_Flag(true);
			}
			else
			{
				m_Friend_Battle_Time_Frame.gameObject.SetActive(true);
				m_fBattleRefreshTimer = m_Friend_List.iBattleOffExpireDate;
				m_Friend_Battle_Time_Text.GetComponent<UILabel>().text = Total_Scroll_Manager.instance.GetTime_HourMin_Setting((int)v_iFriendTime);		
				m_Friend_Battle.GetComponent<Friend_Battle_Button>().Friend_Send_Battle_Flag(false);
			}
			m_Friend_Battle.GetComponent<Friend_Battle_Button>().FriendInfoSetting(m_Friend_List);
			
			
			m_Friend_Present.GetComponent<Friend_Present_Button>().SetFriendInfo(m_Friend_List);			
			// The time button receives the raw gift expiry timestamp, not the remaining time
			// computed below.
			m_Friend_Present_Time_Frame.GetComponent<Friend_Time_Button>().Friend_Delay_Time(m_Friend_List.iGiftOffExpireDate);

			long v_iTime = m_Friend_List.iGiftOffExpireDate - UserManager.instance.GetCommandTime() ;

			if(v_iTime <= 0)
			{
				m_Friend_Present_Time_Frame.gameObject.SetActive(false);
				m_Friend_Present.GetComponent<Friend_Present_Button>().Set_Present_Send_Flag(true);
			}
			else
			{
				m_fPresentRefreshTimer = m_Friend_List.iGiftOffExpireDate;
				m_Friend_Present_Time_Frame.gameObject.SetActive(true);
				m_Friend_Present.GetComponent<Friend_Present_Button>().Set_Present_Send_Flag(false);
				m_Friend_Present_Time_Text.GetComponent<UILabel>().text = Total_Scroll_Manager.instance.GetTime_HourMin_Setting((int)v_iTime) ;
			}			
		}
	}
		
	/// <summary>
	/// Chooses which of the two gift indicators is visible. The setup hides both, so neither shows
	/// until this is called.
	/// </summary>
	public void SetOwnerSetting(bool flag)
	{
		if(flag)
		{
			m_Friend_Present_On.gameObject.SetActive(true);
			m_Friend_Present_Off.gameObject.SetActive(false);
		}
		else
		{
			m_Friend_Present_On.gameObject.SetActive(false);
			m_Friend_Present_Off.gameObject.SetActive(true);			
		}
	}
	
	void Update () 
	{
		// When both send flags are set there is nothing left to count down, so the frame ends
		// before the timer is touched.
		if(m_Friend_Present.GetComponent<Friend_Present_Button>().Get_Present_Send_Flag() && 
			m_Friend_Battle.GetComponent<Friend_Battle_Button>().Get_Send_Battle_Flag())
		{
			return;	
		}
		deltaTime += Time.deltaTime;		
		if( deltaTime >= 1 )
		{
			// Each cooldown is handled on its own. While its flag is clear, its label is redrawn
			// from the stored timestamp. Once the remaining time reaches zero, the timer frame is
			// hidden and the flag set, which stops further checks for it.
			if(!m_Friend_Present.GetComponent<Friend_Present_Button>().Get_Present_Send_Flag())
			{
				long v_iTime = m_fPresentRefreshTimer - UserManager.instance.GetCommandTime() ;
				if(v_iTime > 0)
				{
					m_Friend_Present_Time_Text.GetComponent<UILabel>().text = Total_Scroll_Manager.instance.GetTime_HourMin_Setting((int)v_iTime) ;
				}
				else
				{
					m_Friend_Present_Time_Frame.gameObject.SetActive(false);
					m_Friend_Present.GetComponent<Friend_Present_Button>().Set_Present_Send_Flag(true);
				}
			}
			
			if(!m_Friend_Battle.GetComponent<Friend_Battle_Button>().Get_Send_Battle_Flag())
			{
				long v_iTime = m_fBattleRefreshTimer - UserManager.instance.GetCommandTime();
				if(v_iTime > 0)
				{
					m_Friend_Battle_Time_Text.GetComponent<UILabel>().text = Total_Scroll_Manager.instance.GetTime_HourMin_Setting((int)v_iTime) ;
				}
				else
				{
					m_Friend_Battle_Time_Frame.gameObject.SetActive(false);
					m_Friend_Battle.GetComponent<Friend_Battle_Button>().Friend_Send_Battle_Flag(true);
				}
			}
		}
	}
}
