/*
 * Assigns localization keys to the labels of the item help page when Unity calls Awake. The page
 * has three parts: the grade list from SS down to D, the set-item description, and the per-slot
 * option list. Each public field is an Inspector-wired text object, passed with one
 * String_Define.T_String key to LocalizeManager.instance.SetLocalTextKey. Several keys are shared
 * by many labels, so editing the text of one key changes every row that uses it. Nothing runs
 * after Awake and no state is kept.
 */
using UnityEngine;

public class Help_Item_Info : MonoBehaviour {
	public GameObject		objHelpItemGradeTitle;
	public GameObject		objHelpItrmGradeSub;
	
	/// <summary>
	/// The grades differ in which rows they have. SS, S and A each have a set-option, an ability
	/// and an option row, B has ability and option, and C and D have ability only.
	/// </summary>
	public GameObject		objHelpItemSSSetOption;
	public GameObject		objHelpItemSSAbility;
	public GameObject		objHelpItemSSOption;
	
	public GameObject		objHelpItemSSetOption;
	
	public GameObject		objHelpItemSAbility;
	public GameObject		objHelpItemSOption;
	
	public GameObject		objHelpItemASetOption;
	
	public GameObject		objHelpItemAAbility;
	public GameObject		objHelpItemAOption;
	
	public GameObject		objHelpItemBAbility;
	public GameObject		objHelpItemBOption;
	
	public GameObject		objHelpItemCAbility;
	
	public GameObject		objHelpItemDAbility;
	
	public GameObject		objHelpItemSetTitle;
	public GameObject		objHelpItemSetSub;
	public GameObject		objHelpItemSetOption;
	public GameObject		objHelpItemSetSummary;
	public GameObject		objHelpItemSetName;
	
	public GameObject		objHelpItemOptionTitle;
	public GameObject		objHelpItemOptionSummary;
	
	public GameObject		objHelpItemOptionWeapon;
	public GameObject		objHelpItemOptionWeaponSummary;
	
	public GameObject		objHelpItemOptionHelmet;
	public GameObject		objHelpItemOptionnHelmetSummary;
	
	public GameObject		objHelpItemOptionArmer;
	public GameObject		objHelpItemOptionArmerSummary;
	
	public GameObject		objHelpItemOptionBoots;
	public GameObject		objHelpItemOptionBootsSummary;
	
	public GameObject		objHelpItemOptionAcce;
	public GameObject		objHelpItemOptionAcceSummary;
	
	public GameObject		objHelpItemOptionAttackSummary;
	public GameObject		objHelpItemOptionDeffenceSummary;
	public GameObject		objHelpItemOptionMagicSummary;
	public GameObject		objHelpItemOptionSpeedummary;
	public GameObject		objHelpItemOptionImmunSummary;
	
