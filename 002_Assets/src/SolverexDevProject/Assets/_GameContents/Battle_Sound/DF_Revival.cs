/*
 * In Awake, schedules the magic-curse sound after m_fDelaySound; Revival_Sound uses a separate
 * revival index instead.
 */
using UnityEngine;

public class DF_Revival : MonoBehaviour
{
    public float m_fDelaySound = 0f;

    void Awake()
    {
        Sound_Effect_Manager_fix.instance.SoundDelay(m_fDelaySound, Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.BATTLE_MAGIC_CURSE, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
    }
}
