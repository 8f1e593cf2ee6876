/*
 * Holds a user ID, mail ID and view-mode flag set by callers, and on click sends a battle-record
 * request built from them, with false as the last argument.
 */
using UnityEngine;


public class Friend_Info_Controller : MonoBehaviour
{
	private long UserID;
	
	private bool bViewMode;
	
	private long MailID;
	
	void OnClick()
	{	
		BattleRecordPacket.instance.BattleRecordPacketSendMessage(bViewMode, UserID, MailID, false);
	}
	
	public void SetFriendUserID(long FriendUserID)
	{
		UserID = FriendUserID;
	}
	
	public void SetViewMode(bool AllianceFlag)
	{
		bViewMode = AllianceFlag;
	}
	
	public void SetMailID(long iID)
	{
		MailID = iID;
	}
}
