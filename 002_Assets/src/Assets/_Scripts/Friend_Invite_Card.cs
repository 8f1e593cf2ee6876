/*
 * Shows a page of up to three social friends in an invite list. SetFriendInviteInfo hides all
 * slots, keeps the caller's list and passes each entry in the window starting at Pos to
 * Friend_Invite_Card_Setting, with slot index 0, 1 or 2. That method fills the matching slot: type
 * badge, name, an avatar loaded by a coroutine started on this component, and two checks against
 * FriendManager lists. One check marks friends already in the invite list; the other,
 * GetChechFlag, marks friends in the add-check list. The two checks compare UIDs in different
 * ways.
 */
using UnityEngine;
using System;

public class Friend_Invite_Card: MonoBehaviour
{
	public GameObject m_Friend_Slot1;
	public GameObject m_Friend_Slot2;
	public GameObject m_Friend_Slot3;
	public GameObject m_Friend_Slot_SMS;
	public GameObject m_Friend_Slot_Facebook;
	public GameObject m_Slot1_SMS;
	public GameObject m_Slot1_Facebook;
	public GameObject m_Slot1_More;
	public GameObject m_Slot1_Friend;
	public GameObject m_Slot1_Friend_Img;
	public GameObject m_Slot1_Friend_Name;
	public GameObject m_Slot1_Friend_Galrarex;
	public GameObject m_Slot1_Friend_Facebook;
	public GameObject m_Slot1_Friend_Add;
	public GameObject m_Slot1_Friend_Check;
	public GameObject m_Slot1_Friend_Check_Box;
	public GameObject m_Slot2_SMS;
	public GameObject m_Slot2_Facebook;
	public GameObject m_Slot2_More;
	public GameObject m_Slot2_Friend;
	public GameObject m_Slot2_Friend_Img;
	public GameObject m_Slot2_Friend_Name;
	public GameObject m_Slot2_Friend_Galrarex;
	public GameObject m_Slot2_Friend_Facebook;
	public GameObject m_Slot2_Friend_Add;
	public GameObject m_Slot2_Friend_Check;
	public GameObject m_Slot2_Friend_Check_Box;
	public GameObject m_Slot3_SMS;
	public GameObject m_Slot3_Facebook;
	public GameObject m_Slot3_More;
	public GameObject m_Slot3_Friend;
	public GameObject m_Slot3_Friend_Img;
	public GameObject m_Slot3_Friend_Name;
	public GameObject m_Slot3_Friend_Galrarex;
	public GameObject m_Slot3_Friend_Facebook;
	public GameObject m_Slot3_Friend_Add;
	public GameObject m_Slot3_Friend_Check;
	public GameObject m_Slot3_Friend_Check_Box;				
	
	int My_Level;
	int My_Coin;
	int My_Gem;
	
	/// <summary>
	/// Holds the list last passed to SetFriendInviteInfo; the assignment keeps the caller's list
	/// object rather than a copy.
	/// </summary>
	System.Collections.Generic.List<C2SHub2Manager.FriendDataInfo> m_FriendInfo = new System.Collections.Generic.List<C2SHub2Manager.FriendDataInfo>();
	
	public void SetFriendInviteInfo(System.Collections.Generic.List<C2SHub2Manager.FriendDataInfo> FriendInfo,int Pos)
	{
		// The SMS and Facebook slots are hidden here and nothing in this class shows them again,
		// so every page is made of friend slots only.
		m_Friend_Slot1.gameObject.SetActive(false);
		m_Friend_Slot2.gameObject.SetActive(false);
		m_Friend_Slot3.gameObject.SetActive(false);
		m_Friend_Slot_SMS.gameObject.SetActive(false);
		m_Friend_Slot_Facebook.gameObject.SetActive(false);
		
		m_FriendInfo = FriendInfo;
		
		// The window is clamped to the list end. With 7 friends and Pos 6, the limit 9 drops to 7,
		// so only index 6 is drawn into slot 0 and the other two slots stay hidden. A Pos at or
		// past the end draws nothing.
		int v_iLimitRealSlot = Pos + 3;
		
		if(FriendInfo.Count < v_iLimitRealSlot)
		{
			v_iLimitRealSlot = FriendInfo.Count;
		}
		int v_RealSlot = 0;
		for(int i=Pos;i<v_iLimitRealSlot;i++)
		{
			Friend_Invite_Card_Setting(m_FriendInfo[i],v_RealSlot,i);		
			v_RealSlot++;
		}	
	}
	
