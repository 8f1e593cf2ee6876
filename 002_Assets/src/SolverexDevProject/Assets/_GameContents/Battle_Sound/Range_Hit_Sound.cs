/*
 * Plays the range-hit sound once on the main channel, with no delay, when this component's object
 * wakes.
 */
using UnityEngine;

public class Range_Hit_Sound : MonoBehaviour
{
    void Awake()
    {
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.BATTLE_RANGEBEHIT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
    }
}
