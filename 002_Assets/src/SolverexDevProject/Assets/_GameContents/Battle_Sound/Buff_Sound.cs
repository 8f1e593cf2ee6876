/*
 * Plays the magic-buff sound once on the main channel when this component's object wakes.
 */
using UnityEngine;

public class Buff_Sound : MonoBehaviour
{
    void Awake()
    {
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.BATTLE_MAGIC_BUFF, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
    }
}