	void Awake()
	{
		LocalizeManager.instance.SetLocalTextKey(objHelpItemGradeTitle.gameObject, String_Define.T_String.TB_HELPITEM_INFO_GRADE_TITLE);
		LocalizeManager.instance.SetLocalTextKey(objHelpItrmGradeSub.gameObject, String_Define.T_String.TB_HELPITEM_INFO_GRADE_INFO);
		
		// In the SS rows the Option object gets the ADD_ABILITY key and the Ability object gets
		// ADD_OPTION. The S rows below pair them the same way, while the A and B rows give each
		// object the key that matches its name.
		LocalizeManager.instance.SetLocalTextKey(objHelpItemSSOption.gameObject, String_Define.T_String.TB_HELPITEM_INFO_GRADE_ADD_ABILITY);
		LocalizeManager.instance.SetLocalTextKey(objHelpItemSSAbility.gameObject, String_Define.T_String.TB_HELPITEM_INFO_GRADE_ADD_OPTION);
		// Every grade with a set-option row (SS, S and A) shares TB_HELPTIME_SETOPTION_TEXT.
		LocalizeManager.instance.SetLocalTextKey(objHelpItemSSSetOption.gameObject, String_Define.T_String.TB_HELPTIME_SETOPTION_TEXT);
		
		LocalizeManager.instance.SetLocalTextKey(objHelpItemSSetOption.gameObject, String_Define.T_String.TB_HELPTIME_SETOPTION_TEXT);
		
		LocalizeManager.instance.SetLocalTextKey(objHelpItemSOption.gameObject, String_Define.T_String.TB_HELPITEM_INFO_GRADE_ADD_ABILITY);
		LocalizeManager.instance.SetLocalTextKey(objHelpItemSAbility.gameObject, String_Define.T_String.TB_HELPITEM_INFO_GRADE_ADD_OPTION);
		
		LocalizeManager.instance.SetLocalTextKey(objHelpItemAOption.gameObject, String_Define.T_String.TB_HELPITEM_INFO_GRADE_ADD_OPTION);
		LocalizeManager.instance.SetLocalTextKey(objHelpItemAAbility.gameObject, String_Define.T_String.TB_HELPITEM_INFO_GRADE_ADD_ABILITY);
		LocalizeManager.instance.SetLocalTextKey(objHelpItemASetOption.gameObject, String_Define.T_String.TB_HELPTIME_SETOPTION_TEXT);
		
		LocalizeManager.instance.SetLocalTextKey(objHelpItemBOption.gameObject, String_Define.T_String.TB_HELPITEM_INFO_GRADE_ADD_OPTION);
		LocalizeManager.instance.SetLocalTextKey(objHelpItemBAbility.gameObject, String_Define.T_String.TB_HELPITEM_INFO_GRADE_ADD_ABILITY);
		
		// C and D have only an ability row, and both are keyed ADD_ABILITY.
		LocalizeManager.instance.SetLocalTextKey(objHelpItemCAbility.gameObject, String_Define.T_String.TB_HELPITEM_INFO_GRADE_ADD_ABILITY);
		
		LocalizeManager.instance.SetLocalTextKey(objHelpItemDAbility.gameObject, String_Define.T_String.TB_HELPITEM_INFO_GRADE_ADD_ABILITY);
		
		LocalizeManager.instance.SetLocalTextKey(objHelpItemSetTitle.gameObject, String_Define.T_String.TB_HELPITEM_INFO_SET_TITLE);
		LocalizeManager.instance.SetLocalTextKey(objHelpItemSetSub.gameObject, String_Define.T_String.TB_HELPITEM_INFO_SET_INFO);
		// objHelpItemSetOption takes the SET_SUMMARY key, and objHelpItemSetSummary takes
		// SET_OPTION.
		LocalizeManager.instance.SetLocalTextKey(objHelpItemSetOption.gameObject, String_Define.T_String.TB_HELPITEM_INFO_SET_SUMMARY);
		LocalizeManager.instance.SetLocalTextKey(objHelpItemSetSummary.gameObject, String_Define.T_String.TB_HELPITEM_INFO_SET_OPTION);
		LocalizeManager.instance.SetLocalTextKey(objHelpItemSetName.gameObject, String_Define.T_String.TB_HELPITEM_INFO_SET_NAME);
		
		LocalizeManager.instance.SetLocalTextKey(objHelpItemOptionTitle.gameObject, String_Define.T_String.TB_HELPITEM_INFO_ITEM_ABLITY);
		LocalizeManager.instance.SetLocalTextKey(objHelpItemOptionSummary.gameObject, String_Define.T_String.TB_HELPITEM_INFO_ITEM_OPTION);
		
		// Each equipment slot gets a name key and a summary key for the stat it grants. Weapon
		// maps to OPTION_ATTACK, helmet to OPTION_MAGIC, armor to OPTION_DEFFENCE, boots to
		// OPTION_SPEED and accessory to OPTION_IMMUN.
		LocalizeManager.instance.SetLocalTextKey(objHelpItemOptionWeapon.gameObject, String_Define.T_String.TB_HELPITEM_INFO_ITEM_WEAPON);
		LocalizeManager.instance.SetLocalTextKey(objHelpItemOptionWeaponSummary.gameObject, String_Define.T_String.TB_HELPITEM_INFO_OPTION_ATTACK);
		
		LocalizeManager.instance.SetLocalTextKey(objHelpItemOptionHelmet.gameObject, String_Define.T_String.TB_HELPITEM_INFO_ITEM_HELMET);
		// The field is passed without .gameObject. For a GameObject field that is the same object,
		// so this call acts like the others.
		LocalizeManager.instance.SetLocalTextKey(objHelpItemOptionnHelmetSummary, String_Define.T_String.TB_HELPITEM_INFO_OPTION_MAGIC);
		
		LocalizeManager.instance.SetLocalTextKey(objHelpItemOptionArmer.gameObject, String_Define.T_String.TB_HELPITEM_INFO_ITEM_ARMOR);
		LocalizeManager.instance.SetLocalTextKey(objHelpItemOptionArmerSummary.gameObject, String_Define.T_String.TB_HELPITEM_INFO_OPTION_DEFFENCE);
		
		LocalizeManager.instance.SetLocalTextKey(objHelpItemOptionBoots.gameObject, String_Define.T_String.TB_HELPITEM_INFO_TIEM_BOOTS);
		LocalizeManager.instance.SetLocalTextKey(objHelpItemOptionBootsSummary.gameObject, String_Define.T_String.TB_HELPITEM_INFO_OPTION_SPEED);
		
		LocalizeManager.instance.SetLocalTextKey(objHelpItemOptionAcce.gameObject, String_Define.T_String.TB_HELPITEM_INFO_ITEM_ACCES);
		LocalizeManager.instance.SetLocalTextKey(objHelpItemOptionAcceSummary.gameObject, String_Define.T_String.TB_HELPITEM_INFO_OPTION_IMMUN);
		
		// The five closing summaries explain the stats named above, each with its own *_INFO key,
		// in the order attack, defence, magic, speed, immunity.
		LocalizeManager.instance.SetLocalTextKey(objHelpItemOptionAttackSummary.gameObject, String_Define.T_String.TB_HELPITEM_INFO_ATTACK_INFO);
		LocalizeManager.instance.SetLocalTextKey(objHelpItemOptionDeffenceSummary.gameObject, String_Define.T_String.TB_HELPITEM_INFO_DEFENCE_INFO);
		LocalizeManager.instance.SetLocalTextKey(objHelpItemOptionMagicSummary.gameObject, String_Define.T_String.TB_HELPITEM_INFO_MAGIC_INFO);
		LocalizeManager.instance.SetLocalTextKey(objHelpItemOptionSpeedummary.gameObject, String_Define.T_String.TB_HELPITEM_INFO_SPPED_INFO);
		LocalizeManager.instance.SetLocalTextKey(objHelpItemOptionImmunSummary.gameObject, String_Define.T_String.TB_HELPITEM_INFO_IMMUN_INFO);
		
	}
}
