/*
 * Awake is empty, so adding this component to an object plays no sound and has no other effect.
 */
using UnityEngine;

public class Critical_Hit_Sound : MonoBehaviour
{
    void Awake()
    {
    }
}
