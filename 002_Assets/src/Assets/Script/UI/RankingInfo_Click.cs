/*
 * Holds a user ID set by SetRequestUserInfoId and requests that user's battle record when clicked.
 */
using UnityEngine;
using RANKING = RankingManager;

public class RankingInfo_Click : MonoBehaviour {

    private long User_id;

    void OnClick()
    {
        BattleRecordPacket.instance.BattleRecordPacketSendMessage(false, User_id, 0, true);
    }

    public void SetRequestUserInfoId(long _User_id)
    {
        User_id = _User_id;
    }
}
