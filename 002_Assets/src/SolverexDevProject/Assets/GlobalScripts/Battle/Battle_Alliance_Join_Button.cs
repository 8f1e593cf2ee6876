/*
 * Stores one user ID and, on click, plays the OK sound and sends a friend request for that ID.
 */
using UnityEngine;

public class Battle_Alliance_Join_Button : MonoBehaviour {
    /// <summary>
    /// new long() is 0, so a click before Set_Alliance_User_ID has run sends 0.
    /// </summary>
    private long m_Alliance_UserID = new long();

    private void OnClick()
    {
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONOK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
        RequestFriendPacket.instance.RequestFriendPacketSendMessage(m_Alliance_UserID);
    }

    public void Set_Alliance_User_ID(long user_id)
    {
        m_Alliance_UserID = user_id;
    }
}
