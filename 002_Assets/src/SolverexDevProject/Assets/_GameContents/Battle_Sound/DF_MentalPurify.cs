/*
 * In Awake, schedules the mental sound effect on the main channel after the delay held in
 * m_fDelaySound.
 */
using UnityEngine;

public class DF_MentalPurify : MonoBehaviour
{
    public float m_fDelaySound = 0f;

    void Awake()
    {
        Sound_Effect_Manager_fix.instance.SoundDelay(m_fDelaySound, Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.BATTLE_MENTAL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
    }
}
