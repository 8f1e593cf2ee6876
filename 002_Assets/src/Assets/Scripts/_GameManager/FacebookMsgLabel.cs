/*
 * Hides its own object on wake whenever the reported language code equals "ZHO".
 */
using UnityEngine;

public class FacebookMsgLabel : MonoBehaviour
{
    void Awake()
    {
        if (ValrefenModuleManager.instance.CallC2SGetLanguage() == "ZHO")
        {
            this.gameObject.SetActive(false);
        }
    }
}
