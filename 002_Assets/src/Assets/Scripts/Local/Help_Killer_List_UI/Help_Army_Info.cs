/*
 * Fills the fixed labels of the army help page with localization keys, once, when Unity calls
 * Awake on the component. Every field is a scene object wired in the Inspector. Each line of Awake
 * hands one of those objects to LocalizeManager.instance.SetLocalTextKey together with a key from
 * String_Define.T_String, and the text itself comes from that manager. No state is kept after
 * Awake, so a change to a key in this method only shows on the next instantiation.
 */
using UnityEngine;

public class Help_Army_Info : MonoBehaviour {
	public GameObject		objInfo1Title;
	public GameObject		objInfo1;
	
	public GameObject		objInfo2Title;
	public GameObject		objInfo2;
	
	/// <summary>
	/// objInfo3 has no title field, and TB_HELP_ARMY_TITLE_03 is not used in this method; only
	/// title keys 01, 02, 04 and 05 are assigned.
	/// </summary>
	public GameObject		objInfo3;
	
	public GameObject		objInfo4Title;
	public GameObject		objInfo4;
	
	public GameObject		objInfo5Title;
	/// <summary>
	/// The six type labels take INFOTYPE keys 01 to 06 in field order.
	/// </summary>
	public GameObject		objInfoType1;
	public GameObject		objInfoType2;
	public GameObject		objInfoType3;
	public GameObject		objInfoType4;
	public GameObject		objInfoType5;
	public GameObject		objInfoType6;
	
	public GameObject		objInfo6Title;
	public GameObject		objInfo6Sub;
	public GameObject		objInfo6Info1;
	public GameObject		objInfo6Info1Summary;
	public GameObject		objInfo6Info2;
	public GameObject		objInfo6Info2Summary;
	public GameObject		objInfo6Info3;
	public GameObject		objInfo6Info3Summary;
	
	public GameObject		objInfo7Title;
	public GameObject		objInfo7Sub;
	/// <summary>
	/// There is one label for each star count from 1 to 6, and Awake gives all six the same
	/// MATERIAL key.
	/// </summary>
	public GameObject		objInfo7_1starInfo;
	public GameObject		objInfo7_2starInfo;
	public GameObject		objInfo7_3starInfo;
	public GameObject		objInfo7_4starInfo;
	public GameObject		objInfo7_5starInfo;
	public GameObject		objInfo7_6starInfo;
	