	void Friend_Invite_Card_Setting(C2SHub2Manager.FriendDataInfo FriendInfo, int Slot, int RealSlot)
	{	
		bool v_bFlag = false;
			
		System.Collections.Generic.List<FriendManager.InviteFriendDto> v_Invite_Flag = FriendManager.instance.GetFriendInviteList();
		
		// UIDs are parsed as 64-bit integers, so a leading zero does not matter. A non-numeric UID
		// makes Convert.ToInt64 throw FormatException, and a null string becomes 0. The loop keeps
		// scanning after a match.
		for(int i=0;i<v_Invite_Flag.Count;i++)
		{
			if(Convert.ToInt64(v_Invite_Flag[i].szInviteFriendUid) == Convert.ToInt64(FriendInfo.strSocialUID))
			{
				v_bFlag = true;
			}
		}
		
		// The parsed UID is used as the avatar key for the image request.
		long v_Key = Convert.ToInt64(FriendInfo.strSocialUID);
		
		// Slot selects one of three hand-written copies of the same steps on different objects; a
		// value outside 0 to 2 leaves everything untouched.
		if(Slot == 0)
		{
			m_Friend_Slot1.gameObject.SetActive(true);
			m_Friend_Slot1.GetComponent<Friend_Add_Check_Button>().SetFriendInfo(FriendInfo);
			
			m_Slot1_SMS.gameObject.SetActive(false);
			m_Slot1_Facebook.gameObject.SetActive(false);
			m_Slot1_More.gameObject.SetActive(false);
			
			m_Slot1_Friend.gameObject.SetActive(true);
			// Only the two known friend types switch the badges; any other type leaves both badges
			// as they were.
			if(FriendInfo.eFriendType == C2SHub2Manager.FriendType.C2SHUB)
			{
				m_Slot1_Friend_Galrarex.gameObject.SetActive(true);
				m_Slot1_Friend_Facebook.gameObject.SetActive(false);				
			}
			else if(FriendInfo.eFriendType == C2SHub2Manager.FriendType.FACKBOOK)
			{
				m_Slot1_Friend_Galrarex.gameObject.SetActive(false);
				m_Slot1_Friend_Facebook.gameObject.SetActive(true);				
			}			
			// The image coroutine runs on this component, so Unity stops it if this GameObject is
			// deactivated or this component destroyed before it finishes.
			StartCoroutine(ImageStreamManager.instance.SetFriendImageSocialSchedule(m_Slot1_Friend_Img,v_Key,FriendInfo.strFacePic));
			m_Slot1_Friend_Name.GetComponent<UILabel>().text = FriendInfo.strGameID;				
						
			if(GetChechFlag(FriendInfo))
				m_Slot1_Friend_Check_Box.gameObject.SetActive(true);
			else
				m_Slot1_Friend_Check_Box.gameObject.SetActive(false);
			
			// The invite check is hidden for a friend already in the invite list, so it is only
			// shown for friends not yet invited.
			if(v_bFlag)
				m_Slot1_Friend_Check.gameObject.SetActive(false);
			else
				m_Slot1_Friend_Check.gameObject.SetActive(true);
		}
		else if(Slot == 1)
		{	
			m_Friend_Slot2.gameObject.SetActive(true);
			m_Friend_Slot2.GetComponent<Friend_Add_Check_Button>().SetFriendInfo(FriendInfo);
			
			m_Slot2_SMS.gameObject.SetActive(false);
			m_Slot2_Facebook.gameObject.SetActive(false);
			m_Slot2_More.gameObject.SetActive(false);
			
			m_Slot2_Friend.gameObject.SetActive(true);
			if(FriendInfo.eFriendType == C2SHub2Manager.FriendType.C2SHUB)
			{
				m_Slot2_Friend_Galrarex.gameObject.SetActive(true);
				m_Slot2_Friend_Facebook.gameObject.SetActive(false);				
			}
			else if(FriendInfo.eFriendType == C2SHub2Manager.FriendType.FACKBOOK)
			{
				m_Slot2_Friend_Galrarex.gameObject.SetActive(false);
				m_Slot2_Friend_Facebook.gameObject.SetActive(true);				
			}			
			StartCoroutine(ImageStreamManager.instance.SetFriendImageSocialSchedule(m_Slot2_Friend_Img,v_Key,FriendInfo.strFacePic));
			m_Slot2_Friend_Name.GetComponent<UILabel>().text = FriendInfo.strGameID;				
			
			if(GetChechFlag(FriendInfo))
				m_Slot2_Friend_Check_Box.gameObject.SetActive(true);
			else
				m_Slot2_Friend_Check_Box.gameObject.SetActive(false);
			
			if(v_bFlag)
				m_Slot2_Friend_Check.gameObject.SetActive(false);
			else
				m_Slot2_Friend_Check.gameObject.SetActive(true);
		}
		else if(Slot == 2)
		{	
			m_Friend_Slot3.gameObject.SetActive(true);
			m_Friend_Slot3.GetComponent<Friend_Add_Check_Button>().SetFriendInfo(FriendInfo);

			m_Slot3_SMS.gameObject.SetActive(false);
			m_Slot3_Facebook.gameObject.SetActive(false);
			m_Slot3_More.gameObject.SetActive(false);
			
			m_Slot3_Friend.gameObject.SetActive(true);
			if(FriendInfo.eFriendType == C2SHub2Manager.FriendType.C2SHUB)
			{
				m_Slot3_Friend_Galrarex.gameObject.SetActive(true);
				m_Slot3_Friend_Facebook.gameObject.SetActive(false);				
			}
			else if(FriendInfo.eFriendType == C2SHub2Manager.FriendType.FACKBOOK)
			{
				m_Slot3_Friend_Galrarex.gameObject.SetActive(false);
				m_Slot3_Friend_Facebook.gameObject.SetActive(true);				
			}			

			StartCoroutine(ImageStreamManager.instance.SetFriendImageSocialSchedule(m_Slot3_Friend_Img,v_Key,FriendInfo.strFacePic));
			m_Slot3_Friend_Name.GetComponent<UILabel>().text = FriendInfo.strGameID;				
						
			if(GetChechFlag(FriendInfo))
				m_Slot3_Friend_Check_Box.gameObject.SetActive(true);
			else
				m_Slot3_Friend_Check_Box.gameObject.SetActive(false);
			
			if(v_bFlag)
				m_Slot3_Friend_Check.gameObject.SetActive(false);
			else
				m_Slot3_Friend_Check.gameObject.SetActive(true);
		}			
		
	}

	public bool GetChechFlag(C2SHub2Manager.FriendDataInfo FriendInfo)
	{
		System.Collections.Generic.List<C2SHub2Manager.FriendDataInfo> v_Invite_Flag = FriendManager.instance.GetAddCheckFriendList();
		
		for(int i=0;i<v_Invite_Flag.Count;i++)
		{
			// Unlike the invite check, this compares the UID strings exactly, so "007" and "7"
			// count as different here though they match there. It returns on the first match, and
			// an empty add-check list gives false.
			if(v_Invite_Flag[i].strSocialUID == FriendInfo.strSocialUID)
			{
				return true;	
			}
		}
		
		return false;
	}
}
