/*
 * Sets the title and summary objects to their localized new-version text keys once, when the
 * component wakes.
 */
using UnityEngine;

public class NewPopupInfo : MonoBehaviour
{

    public GameObject objTitle;
    public GameObject objSummary;

    // Use this for initialization
    void Awake()
    {
        LocalizeManager.instance.SetLocalTextKey(objTitle, String_Define.T_String.TB_NEWVERSION_TITLE);
        LocalizeManager.instance.SetLocalTextKey(objSummary, String_Define.T_String.TB_NEWVERSION_SUMMARY);
    }
}