	void Awake()
	{
		// .gameObject on a GameObject field returns that same object, so each call receives the
		// Inspector-assigned object itself.
		LocalizeManager.instance.SetLocalTextKey(objInfo1Title.gameObject, String_Define.T_String.TB_HELP_ARMY_TITLE_01);
		LocalizeManager.instance.SetLocalTextKey(objInfo2Title.gameObject, String_Define.T_String.TB_HELP_ARMY_TITLE_02);
		LocalizeManager.instance.SetLocalTextKey(objInfo4Title.gameObject, String_Define.T_String.TB_HELP_ARMY_TITLE_04);
		LocalizeManager.instance.SetLocalTextKey(objInfo5Title.gameObject, String_Define.T_String.TB_HELP_ARMY_TITLE_05);
		
		LocalizeManager.instance.SetLocalTextKey(objInfo1.gameObject, String_Define.T_String.TB_HELP_ARMY_INFO_01);
		LocalizeManager.instance.SetLocalTextKey(objInfo2.gameObject, String_Define.T_String.TB_HELP_ARMY_INFO_02);
		LocalizeManager.instance.SetLocalTextKey(objInfo3.gameObject, String_Define.T_String.TB_HELP_ARMY_INFO_03);
		LocalizeManager.instance.SetLocalTextKey(objInfo4.gameObject, String_Define.T_String.TB_HELP_ARMY_INFO_04);
		LocalizeManager.instance.SetLocalTextKey(objInfoType1.gameObject, String_Define.T_String.TB_HELP_ARMY_INFOTYPE_01);
		LocalizeManager.instance.SetLocalTextKey(objInfoType2.gameObject, String_Define.T_String.TB_HELP_ARMY_INFOTYPE_02);
		LocalizeManager.instance.SetLocalTextKey(objInfoType3.gameObject, String_Define.T_String.TB_HELP_ARMY_INFOTYPE_03);
		LocalizeManager.instance.SetLocalTextKey(objInfoType4.gameObject, String_Define.T_String.TB_HELP_ARMY_INFOTYPE_04);
		LocalizeManager.instance.SetLocalTextKey(objInfoType5.gameObject, String_Define.T_String.TB_HELP_ARMY_INFOTYPE_05);
		LocalizeManager.instance.SetLocalTextKey(objInfoType6.gameObject, String_Define.T_String.TB_HELP_ARMY_INFOTYPE_06);
		
		// The sixth section uses the HERO_DISASSEMBLE keys: a title, a sub text, then three
		// info/summary pairs. In each pair the summary key is the info key with a trailing
		// underscore.
		LocalizeManager.instance.SetLocalTextKey(objInfo6Title.gameObject, String_Define.T_String.TB_HELP_ARMY_INFO_HERO_DISASSEMBLE_TITLE);
		LocalizeManager.instance.SetLocalTextKey(objInfo6Sub.gameObject, String_Define.T_String.TB_HELP_ARMY_INFO_HERO_DISASSEMBLE_INFO);
		LocalizeManager.instance.SetLocalTextKey(objInfo6Info1.gameObject, String_Define.T_String.TB_HELP_ARMY_INFO_HERO_DISASSEMBLE_SUBINFO1);
		LocalizeManager.instance.SetLocalTextKey(objInfo6Info1Summary.gameObject, String_Define.T_String.TB_HELP_ARMY_INFO_HERO_DISASSEMBLE_SUBINFO1_);
		LocalizeManager.instance.SetLocalTextKey(objInfo6Info2.gameObject, String_Define.T_String.TB_HELP_ARMY_INFO_HERO_DISASSEMBLE_SUBINFO2);
		LocalizeManager.instance.SetLocalTextKey(objInfo6Info2Summary.gameObject, String_Define.T_String.TB_HELP_ARMY_INFO_HERO_DISASSEMBLE_SUBINFO2_);
		LocalizeManager.instance.SetLocalTextKey(objInfo6Info3.gameObject, String_Define.T_String.TB_HELP_ARMY_INFO_HERO_DISASSEMBLE_SUBINFO3);
		LocalizeManager.instance.SetLocalTextKey(objInfo6Info3Summary.gameObject, String_Define.T_String.TB_HELP_ARMY_INFO_HERO_DISASSEMBLE_SUBINFO3_);
		
		
		// The seventh section reuses the HERO_DISASSEMBLE key family: RARE for the title, RAREINFO
		// for the sub text, then MATERIAL for every star row.
		LocalizeManager.instance.SetLocalTextKey(objInfo7Title.gameObject, String_Define.T_String.TB_HELP_ARMY_INFO_HERO_DISASSEMBLE_RARE);
		LocalizeManager.instance.SetLocalTextKey(objInfo7Sub.gameObject, String_Define.T_String.TB_HELP_ARMY_INFO_HERO_DISASSEMBLE_RAREINFO);
		LocalizeManager.instance.SetLocalTextKey(objInfo7_1starInfo.gameObject, String_Define.T_String.TB_HELP_ARMY_INFO_HERO_DISASSEMBLE_MATERIAL);
		LocalizeManager.instance.SetLocalTextKey(objInfo7_2starInfo.gameObject, String_Define.T_String.TB_HELP_ARMY_INFO_HERO_DISASSEMBLE_MATERIAL);
		LocalizeManager.instance.SetLocalTextKey(objInfo7_3starInfo.gameObject, String_Define.T_String.TB_HELP_ARMY_INFO_HERO_DISASSEMBLE_MATERIAL);
		LocalizeManager.instance.SetLocalTextKey(objInfo7_4starInfo.gameObject, String_Define.T_String.TB_HELP_ARMY_INFO_HERO_DISASSEMBLE_MATERIAL);
		LocalizeManager.instance.SetLocalTextKey(objInfo7_5starInfo.gameObject, String_Define.T_String.TB_HELP_ARMY_INFO_HERO_DISASSEMBLE_MATERIAL);
		LocalizeManager.instance.SetLocalTextKey(objInfo7_6starInfo.gameObject, String_Define.T_String.TB_HELP_ARMY_INFO_HERO_DISASSEMBLE_MATERIAL);
	}
}
