/*
 * Plays the shared BATTLE_READY_EFFECT sound at once on the main channel when this component's
 * object wakes.
 */
using UnityEngine;

public class RE_MultiShot : MonoBehaviour
{
    void Awake()
    {
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.BATTLE_READY_EFFECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
    }
}
