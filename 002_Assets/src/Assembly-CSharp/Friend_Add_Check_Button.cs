/*
 * Toggles one friend's selection for inviting: the friend manager returns the new checked state,
 * and every child named "check" is shown or hidden to match.
 */
using UnityEngine;

public class Friend_Add_Check_Button : MonoBehaviour {
	private C2SHub2Manager.FriendDataInfo FriendInfo;
	#region UNITY CALLBACKS


	void OnClick() {
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT,Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		bool check_flag = FriendManager.instance.SetAddFriendCheck(FriendInfo);
		// Passing true includes inactive children, so a hidden check mark is still found.
		Transform[] AllTransforms = gameObject.GetComponentsInChildren<Transform>(true);
		foreach (Transform child in AllTransforms) {
			if(child.name == "check") {
				child.gameObject.SetActive(check_flag);
			}
		}
	}


	#endregion
	
	public void SetFriendInfo(C2SHub2Manager.FriendDataInfo info) {
		FriendInfo = info;
	}
}
