/*
 * Builds the display strings for item, unit and hero popups, and fills the scroll list of army
 * cards shown for a battle user. The text methods read static stats from the item and unit tables
 * and add mastery bonuses or per-unit extras. They join localized labels and color tags into
 * newline-separated strings, one row per stat. Get_Item_Option_Info compares a candidate item with
 * the currently equipped one. Create_Battle_User_Army_Info_Scroll_Frame instantiates one card per
 * stored unit and totals attack and HP into the info bar.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class Total_Scroll_Manager : MonoBehaviour
{
	/// <summary>
	/// Returns seven rows comparing the item ItemID with the equipped item. Both items get the same
	/// MasteryLevel. Each row is a gain, a loss, or an empty line when the two values match.
	/// </summary>
	public string Get_Item_Option_Info(int ItemID, int MasteryLevel)
	{
		ItemManager.DropItemTable droopItemCacheInfo = ItemManager.instance.FindDropItemCacheInfo(ItemID);
		// Attack uses float division, so its bonus keeps fractions until the cast. The bonus is
		// never below MasteryLevel. Example: iAttack 25 at mastery 3 gives max(7.5, 3) = 7.5,
		// truncated to 7, for 32.
		int num = droopItemCacheInfo.iAttack + (int)Mathf.Max((float)droopItemCacheInfo.iAttack / 10f * (float)MasteryLevel, MasteryLevel);
		// Here the division is integer, so stats under 10 give a zero product and fall back to
		// MasteryLevel. Example: iFirstStrike 5 at mastery 3 gives max(0, 3) = 3, for 8.
		int num2 = droopItemCacheInfo.iFirstStrike + (int)Mathf.Max(droopItemCacheInfo.iFirstStrike / 10 * MasteryLevel, MasteryLevel);
		int num3 = droopItemCacheInfo.iDefense + (int)Mathf.Max(droopItemCacheInfo.iDefense / 10 * MasteryLevel, MasteryLevel);
		int num4 = droopItemCacheInfo.iHP + (int)Mathf.Max(droopItemCacheInfo.iHP / 10 * MasteryLevel, MasteryLevel);
		// Percent stats are stored scaled by 100 and have no MasteryLevel floor. Example:
		// iMagicRes 150 at mastery 2 gives 1.5 + (15 × 2) × 0.01 = 1.8.
		float num5 = (float)droopItemCacheInfo.iMagicRes * 0.01f + (float)(droopItemCacheInfo.iMagicRes / 10 * MasteryLevel) * 0.01f;
		float num6 = (float)droopItemCacheInfo.iAvoid * 0.01f + (float)(droopItemCacheInfo.iAvoid / 10 * MasteryLevel) * 0.01f;
		float num7 = (float)droopItemCacheInfo.iCritical * 0.01f + (float)(droopItemCacheInfo.iCritical / 10 * MasteryLevel) * 0.01f;
		// The loop keeps overwriting the index, so if several entries are flagged, the last
		// flagged entry counts as equipped.
		int num8 = -1;
		List<ItemManager.ItemDto> allItemInfoList = ItemManager.instance.m_AllItemInfoList;
		for (int i = 0; i < allItemInfoList.Count; i++)
		{
			if (allItemInfoList[i].bItemEquip)
			{
				num8 = i;
			}
		}
		string empty = string.Empty;
		// With nothing equipped there is nothing to compare, and the caller gets an empty string.
		if (num8 == -1)
		{
			return empty;
		}
		// Same formulas as for the candidate item, so the differences below reflect only the item
		// stats, not the mastery level.
		ItemManager.DropItemTable droopItemCacheInfo2 = ItemManager.instance.FindDropItemCacheInfo(allItemInfoList[num8].iStaticItemId);
		int num9 = droopItemCacheInfo2.iAttack + (int)Mathf.Max(droopItemCacheInfo2.iAttack / 10f * (float)MasteryLevel, MasteryLevel);
		int num10 = droopItemCacheInfo2.iFirstStrike + (int)Mathf.Max(droopItemCacheInfo2.iFirstStrike / 10 * MasteryLevel, MasteryLevel);
		int num11 = droopItemCacheInfo2.iDefense + (int)Mathf.Max(droopItemCacheInfo2.iDefense / 10 * MasteryLevel, MasteryLevel);
		int num12 = droopItemCacheInfo2.iHP + (int)Mathf.Max(droopItemCacheInfo2.iHP / 10 * MasteryLevel, MasteryLevel);
		float num13 = (float)droopItemCacheInfo2.iMagicRes * 0.01f + (float)(droopItemCacheInfo2.iMagicRes / 10 * MasteryLevel) * 0.01f;
		float num14 = (float)droopItemCacheInfo2.iAvoid * 0.01f + (float)(droopItemCacheInfo2.iAvoid / 10 * MasteryLevel) * 0.01f;
		float num15 = (float)droopItemCacheInfo2.iCritical * 0.01f + (float)(droopItemCacheInfo2.iCritical / 10 * MasteryLevel) * 0.01f;
		// Positive differences mean the candidate item is better than the equipped one.
		int num16 = num - num9;
		int num17 = num2 - num10;
		int num18 = num3 - num11;
		int num19 = num4 - num12;
		float num20 = num5 - num13;
		float num21 = num6 - num14;
		float num22 = num7 - num15;
		string localTextLanguage = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_POPUP_INFO_UP);
		string localTextLanguage2 = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_POPUP_INFO_DOWN);
		int num23;
		// Every stat writes exactly one newline-terminated row, even when equal, so the seven rows
		// always keep the order attack, first strike, defense, HP, magic resistance, avoid,
		// critical.
		if (num16 > 0)
		{
			empty = empty + "[00FF00]" + localTextLanguage + string.Format("{0}", num16) + "\n";
		}
		else if (num16 == 0)
		{
			empty += "\n";
		}
		else
		{
			// x − 2x is −x, so the loss row shows the magnitude without a minus sign. Example: −4
			// becomes 4.
			num23 = num16 - num16 * 2;
			empty = empty + "[FF6700]" + localTextLanguage2 + string.Format("{0}", num23) + "\n";
		}
		int num24;
		if (num17 > 0)
		{
			empty = empty + "[00FF00]" + localTextLanguage + string.Format("{0}", num17) + "\n";
		}
		else if (num17 == 0)
		{
			empty += "\n";
		}
		else
		{
			num24 = num17 - num17 * 2;
			empty = empty + "[FF6700]" + localTextLanguage2 + string.Format("{0}", num24) + "\n";
		}
		int num25;
		if (num18 > 0)
		{
			empty = empty + "[00FF00]" + localTextLanguage + string.Format("{0}", num18) + "\n";
		}
		else if (num18 == 0)
		{
			empty += "\n";
		}
		else
		{
			num25 = num18 - num18 * 2;
			empty = empty + "[FF6700]" + localTextLanguage2 + string.Format("{0}", num25) + "\n";
		}
		int num26;
		if (num19 > 0)
		{
			empty = empty + "[00FF00]" + localTextLanguage + string.Format("{0}", num19) + "\n";
		}
		else if (num19 == 0)
		{
			empty += "\n";
		}
		else
		{
			num26 = num19 - num19 * 2;
			empty = empty + "[FF6700]" + localTextLanguage2 + string.Format("{0}", num26) + "\n";
		}
		float num27;
		// Percent rows are rounded to two decimals before formatting. Zero is an exact float
		// comparison and prints an empty row.
		if (num20 > 0f)
		{
			empty = empty + "[00FF00]" + localTextLanguage + string.Format("{0:n2}", Mathf.Round(num20 * 100f) * 0.01f) + "%\n";
		}
		else if (num20 == 0f)
		{
			empty += "\n";
		}
		else
		{
			num27 = num20 - num20 * 2f;
			empty = empty + "[FF6700]" + localTextLanguage2 + string.Format("{0:n2}", Mathf.Round(num27 * 100f) * 0.01f) + "%\n";
		}
		float num28;
		if (num21 > 0f)
		{
			empty = empty + "[00FF00]" + localTextLanguage + string.Format("{0:n2}", Mathf.Round(num21 * 100f) * 0.01f) + "%\n";
		}
		else if (num21 == 0f)
		{
			empty += "\n";
		}
		else
		{
			num28 = num21 - num21 * 2f;
			empty = empty + "[FF6700]" + localTextLanguage2 + string.Format("{0:n2}", Mathf.Round(num28 * 100f) * 0.01f) + "%\n";
		}
		float num29;
		if (num22 > 0f)
		{
			empty = empty + "[00FF00]" + localTextLanguage + string.Format("{0:n2}", Mathf.Round(num22 * 100f) * 0.01f) + "%\n";
		}
		else if (num22 == 0f)
		{
			empty += "\n";
		}
		else
		{
			num29 = num22 - num22 * 2f;
			empty = empty + "[FF6700]" + localTextLanguage2 + string.Format("{0:n2}", Mathf.Round(num29 * 100f) * 0.01f) + "%\n";
		}
		return empty;
	}

	/// <summary>
	/// Lists a unit's stats at the given mastery. A row is added only when its value is positive,
	/// so the number of lines depends on the unit.
	/// </summary>
	public string Get_Unit_Option(int UnitID, int UnitMastery)
	{
		UnitTable unitTableOnStaticId = TableManager.instance.GetUnitTableOnStaticId(UnitID, null);
		float num = (float)unitTableOnStaticId.iAttack / 10f * (float)UnitMastery;
		float num2 = (float)unitTableOnStaticId.iFirstStrike / 10f * (float)UnitMastery;
		float num3 = (float)unitTableOnStaticId.iHP / 10f * (float)UnitMastery;
		// Attack rounds the whole float sum. Example: iAttack 27 at mastery 3 gives RoundToInt(27
		// + 8.1) = 35.
		int num4 = Mathf.RoundToInt((float)unitTableOnStaticId.iAttack + num);
		// First strike and HP truncate the bonus before adding. Example: iFirstStrike 27 at
		// mastery 3 gives 8.1 truncated to 8, for 35.
		int num5 = Mathf.RoundToInt((float)unitTableOnStaticId.iFirstStrike + (float)((int)num2));
		int num6 = Mathf.RoundToInt((float)unitTableOnStaticId.iHP + (float)((int)num3));
		// Defense and the three percent stats take no mastery bonus.
		int iDefense = unitTableOnStaticId.iDefense;
		// Percent stats are divided by 100 and printed with default float formatting, not fixed
		// decimals.
		float num7 = (float)unitTableOnStaticId.iMagicRes / 100f;
		float num8 = (float)unitTableOnStaticId.iAvoid / 100f;
		float num9 = (float)unitTableOnStaticId.iAttackCrit / 100f;
		string text = string.Empty;
		if (num4 > 0)
		{
			text = text + num4.ToString() + "\n";
		}
		if (num5 > 0)
		{
			text = text + num5.ToString() + "\n";
		}
		if (iDefense > 0)
		{
			text = text + iDefense.ToString() + "\n";
		}
		if (num6 > 0)
		{
			text = text + num6.ToString() + "\n";
		}
		if (num7 > 0f)
		{
			text = text + num7.ToString() + "%\n";
		}
		if (num8 > 0f)
		{
			text = text + num8.ToString() + "%\n";
		}
		if (num9 > 0f)
		{
			// The critical row is last and has no trailing newline.
			text = text + num9.ToString() + "%";
		}
		return text;
	}

	/// <summary>
	/// Same four flat values as Get_Unit_Option, but all four rows are always written, zeros
	/// included, in the order attack, first strike, defense, HP.
	/// </summary>
	public string Get_Unit_Option_1(int UnitID, int UnitMastery)
	{
		UnitTable unitTableOnStaticId = TableManager.instance.GetUnitTableOnStaticId(UnitID, null);
		float num = (float)unitTableOnStaticId.iAttack / 10f * (float)UnitMastery;
		float num2 = (float)unitTableOnStaticId.iFirstStrike / 10f * (float)UnitMastery;
		float num3 = (float)unitTableOnStaticId.iHP / 10f * (float)UnitMastery;
		int num4 = Mathf.RoundToInt((float)unitTableOnStaticId.iAttack + num);
		int num5 = Mathf.RoundToInt((float)unitTableOnStaticId.iFirstStrike + (float)((int)num2));
		int num6 = Mathf.RoundToInt((float)unitTableOnStaticId.iHP + (float)((int)num3));
		int iDefense = unitTableOnStaticId.iDefense;
		string empty = string.Empty;
		empty = empty + num4.ToString() + "\n";
		empty = empty + num5.ToString() + "\n";
		empty = empty + iDefense.ToString() + "\n";
		empty = empty + num6.ToString() + "\n";
		return empty;
	}

	/// <summary>
	/// Always writes three percent rows, magic resistance, avoid and critical, with no mastery
	/// applied. The last row has no trailing newline.
	/// </summary>
	public string Get_Unit_Option_2(int UnitID, int UnitMastery)
	{
		UnitTable unitTableOnStaticId = TableManager.instance.GetUnitTableOnStaticId(UnitID, null);
		float num = (float)unitTableOnStaticId.iMagicRes / 100f;
		float num2 = (float)unitTableOnStaticId.iAvoid / 100f;
		float num3 = (float)unitTableOnStaticId.iAttackCrit / 100f;
		string empty = string.Empty;
		empty = empty + num.ToString() + "%\n";
		empty = empty + num2.ToString() + "%\n";
		return empty + num3.ToString() + "%";
	}

	/// <summary>
	/// Shows only the mastery bonus, using integer division. Example: iAttack 25 at mastery 3 gives
	/// 25 / 10 × 3 = 6.
	/// </summary>
	public string Get_Unit_Train_Option_Up(int UnitID, int UnitMastery)
	{
		UnitTable unitTableOnStaticId = TableManager.instance.GetUnitTableOnStaticId(UnitID, null);
		int num = unitTableOnStaticId.iAttack / 10 * UnitMastery;
		int num2 = unitTableOnStaticId.iFirstStrike / 10 * UnitMastery;
		int num3 = unitTableOnStaticId.iHP / 10 * UnitMastery;
		string empty = string.Empty;
		string localTextLanguage = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_POPUP_INFO_UP);
		// At mastery 0 or below the result is empty.
		if (UnitMastery > 0)
		{
			empty = empty + "[228B22]" + localTextLanguage + num.ToString() + "\n";
			empty = empty + "[228B22]" + localTextLanguage + num2.ToString() + "\n";
			// The empty rows stand where defense and the later stats would be, since none of them
			// get a bonus here. The six lines come out as attack, first strike, blank, HP, blank,
			// blank.
			empty += "\n";
			empty = empty + "[228B22]" + localTextLanguage + num3.ToString() + "\n";
			empty += "\n";
			empty += "\n";
		}
		return empty;
	}

	public string Get_Unit_Option_Name_1()
	{
		return string.Empty;
	}

	public string Get_Unit_Option_Name_2()
	{
		return string.Empty;
	}

	/// <summary>
	/// Builds a unit tooltip in one of three modes. NoHaveUnit is checked first and hides the stats
	/// behind "?". Inven_Unit shows totals for the whole stack. Otherwise it shows the figures for
	/// one unit. Every mode ends with the story text.
	/// </summary>
	public string Get_Unit_Tooltip(ArmyManager.UnitDto UnitInfo, bool NoHaveUnit = false, bool Inven_Unit = false)
	{
		UnitTable unitTableOnStaticId = TableManager.instance.GetUnitTableOnStaticId(UnitInfo.iStaticUnitId, null);
		// The stats are the table base plus the unit's own additions, not mastery formulas.
		int num = Mathf.RoundToInt((float)unitTableOnStaticId.iAttack + (float)UnitInfo.iUnitAddAtt);
		int num2 = Mathf.RoundToInt((float)unitTableOnStaticId.iSpell + (float)UnitInfo.iUnitAddSpell);
		int num3 = Mathf.RoundToInt((float)unitTableOnStaticId.iFirstStrike + (float)UnitInfo.iUnitAddSpd);
		int num4 = Mathf.RoundToInt((float)unitTableOnStaticId.iHP + (float)UnitInfo.iUnitAddHp);
		int num5 = 0;
		// A stack limit of 0 shows as 0. Otherwise it is iPowerMaxCount divided by iPower with
		// integer division. Example: 100 / 3 gives 33.
		if (unitTableOnStaticId.iPowerMaxCount == 0)
		{
			num5 = 0;
		}
		else
		{
			num5 = unitTableOnStaticId.iPowerMaxCount / unitTableOnStaticId.iPower;
		}
		string text = string.Empty;
		// Only the header label depends on Inven_Unit; NoHaveUnit does not change it.
		if (!Inven_Unit)
		{
			text = text + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ARMY_ONE_POWER) + "\n";
		}
		else
		{
			text = text + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ARMY_POWER) + "\n";
		}
		if (NoHaveUnit)
		{
			text = text + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ARMY_ATTACK) + "  ?\n";
			text = text + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_MAGIC_POWER) + "  ?\n";
			text = text + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ARMY_HP) + "  ?\n";
			text = text + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ARMY_FIRSTSTRIKE) + "  ?";
		}
		else if (Inven_Unit)
		{
			// Each stat is multiplied by the stack size and shown only if the product is positive.
			// Example: attack 12 with 5 units shows 60.
			if (num * UnitInfo.iUnitNumber > 0)
			{
				string str = text;
				text = str + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ARMY_ATTACK) + "  " + (num * UnitInfo.iUnitNumber).ToString() + "\n";
			}
			if (num2 * UnitInfo.iUnitNumber > 0)
			{
				string str = text;
				text = str + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_MAGIC_POWER) + "  " + (num2 * UnitInfo.iUnitNumber).ToString() + "\n";
			}
			if (num4 * UnitInfo.iUnitNumber > 0)
			{
				string str = text;
				text = str + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ARMY_HP) + "  " + (num4 * UnitInfo.iUnitNumber).ToString() + "\n";
			}
			if (num3 * UnitInfo.iUnitNumber > 0)
			{
				text = text + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ARMY_FIRSTSTRIKE) + "  " + (num3 * UnitInfo.iUnitNumber).ToString();
			}
			// The first-strike row has no newline of its own, so this blank line also ends it.
			text += "\n\n";
			text = text + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ARMY_INFO) + "\n";
			// Shows the current count against the limit from above, then the stack count
			// multiplied by iPower.
			text = text + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ARMY_UNIT) + "  " + UnitInfo.iUnitNumber + " / " + num5 + "\n";
			text = text + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ARMY_HUMAN) + "  " + UnitInfo.iUnitNumber * unitTableOnStaticId.iPower;
		}
		else
		{
			// A single unit shows its positive stats and then its own iPower.
			if (num > 0)
			{
				string str = text;
				text = str + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ARMY_ATTACK) + "  " + num + "\n";
			}
			if (num2 > 0)
			{
				string str = text;
				text = str + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_MAGIC_POWER) + "  " + num2 + "\n";
			}
			if (num4 > 0)
			{
				string str = text;
				text = str + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ARMY_HP) + "  " + num4 + "\n";
			}
			if (num3 > 0)
			{
				text = text + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ARMY_FIRSTSTRIKE) + "  " + num3;
			}
			text += "\n\n";
			text = text + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ARMY_ONE_INFO) + "\n";
			text = text + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ARMY_HUMAN) + "  " + unitTableOnStaticId.iPower;
		}
		// Story header and table tooltip text close every mode, including the NoHaveUnit one.
		text += "\n\n";
		text = text + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_STORY) + "\n";
		text = text + unitTableOnStaticId.szTooltip + "\n";
		return text;
	}

	/// <summary>
	/// Builds the hero tooltip: the name, four stats always shown with base plus additions, the
	/// active skill, an optional leader skill, then the story.
	/// </summary>
	public string Get_Hero_Tooltip(ArmyManager.UnitDto UnitInfo)
	{
		UnitTable unitTableOnStaticId = TableManager.instance.GetUnitTableOnStaticId(UnitInfo.iStaticUnitId, null);
		int num = 0;
		int value = Mathf.RoundToInt((float)unitTableOnStaticId.iAttack + (float)UnitInfo.iUnitAddAtt);
		int value2 = Mathf.RoundToInt((float)unitTableOnStaticId.iFirstStrike + (float)UnitInfo.iUnitAddSpd);
		int value3 = Mathf.RoundToInt((float)unitTableOnStaticId.iSpell + (float)UnitInfo.iUnitAddSpell);
		int value4 = Mathf.RoundToInt((float)unitTableOnStaticId.iHP + (float)UnitInfo.iUnitAddHp);
		if (unitTableOnStaticId.iPowerMaxCount == 0)
		{
			num = 0;
		}
		else
		{
			num = unitTableOnStaticId.iPowerMaxCount / unitTableOnStaticId.iPower;
		}
		string text = string.Empty;
		// The section headers are wrapped in a color tag and closed with [-] so the text after
		// them returns to the default color.
		text = text + "[00D8FF]" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_HERO_NAME) + "[-]\n";
		text = text + unitTableOnStaticId.szName + "\n\n";
		text = text + "[00D8FF]" + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_HERO_INFO) + "[-]\n";
		string str = text;
		text = str + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ARMY_ATTACK) + "  " + value.ToString() + "\n";
		str = text;
		text = str + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ITEM_OPTION_MAGIC_POWER) + "  " + value3.ToString() + "\n";
		str = text;
		text = str + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ARMY_HP) + "  " + value4.ToString() + "\n";
		str = text;
		text = str + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ARMY_FIRSTSTRIKE) + "  " + value2.ToString() + "\n\n";
		// The active skill comes from iActiveSkill. The option effect for the leader skill is
		// looked up by iHeroSkill.
		HeroSkillTable heroSkillTableStaticID = TableManager.instance.GetHeroSkillTableStaticID(unitTableOnStaticId.iActiveSkill);
		OptionEffectTable optionEffectTableStaticID = TableManager.instance.GetOptionEffectTableStaticID(unitTableOnStaticId.iHeroSkill);
		string localTextLanguage = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_HERO_INFO_SKILL);
		str = text;
		text = str + "[00D8FF]" + localTextLanguage + "[-] - " + heroSkillTableStaticID.szName + "\n";
		text = text + heroSkillTableStaticID.szTooltip + "\n\n";
		// The leader skill section is added only when the first parameter is positive. It passes
		// one or two parameters, depending on whether iHeroSkillParam2 is also positive.
		if (unitTableOnStaticId.iHeroSkillParam1 > 0)
		{
			string localTextLanguage2 = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_HERO_SKILL);
			text = text + "[00D8FF]" + localTextLanguage2 + "[-]\n";
			if (unitTableOnStaticId.iHeroSkillParam1 > 0 && unitTableOnStaticId.iHeroSkillParam2 > 0)
			{
				string hero_Leader_Skill = Get_Hero_Leader_Skill(optionEffectTableStaticID.szOptionString, optionEffectTableStaticID.iOptionNum, new object[] { unitTableOnStaticId.iHeroSkillParam1, unitTableOnStaticId.iHeroSkillParam2 });
				str = text;
				text = str + hero_Leader_Skill + " " + Get_Hero_SkillObjetType(unitTableOnStaticId.iObjectType, true) + "\n\n";
			}
			else if (unitTableOnStaticId.iHeroSkillParam1 > 0)
			{
				string hero_Leader_Skill2 = Get_Hero_Leader_Skill(optionEffectTableStaticID.szOptionString, optionEffectTableStaticID.iOptionNum, new object[] { unitTableOnStaticId.iHeroSkillParam1 });
				str = text;
				text = str + hero_Leader_Skill2 + " " + Get_Hero_SkillObjetType(unitTableOnStaticId.iObjectType, true) + "\n\n";
			}
		}
		text = text + LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_BUILD_STORY) + "\n";
		text = text + unitTableOnStaticId.szTooltip + "\n";
		return text;
	}

	/// <summary>
	/// Instantiates a card for each unit stored for UserIndex under the out-grid, then writes the
	/// summed attack and HP into the battle info bar.
	/// </summary>
	public void Create_Battle_User_Army_Info_Scroll_Frame(int UserIndex)
	{
		int num = 0;
		int num2 = 0;
		int num3 = -1;
		// The slot list holds values cast to int. The last slot that matches UserIndex wins, and
		// the same index selects that user's unit array.
		for (int i = 0; i < m_HiddenUserUnitSlot.Count; i++)
		{
			if ((int)m_HiddenUserUnitSlot[i] == UserIndex)
			{
				num3 = i;
			}
		}
		// If no slot matches, no cards are made, but the info bar below is still filled and shows
		// totals of 0.
		if (num3 >= 0)
		{
			ArmyManager.UnitDto[] array = (ArmyManager.UnitDto[])m_HiddenUserUnitInfoList[num3];
			for (int j = 0; j < array.Length; j++)
			{
				// Cards are spaced along x. Example: the third card (j = 2) sits at 2 ×
				// Out_Scroll_Distance.
				Vector3 position = new Vector3(Out_Scroll_Distance * j, 0f, 0f);
				GameObject gameObject = UnityEngine.Object.Instantiate(r_HiddenBattleArmyInfo_Scroll_Item, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
				// Setting a parent keeps the world transform, so local position and scale are set
				// again after it.
				gameObject.transform.parent = m_obj_Out_Grid.transform;
				gameObject.transform.localPosition = position;
				gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
				UnitTable unitTableOnStaticId = TableManager.instance.GetUnitTableOnStaticId(array[j].iStaticUnitId, null);
				// Same attack and HP formulas as Get_Unit_Option, multiplied by the unit count.
				// Example: iAttack 27 at mastery 3 with 4 units gives 35 × 4 = 140 added to the
				// attack total.
				float num4 = (float)unitTableOnStaticId.iAttack / 10f * (float)array[j].iUnitMastery;
				float num5 = (float)unitTableOnStaticId.iHP / 10f * (float)array[j].iUnitMastery;
				int num6 = Mathf.RoundToInt((float)unitTableOnStaticId.iAttack + num4) * array[j].iUnitNumber;
				int num7 = Mathf.RoundToInt((float)unitTableOnStaticId.iHP + (float)((int)num5)) * array[j].iUnitNumber;
				num += num6;
				num2 += num7;
				// The search covers the card root and all its descendants. Object.Destroy takes
				// effect after the frame, so destroying children inside this loop does not disturb
				// the array being read.
				Transform[] componentsInChildren = gameObject.GetComponentsInChildren<Transform>();
				foreach (Transform transform in componentsInChildren)
				{
					if (transform.name == "Label(Name)")
					{
						transform.GetComponent<UILabel>().text = unitTableOnStaticId.szName;
						LocalizeManager.instance.SetLaocalizeFont(transform.gameObject);
					}
					if (transform.name == "Label(count)")
					{
						transform.GetComponent<UILabel>().text = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ARMY_UNIT) + " " + array[j].iUnitNumber;
						LocalizeManager.instance.SetLaocalizeFont(transform.gameObject);
					}
					if (transform.name == "_icon_image")
					{
						ArmyManager.instance.SetUnitImage(transform, array[j].iStaticUnitId, false);
					}
					// Species types 1 to 5 keep only icon_attribute with the index one lower and
					// destroy the other four. Any other type keeps all five icons.
					if (unitTableOnStaticId.iSpeciesType == 1)
					{
						if (transform.name == "icon_attribute1")
						{
							UnityEngine.Object.Destroy(transform.gameObject);
						}
						if (transform.name == "icon_attribute2")
						{
							UnityEngine.Object.Destroy(transform.gameObject);
						}
						if (transform.name == "icon_attribute3")
						{
							UnityEngine.Object.Destroy(transform.gameObject);
						}
						if (transform.name == "icon_attribute4")
						{
							UnityEngine.Object.Destroy(transform.gameObject);
						}
					}
					else if (unitTableOnStaticId.iSpeciesType == 2)
					{
						if (transform.name == "icon_attribute0")
						{
							UnityEngine.Object.Destroy(transform.gameObject);
						}
						if (transform.name == "icon_attribute2")
						{
							UnityEngine.Object.Destroy(transform.gameObject);
						}
						if (transform.name == "icon_attribute3")
						{
							UnityEngine.Object.Destroy(transform.gameObject);
						}
						if (transform.name == "icon_attribute4")
						{
							UnityEngine.Object.Destroy(transform.gameObject);
						}
					}
					else if (unitTableOnStaticId.iSpeciesType == 3)
					{
						if (transform.name == "icon_attribute0")
						{
							UnityEngine.Object.Destroy(transform.gameObject);
						}
						if (transform.name == "icon_attribute1")
						{
							UnityEngine.Object.Destroy(transform.gameObject);
						}
						if (transform.name == "icon_attribute3")
						{
							UnityEngine.Object.Destroy(transform.gameObject);
						}
						if (transform.name == "icon_attribute4")
						{
							UnityEngine.Object.Destroy(transform.gameObject);
						}
					}
					else if (unitTableOnStaticId.iSpeciesType == 4)
					{
						if (transform.name == "icon_attribute0")
						{
							UnityEngine.Object.Destroy(transform.gameObject);
						}
						if (transform.name == "icon_attribute1")
						{
							UnityEngine.Object.Destroy(transform.gameObject);
						}
						if (transform.name == "icon_attribute2")
						{
							UnityEngine.Object.Destroy(transform.gameObject);
						}
						if (transform.name == "icon_attribute4")
						{
							UnityEngine.Object.Destroy(transform.gameObject);
						}
					}
					else if (unitTableOnStaticId.iSpeciesType == 5)
					{
						if (transform.name == "icon_attribute0")
						{
							UnityEngine.Object.Destroy(transform.gameObject);
						}
						if (transform.name == "icon_attribute1")
						{
							UnityEngine.Object.Destroy(transform.gameObject);
						}
						if (transform.name == "icon_attribute2")
						{
							UnityEngine.Object.Destroy(transform.gameObject);
						}
						if (transform.name == "icon_attribute3")
						{
							UnityEngine.Object.Destroy(transform.gameObject);
						}
					}
				}
				// A resize case goes under the card, and a card back goes under the case. Each
				// copies its local pose from its template.
				GameObject m_Card_Case_Resize = Ui_Link.instance.m_Card_Case_Resize;
				GameObject gameObject2 = UnityEngine.Object.Instantiate(m_Card_Case_Resize, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
				gameObject2.transform.parent = gameObject.transform;
				gameObject2.transform.localPosition = m_Card_Case_Resize.gameObject.transform.localPosition;
				gameObject2.transform.localScale = m_Card_Case_Resize.gameObject.transform.localScale;
				gameObject2.transform.localRotation = m_Card_Case_Resize.gameObject.transform.localRotation;
				GameObject m_Card_Back = Ui_Link.instance.m_Card_Back;
				GameObject gameObject3 = UnityEngine.Object.Instantiate(m_Card_Back, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
				gameObject3.transform.parent = gameObject2.transform;
				gameObject3.transform.localPosition = m_Card_Back.gameObject.transform.localPosition;
				gameObject3.transform.localScale = m_Card_Back.gameObject.transform.localScale;
				gameObject3.transform.localRotation = m_Card_Back.gameObject.transform.localRotation;
				// Line, equipment and list-back parts are removed from the card back.
				Transform[] componentsInChildren2 = gameObject3.GetComponentsInChildren<Transform>();
				foreach (Transform transform2 in componentsInChildren2)
				{
					if (transform2.name == "line_unit")
					{
						UnityEngine.Object.Destroy(transform2.gameObject);
					}
					if (transform2.name == "equip_line_unit")
					{
						UnityEngine.Object.Destroy(transform2.gameObject);
					}
					if (transform2.name == "line_1")
					{
						UnityEngine.Object.Destroy(transform2.gameObject);
					}
					if (transform2.name == "line_2")
					{
						UnityEngine.Object.Destroy(transform2.gameObject);
					}
					if (transform2.name == "line_3")
					{
						UnityEngine.Object.Destroy(transform2.gameObject);
					}
					if (transform2.name == "equip_line_0")
					{
						UnityEngine.Object.Destroy(transform2.gameObject);
					}
					if (transform2.name == "equip_line_1")
					{
						UnityEngine.Object.Destroy(transform2.gameObject);
					}
					if (transform2.name == "equip_line_2")
					{
						UnityEngine.Object.Destroy(transform2.gameObject);
					}
					if (transform2.name == "equip_line_3")
					{
						UnityEngine.Object.Destroy(transform2.gameObject);
					}
					if (transform2.name == "equip_Item")
					{
						UnityEngine.Object.Destroy(transform2.gameObject);
					}
					if (transform2.name == "list_back_unit")
					{
						UnityEngine.Object.Destroy(transform2.gameObject);
					}
				}
				// Each card is recorded in m_Card_Array.
				m_Card_Array.Add(gameObject);
			}
			// Dragging is enabled only when there are more cards than m_iScroll_Drag_Enable_Count.
			// At exactly that count or fewer it stays off.
			if (array.Length > m_iScroll_Drag_Enable_Count)
			{
				m_obj_Out_Frame.GetComponent<UIDraggablePanel>().enabled = true;
			}
			else
			{
				m_obj_Out_Frame.GetComponent<UIDraggablePanel>().enabled = false;
			}
		}
		// Only children under "[Out] Battle_Info_Bar" are updated. The Att and HP captions get
		// localized keys, and their data labels get the summed totals.
		Transform[] componentsInChildren3 = m_obj_Out_Menu.GetComponentsInChildren<Transform>();
		foreach (Transform transform3 in componentsInChildren3)
		{
			if (!(transform3.name == "[Out] Battle_Info_Bar"))
			{
				continue;
			}
			Transform[] componentsInChildren4 = transform3.gameObject.GetComponentsInChildren<Transform>();
			foreach (Transform transform4 in componentsInChildren4)
			{
				if (transform4.name == "_Text_(Att)")
				{
					LocalizeManager.instance.SetLocalTextKey(transform4.gameObject, String_Define.T_String.TB_ITEM_OPTION_ATTACK);
				}
				if (transform4.name == "_Text_(Att)_data")
				{
					transform4.GetComponent<UILabel>().text = num.ToString();
				}
				if (transform4.name == "_Text_(HP)")
				{
					LocalizeManager.instance.SetLocalTextKey(transform4.gameObject, String_Define.T_String.TB_ITEM_OPTION_HP);
				}
				if (transform4.name == "_Text_(HP)_data")
				{
					transform4.GetComponent<UILabel>().text = num2.ToString();
				}
			}
		}
	}
}
