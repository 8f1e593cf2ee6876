/*
 * Plays the magic-curse sound once on the main channel when this component's object wakes.
 */
using UnityEngine;

public class Curse_Sound : MonoBehaviour
{
    void Awake()
    {
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.BATTLE_MAGIC_CURSE, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
    }
}
