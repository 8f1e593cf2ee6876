/*
 * Builds one invite entry per checked friend, typed as a hub or Facebook invite, and reports one
 * analytics event for each type that has entries. All invites then go out in a single send, and
 * nothing is sent when no friend is checked.
 */
using UnityEngine;
using System.Collections.Generic;

public class Friend_Add_List_Button : MonoBehaviour {
	public Friend_Add_List_Button() {
	}
	void OnClick() {
		List<C2SHub2Manager.FriendDataInfo> Friend_info = FriendManager.instance.GetAddCheckFriendList();
		List<InvFriendPacket.InviteInfo> Invite_List = new List<InvFriendPacket.InviteInfo>();
		int CoHubCount = 0;
		int FacebookCount = 0;
		for(int i=0;i<Friend_info.Count;i++) {
			InvFriendPacket.InviteInfo Invite_Info = new InvFriendPacket.InviteInfo();
			// A friend of neither type keeps the default iInviteType and is still added to the
			// list and sent.
			if(Friend_info[i].eFriendType ==  C2SHub2Manager.FriendType.C2SHUB) {
				Invite_Info.iInviteType = FriendManager.InviteType.hub;
				CoHubCount++;
			}
			else if(Friend_info[i].eFriendType ==  C2SHub2Manager.FriendType.FACKBOOK) {
				Invite_Info.iInviteType = FriendManager.InviteType.facebook;
				FacebookCount++;
			}
			// The social UID string is parsed as a 64-bit integer; a non-numeric value throws here
			// and stops the whole send.
			Invite_Info.szInviteFriendUid = System.Convert.ToInt64(Friend_info[i].strSocialUID);
			Invite_List.Add(Invite_Info);	
		}
		// Example: two hub friends and one Facebook friend give counts 2 and 1, so two events
		// fire.
		if(CoHubCount>0) {
			KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.FrieventInvite,
					KontagentManager.ST2INDEX.HUB_FRIEND,KontagentManager.instance.GetST2(KontagentManager.ST2INDEX.HUB_FRIEND),CoHubCount);
		}
		if(FacebookCount>0) {
			KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.FrieventInvite,
					KontagentManager.ST2INDEX.FACEBOOK_FRIEND,KontagentManager.instance.GetST2(KontagentManager.ST2INDEX.FACEBOOK_FRIEND),FacebookCount);
		}
		if(Friend_info.Count>0) {
			C2SHub2Manager.instance.SendInviteGameMsgAllUser(Invite_List);	
		}
	}
}
