/*
 * In Awake, schedules the BATTLE_MULTI_SHOP sound on the main channel after the delay held in
 * m_Delay.
 */
using UnityEngine;

public class DF_MultiShot : MonoBehaviour
{
    public float m_Delay = 0f;

    void Awake()
    {
        Sound_Effect_Manager_fix.instance.SoundDelay(m_Delay, Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.BATTLE_MULTI_SHOP, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
    }
}
