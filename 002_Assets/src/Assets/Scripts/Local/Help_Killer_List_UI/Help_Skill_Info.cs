/*
 * Gives the labels of the skill help page their localization keys once, in Awake, through
 * LocalizeManager.instance.SetLocalTextKey. The fields are assigned in the Inspector, and any left
 * unset throws and stops the calls after it.
 */
using UnityEngine;

public class Help_Skill_Info : MonoBehaviour {
	public GameObject objInfo1Title;
	public GameObject objInfo1;
	
	public GameObject objInfo2Title;
	public GameObject objInfo2;
	
	/// <summary>
	/// objInfo3 and objInfo4 have no title objects, so the page uses three title keys for five info
	/// keys.
	/// </summary>
	public GameObject objInfo3;
	
	public GameObject objInfo4;
	
	public GameObject objInfo5Title;
	public GameObject objInfo5;

	void Awake()
	{
		LocalizeManager.instance.SetLocalTextKey(objInfo1Title.gameObject, String_Define.T_String.TB_SKILL_HELP_TITLE_01);
		LocalizeManager.instance.SetLocalTextKey(objInfo2Title.gameObject, String_Define.T_String.TB_SKILL_HELP_TITLE_02);
		// The title keys count only the sections that have a title, so the title of section five
		// takes key 03.
		LocalizeManager.instance.SetLocalTextKey(objInfo5Title.gameObject, String_Define.T_String.TB_SKILL_HELP_TITLE_03);
		
		LocalizeManager.instance.SetLocalTextKey(objInfo1.gameObject, String_Define.T_String.TB_SKILL_HELP_INFO_01);
		LocalizeManager.instance.SetLocalTextKey(objInfo2.gameObject, String_Define.T_String.TB_SKILL_HELP_INFO_02);
		LocalizeManager.instance.SetLocalTextKey(objInfo3.gameObject, String_Define.T_String.TB_SKILL_HELP_INFO_03);
		LocalizeManager.instance.SetLocalTextKey(objInfo4.gameObject, String_Define.T_String.TB_SKILL_HELP_INFO_04);
		LocalizeManager.instance.SetLocalTextKey(objInfo5.gameObject, String_Define.T_String.TB_SKILL_HELP_INFO_05);
	}
}
