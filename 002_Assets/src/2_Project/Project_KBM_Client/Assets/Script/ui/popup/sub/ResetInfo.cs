/*
 * Prepares the reset popup for one of two steps and returns its root object. GetResetPopupImg
 * first shows ObjReset and hides both option panels, then the RESETTYPE value decides which panel,
 * texts and ObjZback come on. The first step localizes two texts; the second clears ObjResetText4
 * and localizes ObjResetText3.
 */
using UnityEngine;

public class ResetInfo : MonoBehaviour {
	
	public GameObject ObjReset;
	public GameObject ObjResetOptionFirst;
	public GameObject ObjResetOptionSeceond;
	public GameObject ObjZback;
	
	public GameObject ObjResetText1;
	public GameObject ObjResetText2;
	public GameObject ObjResetText3;
	public GameObject ObjResetText4;
	
	
	public GameObject GetResetPopupImg(RESETTYPE index)
	{
		ObjReset.SetActive(true);
		ObjResetOptionSeceond.SetActive(false);
		ObjResetOptionFirst.SetActive(false);	
					
		switch(index)
		{	
				case RESETTYPE.FIRSTRESET:
				ObjResetOptionFirst.SetActive(true);
				ObjResetText1.SetActive(true);
				ObjResetText2.SetActive(true);
				LocalizeManager.instance.SetLocalTextKey(ObjResetText1.gameObject,String_Define.T_String.TB_OPTION_RESET_RE_TEXT);
				LocalizeManager.instance.SetLocalTextKey(ObjResetText2.gameObject,String_Define.T_String.TB_OPTION_RESET_SUMMARY_TEXT);
				

				ObjZback.SetActive(true);				
				break;
				
				case RESETTYPE.SECECONDRESET:
				ObjResetOptionSeceond.SetActive(true);
				ObjZback.SetActive(true);
				
				ObjResetText4.SetActive(true);
				ObjResetText3.SetActive(true);			
				
				// The label is emptied before its font is localized, so it shows no text until
				// something else fills it.
				ObjResetText4.GetComponent<UILabel>().text = string.Empty;
				LocalizeManager.instance.SetLaocalizeFont(ObjResetText4.gameObject);
				LocalizeManager.instance.SetLocalTextKey(ObjResetText3.gameObject,String_Define.T_String.TB_OPTION_RESET_WIZARD_TEXT);
				break;
	
		}
			
      return ObjReset;
	
	}
	/// <summary>
	/// Any value other than these two leaves both option panels hidden and only ObjReset shown.
	/// </summary>
	public enum RESETTYPE
	{
		   FIRSTRESET=0,
			SECECONDRESET=1,
	}
}
