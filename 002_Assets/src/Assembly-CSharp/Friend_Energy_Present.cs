/*
 * Keeps a friend record given through SetFriendInfo; a click only plays the object sound.
 */
using UnityEngine;

public class Friend_Energy_Present : MonoBehaviour {
	private FriendManager.FriendDto FriendInfo;
	void OnClick() {
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT,Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
	}
	public void SetFriendInfo(FriendManager.FriendDto info) {
		FriendInfo = info;
	}
}
