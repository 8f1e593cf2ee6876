/*
 * In Awake, schedules the second healing sound on the main channel after m_fDelaySound, as
 * DF_AllHeal and HoyWaterfall_Sound do.
 */
using UnityEngine;

public class GreateHealing_Sound : MonoBehaviour
{
    public float m_fDelaySound = 0f;

    void Awake()
    {
        Sound_Effect_Manager_fix.instance.SoundDelay(m_fDelaySound, Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.BATTLE_MAGIN_HEALING_02, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
    }
}
