/*
 * In Awake, schedules two sun-cut sounds on the main channel, each with its own delay field.
 */
using UnityEngine;

public class DF_CuttingSun : MonoBehaviour
{
    public float m_fDelaySound = 0f;
    /// <summary>
    /// With the defaults 0 and 2.0, SUN_CUT_01 gets the shorter delay, but each value is passed
    /// separately, so raising the first does not push back the second.
    /// </summary>
    public float m_fDelaySound_2st = 2.0f;

    /// <summary>
    /// Inspector and prefab values are deserialized before Awake, so both calls use the edited
    /// delays.
    /// </summary>
    void Awake()
    {
        Sound_Effect_Manager_fix.instance.SoundDelay(m_fDelaySound, Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.BATTLE_SUN_CUT_01, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
        Sound_Effect_Manager_fix.instance.SoundDelay(m_fDelaySound_2st, Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.BATTLE_SUN_CUT_02, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
    }
}
