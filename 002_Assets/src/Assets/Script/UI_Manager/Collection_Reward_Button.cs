/*
 * Reward button on a collection achievement card. When a reward is claimable it plays an OK sound
 * and sends the take-reward packet for the stored achievement StaticID; otherwise it only plays a
 * warning sound.
 */
using UnityEngine;

public class Collection_Reward_Button : MonoBehaviour
{
    private bool m_bRewardFlag = false;     // 보상 받기 가능
    private int m_RewardNumber = 0;         // 업적 StaticID

	void OnClick ()
    {
        // Defaults to false, so a button never given SetRewardFlag(true) only warns.
        if (m_bRewardFlag)
        {
            Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONOK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

            // 보상 받기 (받으면 HeroCollectionManager.RewardCompleteSetting)
            TakeCollectionRewardPacket.instance.TakeCollectionRewardPacketSendMessage(m_RewardNumber);
        }
        else
        {
            Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_WARNING, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
        }
    }

    public void SetRewardFlag(bool Flag)
    {
        m_bRewardFlag = Flag;
    }

    public void SetRewardNumber(int StaticID)
    {
        m_RewardNumber = StaticID;
    }
}
