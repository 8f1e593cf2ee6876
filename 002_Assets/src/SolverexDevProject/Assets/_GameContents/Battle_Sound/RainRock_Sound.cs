/*
 * In Awake, schedules the first and then the second rain-rock sound on the main channel, each with
 * its own delay field.
 */
using UnityEngine;

public class RainRock_Sound : MonoBehaviour
{
    public float m_fDelaySound = 0f;
    /// <summary>
    /// Defaults give 0 for the first sound and 2 for the second; both are passed independently, so
    /// keep the second larger if it must follow.
    /// </summary>
    public float m_fDelaySound2 = 2f;

    void Awake()
    {
        Sound_Effect_Manager_fix.instance.SoundDelay(m_fDelaySound, Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.BATTLE_MAGIC_RAINROCKFIRST, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
        Sound_Effect_Manager_fix.instance.SoundDelay(m_fDelaySound2, Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.BATTLE_MAGIC_RAINROCKSECOND, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
    }
}
