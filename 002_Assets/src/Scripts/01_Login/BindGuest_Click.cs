/*
 * Click handler for this object; it takes no action.
 */
using UnityEngine;

public class BindGuest_Click : MonoBehaviour 
{
    void OnClick()
    {
    }
}
