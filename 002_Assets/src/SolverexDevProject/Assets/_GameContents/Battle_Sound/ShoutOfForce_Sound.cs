/*
 * In Awake, schedules the magic-buff sound on the main channel after m_fDelaySound, the same index
 * as ShoutOfPatience_Sound and Buff_Sound.
 */
using UnityEngine;

public class ShoutOfForce_Sound : MonoBehaviour
{
    public float m_fDelaySound = 0f;

    void Awake()
    {
        Sound_Effect_Manager_fix.instance.SoundDelay(m_fDelaySound, Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.BATTLE_MAGIC_BUFF, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
    }
}
