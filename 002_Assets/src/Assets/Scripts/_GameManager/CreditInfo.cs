/*
 * Sets the localized credit title and people text on wake, and keeps an option frame reference
 * that it hides as soon as one is handed in.
 */
using UnityEngine;

public class CreditInfo : MonoBehaviour
{
    public GameObject objCreditText;
    public GameObject objCreditTitle;
    public GameObject objOption;

    public GameObject objBackBtn;

    void Awake()
    {
        LocalizeManager.instance.SetLocalTextKey(objCreditTitle, String_Define.T_String.TB_OPTION_CREDIT_TEXT);
        LocalizeManager.instance.SetLocalTextKey(objCreditText, String_Define.T_String.TB_OPTION_CREDIT_PEOPLE_TEXT);
    }

    public void SetOptionFrame(GameObject obj)
    {
        objOption = obj;
        objOption.SetActive(false);
    }
}
