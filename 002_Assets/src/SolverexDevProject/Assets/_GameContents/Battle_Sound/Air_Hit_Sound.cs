/*
 * Plays the air-hit sound once on the main channel when this component's object wakes.
 */
using UnityEngine;

public class Air_Hit_Sound : MonoBehaviour
{
    void Awake()
    {
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.BATTLE_AIRBEHIT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
    }
}
