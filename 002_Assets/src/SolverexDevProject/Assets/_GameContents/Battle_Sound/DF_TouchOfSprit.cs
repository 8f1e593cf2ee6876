/*
 * In Awake, schedules the second healing sound on the main channel after the delay held in
 * m_Delay.
 */
using UnityEngine;

public class DF_TouchOfSprit : MonoBehaviour
{
    public float m_Delay = 0f;

    void Awake()
    {
        Sound_Effect_Manager_fix.instance.SoundDelay(m_Delay, Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.BATTLE_MAGIN_HEALING_02, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
    }
}
