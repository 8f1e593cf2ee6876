/*
 * Fills the out-of-battle soldier setting screen from equip data held in this manager's fields,
 * and also builds the trophy shop scroll and filters the inventory item list by tab.
 * Setting_Unit_EquipList splits an incoming equip list into m_Hero_Equip_Info and
 * m_Unit_Equip_InfoList. Create_Unit_Setting_Equip_Frame then reads those fields, together with
 * m_Alliance_Equip_Info, to draw each slot's "case" object. Create_Arena_Setting_Equip_Frame does
 * the same for the arena layout from the hero, arena friend and arena hero list. Both frame
 * builders add per-unit attack and HP, add item bonuses, and write the totals and skill text into
 * labels under "[Out] Soldier_Setting". Every drawn case object is appended to
 * m_Unit_Equip_Setting_Image_Array, which neither builder clears.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class Total_Scroll_Manager : MonoBehaviour
{
	/// <summary>
	/// Slot index i picks its source: 0 is the hero, 1 is the arena friend, 2 up to the list count
	/// plus 1 read m_Arena_Hero_Equip_InfoList[i - 2], and any higher index is drawn empty. One
	/// EquipUnitSlot instance is reused for every slot. A branch that only zeroes iStaticUnitId
	/// leaves the other UnitInfo fields as the previous slot set them.
	/// </summary>
	public void Create_Arena_Setting_Equip_Frame(int Slot = 5)
	{
		// num and num2 are the running attack and HP totals shown in the labels at the end.
		int num = 0;
		int num2 = 0;
		Total_Scroll_Manager.EquipUnitSlot equipUnitSlot = new Total_Scroll_Manager.EquipUnitSlot();
		int count = this.m_Arena_Hero_Equip_InfoList.Count;
		// Exclusive upper slot index for list entries. For example, with 2 list entries num3 is 4,
		// so slots 2 and 3 read entries 0 and 1, and slot 4 of the default 5 is empty.
		int num3 = count + 2;
		for (int i = 0; i < Slot; i++)
		{
			if (i == 0)
			{
				if (this.m_Hero_Equip_Info.UnitInfo.iStaticUnitId > 0)
				{
					equipUnitSlot.UnitInfo.iStaticUnitId = this.m_Hero_Equip_Info.UnitInfo.iStaticUnitId;
					equipUnitSlot.UnitInfo.iUnitId = this.m_Hero_Equip_Info.UnitInfo.iUnitId;
					equipUnitSlot.UnitInfo.iStaticUnitId = this.m_Hero_Equip_Info.UnitInfo.iStaticUnitId;
					equipUnitSlot.UnitInfo.iUnitNumber = this.m_Hero_Equip_Info.UnitInfo.iUnitNumber;
					equipUnitSlot.UnitInfo.iUnitMastery = this.m_Hero_Equip_Info.UnitInfo.iUnitMastery;
					equipUnitSlot.UnitInfo.iUnitAddAtt = this.m_Hero_Equip_Info.UnitInfo.iUnitAddAtt;
					equipUnitSlot.UnitInfo.iUnitAddHp = this.m_Hero_Equip_Info.UnitInfo.iUnitAddHp;
					equipUnitSlot.UnitInfo.iUnitAddSpd = this.m_Hero_Equip_Info.UnitInfo.iUnitAddSpd;
					equipUnitSlot.UnitInfo.iUnitAddSpell = this.m_Hero_Equip_Info.UnitInfo.iUnitAddSpell;
				}
				else
				{
					equipUnitSlot.UnitInfo.iStaticUnitId = 0;
				}
			}
			else if (i == 1)
			{
				if (this.m_Arena_Friend_Equip_Info.UnitInfo.iStaticUnitId > 0)
				{
					equipUnitSlot.UnitInfo.iStaticUnitId = this.m_Arena_Friend_Equip_Info.UnitInfo.iStaticUnitId;
					equipUnitSlot.UnitInfo.iUnitId = this.m_Arena_Friend_Equip_Info.UnitInfo.iUnitId;
					equipUnitSlot.UnitInfo.iStaticUnitId = this.m_Arena_Friend_Equip_Info.UnitInfo.iStaticUnitId;
					equipUnitSlot.UnitInfo.iUnitNumber = this.m_Arena_Friend_Equip_Info.UnitInfo.iUnitNumber;
					equipUnitSlot.UnitInfo.iUnitMastery = this.m_Arena_Friend_Equip_Info.UnitInfo.iUnitMastery;
					equipUnitSlot.UnitInfo.iUnitAddAtt = this.m_Arena_Friend_Equip_Info.UnitInfo.iUnitAddAtt;
					equipUnitSlot.UnitInfo.iUnitAddHp = this.m_Arena_Friend_Equip_Info.UnitInfo.iUnitAddHp;
					equipUnitSlot.UnitInfo.iUnitAddSpd = this.m_Arena_Friend_Equip_Info.UnitInfo.iUnitAddSpd;
					equipUnitSlot.UnitInfo.iUnitAddSpell = this.m_Arena_Friend_Equip_Info.UnitInfo.iUnitAddSpell;
				}
				else
				{
					equipUnitSlot.UnitInfo.iStaticUnitId = 0;
				}
			}
			else if (i < num3)
			{
				// This test accepts a static id of 0, unlike the > 0 tests for slots 0 and 1. Such
				// an entry is copied, but it is still drawn as an empty case because the drawing
				// step requires an id above 0.
				if (this.m_Arena_Hero_Equip_InfoList[i - 2].UnitInfo.iStaticUnitId > -1)
				{
					equipUnitSlot.UnitInfo.iStaticUnitId = this.m_Arena_Hero_Equip_InfoList[i - 2].UnitInfo.iStaticUnitId;
					equipUnitSlot.UnitInfo.iUnitId = this.m_Arena_Hero_Equip_InfoList[i - 2].UnitInfo.iUnitId;
					equipUnitSlot.UnitInfo.iStaticUnitId = this.m_Arena_Hero_Equip_InfoList[i - 2].UnitInfo.iStaticUnitId;
					equipUnitSlot.UnitInfo.iUnitNumber = this.m_Arena_Hero_Equip_InfoList[i - 2].UnitInfo.iUnitNumber;
					equipUnitSlot.UnitInfo.iUnitMastery = this.m_Arena_Hero_Equip_InfoList[i - 2].UnitInfo.iUnitMastery;
					equipUnitSlot.UnitInfo.iUnitAddAtt = this.m_Arena_Hero_Equip_InfoList[i - 2].UnitInfo.iUnitAddAtt;
					equipUnitSlot.UnitInfo.iUnitAddHp = this.m_Arena_Hero_Equip_InfoList[i - 2].UnitInfo.iUnitAddHp;
					equipUnitSlot.UnitInfo.iUnitAddSpd = this.m_Arena_Hero_Equip_InfoList[i - 2].UnitInfo.iUnitAddSpd;
					equipUnitSlot.UnitInfo.iUnitAddSpell = this.m_Arena_Hero_Equip_InfoList[i - 2].UnitInfo.iUnitAddSpell;
				}
				else
				{
					equipUnitSlot.UnitInfo.iStaticUnitId = 0;
				}
			}
			else
			{
				equipUnitSlot.UnitInfo.iStaticUnitId = 0;
			}
			// The hierarchy is searched again for each slot. Without the true argument,
			// GetComponentsInChildren skips inactive objects, so an inactive "[Out]
			// Soldier_Setting" or slot node is not found and that slot is not drawn.
			Transform[] componentsInChildren = this.m_obj_Out_Menu.GetComponentsInChildren<Transform>();
			Transform[] array = componentsInChildren;
			for (int j = 0; j < array.Length; j++)
			{
				Transform transform = array[j];
				if (transform.name == "[Out] Soldier_Setting")
				{
					Transform[] componentsInChildren2 = transform.gameObject.GetComponentsInChildren<Transform>();
					Transform[] array2 = componentsInChildren2;
					for (int k = 0; k < array2.Length; k++)
					{
						Transform transform2 = array2[k];
						// Slot objects are named from 1, so index i maps to "_slot_" + (i + 1),
						// e.g. i = 0 finds "_slot_1".
						if (transform2.name == "_slot_" + (i + 1).ToString())
						{
							// The true argument includes inactive descendants, so the "case"
							// object is found even while it is hidden.
							Transform[] componentsInChildren3 = transform2.gameObject.GetComponentsInChildren<Transform>(true);
							Transform[] array3 = componentsInChildren3;
							for (int l = 0; l < array3.Length; l++)
							{
								Transform transform3 = array3[l];
								if (transform3.name == "case")
								{
									// A filled slot adds table base attack plus iUnitAddAtt, and
									// base HP plus iUnitAddHp, to the totals. For example, base
									// 100 with add 20 adds 120 to num. The case is drawn with the
									// second flag false, and the slot's controller receives the
									// slot data.
									if (equipUnitSlot.UnitInfo.iStaticUnitId > 0)
									{
										UnitTable unitTableOnStaticId = TableManager.instance.GetUnitTableOnStaticId(equipUnitSlot.UnitInfo.iStaticUnitId, null);
										int num6 = unitTableOnStaticId.iAttack + equipUnitSlot.UnitInfo.iUnitAddAtt;
										int num7 = unitTableOnStaticId.iHP + equipUnitSlot.UnitInfo.iUnitAddHp;
										num += num6;
										num2 += num7;
										GameObject gameObject = ArmyManager.instance.Set_Unit_Equip_Case_Setting(transform3.gameObject, equipUnitSlot.UnitInfo, false, true, false);
										this.m_Unit_Equip_Setting_Image_Array.Add(gameObject);
										transform2.GetComponent<Soldier_Selete_Out_Controller>().Setting_UnitInfo(equipUnitSlot);
									}
									else
									{
										// An empty slot is drawn with the second flag true and is
										// not registered with the slot's
										// Soldier_Selete_Out_Controller.
										GameObject gameObject = ArmyManager.instance.Set_Unit_Equip_Case_Setting(transform3.gameObject, equipUnitSlot.UnitInfo, true, true, false);
										this.m_Unit_Equip_Setting_Image_Array.Add(gameObject);
									}
								}
							}
						}
					}
				}
			}
		}
		// Equipped item bonuses come in after all units are summed. The int casts drop the
		// fractional part, so 12.9 adds 12.
		BattleUserManager.BattleUserInfo totalItemState = ItemManager.instance.GetTotalItemState();
		num += (int)totalItemState.fAttack;
		num2 += (int)totalItemState.fHP;
		// A second pass over the same menu writes the totals, the mana value and the two skill
		// lines into the labels found by name.
		Transform[] componentsInChildren4 = this.m_obj_Out_Menu.GetComponentsInChildren<Transform>();
		Transform[] array4 = componentsInChildren4;
		for (int m = 0; m < array4.Length; m++)
		{
			Transform transform = array4[m];
			if (transform.name == "[Out] Soldier_Setting")
			{
				Transform[] componentsInChildren5 = transform.gameObject.GetComponentsInChildren<Transform>();
				Transform[] array5 = componentsInChildren5;
				for (int n = 0; n < array5.Length; n++)
				{
					Transform transform4 = array5[n];
					if (transform4.name == "_Text_(Att)_data")
					{
						transform4.gameObject.GetComponent<UILabel>().text = num.ToString();
					}
					if (transform4.name == "_Text_(HP)_data")
					{
						transform4.gameObject.GetComponent<UILabel>().text = num2.ToString();
					}
					if (transform4.name == "_Text_(Mana)_data")
					{
						transform4.gameObject.GetComponent<UILabel>().text = Game_Ui_Controller.instance.GetMana().ToString();
					}
					// Hero skill text depends on which parameters are set. With both above 0, both
					// go to Get_Hero_Leader_Skill; with only the first, it alone goes; otherwise
					// the label shows just the localized heading. If there is no hero, the label
					// keeps its previous text and only the font is reapplied.
					if (transform4.name == "_Text_(skill)")
					{
						if (this.m_Hero_Equip_Info.UnitInfo.iStaticUnitId > 0)
						{
							UnitTable unitTableOnStaticId = TableManager.instance.GetUnitTableOnStaticId(this.m_Hero_Equip_Info.UnitInfo.iStaticUnitId, null);
							OptionEffectTable optionEffectTableStaticID = TableManager.instance.GetOptionEffectTableStaticID(unitTableOnStaticId.iHeroSkill);
							// For example, iHeroSkillParam1 = 5 and iHeroSkillParam2 = 0 fail this
							// test and take the one-argument branch below.
							if (unitTableOnStaticId.iHeroSkillParam1 > 0 && unitTableOnStaticId.iHeroSkillParam2 > 0)
							{
								string hero_Leader_Skill = this.Get_Hero_Leader_Skill(optionEffectTableStaticID.szOptionString, optionEffectTableStaticID.iOptionNum, new object[]
								{
									unitTableOnStaticId.iHeroSkillParam1,
									unitTableOnStaticId.iHeroSkillParam2
								});
								string localTextLanguage = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_HERO_SKILL);
								transform4.gameObject.GetComponent<UILabel>().text = string.Concat(new string[]
								{
									localTextLanguage,
									" : ",
									hero_Leader_Skill,
									" ",
									this.Get_Hero_SkillObjetType(unitTableOnStaticId.iObjectType, true)
								});
								LocalizeManager.instance.SetLaocalizeFont(transform4.gameObject);
							}
							else if (unitTableOnStaticId.iHeroSkillParam1 > 0)
							{
								string hero_Leader_Skill = this.Get_Hero_Leader_Skill(optionEffectTableStaticID.szOptionString, optionEffectTableStaticID.iOptionNum, new object[]
								{
									unitTableOnStaticId.iHeroSkillParam1
								});
								string localTextLanguage = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_HERO_SKILL);
								transform4.gameObject.GetComponent<UILabel>().text = string.Concat(new string[]
								{
									localTextLanguage,
									" : ",
									hero_Leader_Skill,
									" ",
									this.Get_Hero_SkillObjetType(unitTableOnStaticId.iObjectType, true)
								});
							}
							else
							{
								string localTextLanguage = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_HERO_SKILL);
								transform4.gameObject.GetComponent<UILabel>().text = localTextLanguage;
							}
						}
						LocalizeManager.instance.SetLaocalizeFont(transform4.gameObject);
					}
					// The alliance line uses the arena friend. Allies user type 1 or 2 get skill
					// text like the hero line, and any other type gets the TB_NOT_FRIEND_NO_SKILL
					// text. With no friend unit the label shows only the TB_ALLIANCE_SKILL
					// heading.
					if (transform4.name == "_Text_(skill_Alliance)")
					{
						if (this.m_Arena_Friend_Equip_Info.UnitInfo.iStaticUnitId > 0)
						{
							if (this.m_Arena_Friend_Equip_Info.iAlliesUserType == 1 || this.m_Arena_Friend_Equip_Info.iAlliesUserType == 2)
							{
								UnitTable unitTableOnStaticId = TableManager.instance.GetUnitTableOnStaticId(this.m_Arena_Friend_Equip_Info.UnitInfo.iStaticUnitId, null);
								OptionEffectTable optionEffectTableStaticID = TableManager.instance.GetOptionEffectTableStaticID(unitTableOnStaticId.iHeroSkill);
								if (unitTableOnStaticId.iHeroSkillParam1 > 0 && unitTableOnStaticId.iHeroSkillParam2 > 0)
								{
									string hero_Leader_Skill = this.Get_Hero_Leader_Skill(optionEffectTableStaticID.szOptionString, optionEffectTableStaticID.iOptionNum, new object[]
									{
										unitTableOnStaticId.iHeroSkillParam1,
										unitTableOnStaticId.iHeroSkillParam2
									});
									string localTextLanguage = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ALLIANCE_SKILL);
									transform4.gameObject.GetComponent<UILabel>().text = string.Concat(new string[]
									{
										localTextLanguage,
										" : ",
										hero_Leader_Skill,
										" ",
										this.Get_Hero_SkillObjetType(unitTableOnStaticId.iObjectType, true)
									});
									LocalizeManager.instance.SetLaocalizeFont(transform4.gameObject);
								}
								else if (unitTableOnStaticId.iHeroSkillParam1 > 0)
								{
									string hero_Leader_Skill = this.Get_Hero_Leader_Skill(optionEffectTableStaticID.szOptionString, optionEffectTableStaticID.iOptionNum, new object[]
									{
										unitTableOnStaticId.iHeroSkillParam1
									});
									string localTextLanguage = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ALLIANCE_SKILL);
									transform4.gameObject.GetComponent<UILabel>().text = string.Concat(new string[]
									{
										localTextLanguage,
										" : ",
										hero_Leader_Skill,
										" ",
										this.Get_Hero_SkillObjetType(unitTableOnStaticId.iObjectType, true)
									});
									LocalizeManager.instance.SetLaocalizeFont(transform4.gameObject);
								}
								else
								{
									string localTextLanguage = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ALLIANCE_SKILL);
									transform4.gameObject.GetComponent<UILabel>().text = localTextLanguage;
									LocalizeManager.instance.SetLaocalizeFont(transform4.gameObject);
								}
							}
							else
							{
								string localTextLanguage = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_NOT_FRIEND_NO_SKILL);
								transform4.gameObject.GetComponent<UILabel>().text = localTextLanguage;
							}
						}
						else
						{
							string localTextLanguage = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ALLIANCE_SKILL);
							transform4.gameObject.GetComponent<UILabel>().text = localTextLanguage;
							LocalizeManager.instance.SetLaocalizeFont(transform4.gameObject);
						}
						LocalizeManager.instance.SetLaocalizeFont(transform4.gameObject);
					}
				}
			}
		}
	}

	/// <summary>
	/// Normal layout: the hero goes in "_slot_1" under Game_Ui_Controller's setting bar, and
	/// "_slot_sub" holds "_slot_2" up to "_slot_" + Slot for the regular units in list order. The
	/// last sub slot shows the alliance unit only when the list does not reach it, and any other
	/// unfilled slot gets an empty case.
	/// </summary>
	public void Create_Unit_Setting_Equip_Frame(int Slot = 5)
	{
		int num = 0;
		int num2 = 0;
		Total_Scroll_Manager.EquipUnitSlot unitInfo = new Total_Scroll_Manager.EquipUnitSlot();
		// Alliance stats are counted here, before any drawing. They therefore enter the totals
		// even when the regular list fills the last sub slot and the alliance case is not drawn.
		if (this.m_Alliance_Equip_Info.UnitInfo.iStaticUnitId > 0)
		{
			UnitTable unitTableOnStaticId = TableManager.instance.GetUnitTableOnStaticId(this.m_Alliance_Equip_Info.UnitInfo.iStaticUnitId, null);
			int num3 = unitTableOnStaticId.iAttack + this.m_Alliance_Equip_Info.UnitInfo.iUnitAddAtt;
			int num4 = unitTableOnStaticId.iHP + this.m_Alliance_Equip_Info.UnitInfo.iUnitAddHp;
			num += num3;
			num2 += num4;
		}
		GameObject m_N_Out_Soldier_Setting_Bar = Game_Ui_Controller.instance.m_N_Out_Soldier_Setting_Bar;
		// Including inactive objects lets slots under a hidden bar still be filled.
		Transform[] componentsInChildren = m_N_Out_Soldier_Setting_Bar.GetComponentsInChildren<Transform>(true);
		Transform[] array = componentsInChildren;
		for (int i = 0; i < array.Length; i++)
		{
			Transform transform = array[i];
			if (transform.name == "_slot_1")
			{
				Transform[] componentsInChildren2 = transform.gameObject.GetComponentsInChildren<Transform>(true);
				Transform[] array2 = componentsInChildren2;
				for (int j = 0; j < array2.Length; j++)
				{
					Transform transform2 = array2[j];
					// With no hero, the "_slot_1" case is left as it was and the hero adds nothing
					// to the totals.
					if (transform2.name == "case" && this.m_Hero_Equip_Info.UnitInfo.iStaticUnitId > 0)
					{
						UnitTable unitTableOnStaticId = TableManager.instance.GetUnitTableOnStaticId(this.m_Hero_Equip_Info.UnitInfo.iStaticUnitId, null);
						int num5 = unitTableOnStaticId.iAttack + this.m_Hero_Equip_Info.UnitInfo.iUnitAddAtt;
						int num6 = unitTableOnStaticId.iHP + this.m_Hero_Equip_Info.UnitInfo.iUnitAddHp;
						num += num5;
						num2 += num6;
						GameObject gameObject = ArmyManager.instance.Set_Unit_Equip_Case_Setting(transform2.gameObject, this.m_Hero_Equip_Info.UnitInfo, false, true, false);
						transform.GetComponent<Soldier_Selete_Out_Controller>().Setting_UnitInfo(this.m_Hero_Equip_Info);
						this.m_Unit_Equip_Setting_Image_Array.Add(gameObject);
					}
				}
			}
			if (transform.name == "_slot_sub")
			{
				// j runs from 1 to Slot - 1, naming "_slot_2" through "_slot_" + Slot. The
				// descendants of "_slot_sub" are rescanned for each j.
				for (int j = 1; j < Slot; j++)
				{
					Transform[] componentsInChildren2 = transform.gameObject.GetComponentsInChildren<Transform>(true);
					Transform[] array3 = componentsInChildren2;
					for (int k = 0; k < array3.Length; k++)
					{
						Transform transform3 = array3[k];
						if (transform3.name == "_slot_" + (j + 1).ToString())
						{
							Transform[] componentsInChildren3 = transform3.gameObject.GetComponentsInChildren<Transform>(true);
							Transform[] array4 = componentsInChildren3;
							for (int l = 0; l < array4.Length; l++)
							{
								Transform transform4 = array4[l];
								if (transform4.name == "case")
								{
									// Equivalent to j - 1 < Count, so sub slot j shows list entry
									// j - 1. For example, with 2 units and Slot 5, j = 1 and 2
									// show the units, j = 3 is empty and j = 4 holds the alliance.
									if (j < this.m_Unit_Equip_InfoList.Count + 1)
									{
										UnitTable unitTableOnStaticId = TableManager.instance.GetUnitTableOnStaticId(this.m_Unit_Equip_InfoList[j - 1].UnitInfo.iStaticUnitId, null);
										// Regular units add base attack and HP multiplied by
										// iUnitNumber, with no add bonuses, unlike the hero and
										// alliance. For example, attack 10 with 3 units adds 30.
										int num7 = unitTableOnStaticId.iAttack * this.m_Unit_Equip_InfoList[j - 1].UnitInfo.iUnitNumber;
										int num8 = unitTableOnStaticId.iHP * this.m_Unit_Equip_InfoList[j - 1].UnitInfo.iUnitNumber;
										num += num7;
										num2 += num8;
										GameObject gameObject = ArmyManager.instance.Set_Unit_Equip_Case_Setting(transform4.gameObject, this.m_Unit_Equip_InfoList[j - 1].UnitInfo, false, true, false);
										transform3.GetComponent<Soldier_Selete_Out_Controller>().Setting_UnitInfo(this.m_Unit_Equip_InfoList[j - 1]);
										this.m_Unit_Equip_Setting_Image_Array.Add(gameObject);
									}
									else if (j == Slot - 1)
									{
										if (this.m_Alliance_Equip_Info.UnitInfo.iStaticUnitId > 0)
										{
											GameObject gameObject = ArmyManager.instance.Set_Unit_Equip_Case_Setting(transform4.gameObject, this.m_Alliance_Equip_Info.UnitInfo, false, true, false);
											transform3.GetComponent<Soldier_Selete_Out_Controller>().Setting_UnitInfo(this.m_Alliance_Equip_Info);
											this.m_Unit_Equip_Setting_Image_Array.Add(gameObject);
										}
										else
										{
											GameObject gameObject = ArmyManager.instance.Set_Unit_Equip_Case_Setting(transform4.gameObject, this.m_Alliance_Equip_Info.UnitInfo, true, true, false);
											this.m_Unit_Equip_Setting_Image_Array.Add(gameObject);
										}
									}
									else
									{
										// The remaining empty slots are drawn from a fresh default
										// EquipUnitSlot with flags true and false.
										GameObject gameObject = ArmyManager.instance.Set_Unit_Equip_Case_Setting(transform4.gameObject, unitInfo.UnitInfo, true, false, false);
										this.m_Unit_Equip_Setting_Image_Array.Add(gameObject);
									}
								}
							}
						}
					}
				}
			}
		}
		// Item bonuses are added after the units, with the same truncating casts as the arena
		// version.
		BattleUserManager.BattleUserInfo totalItemState = ItemManager.instance.GetTotalItemState();
		num += (int)totalItemState.fAttack;
		num2 += (int)totalItemState.fHP;
		Transform[] componentsInChildren5 = this.m_obj_Out_Menu.GetComponentsInChildren<Transform>(true);
		Transform[] array5 = componentsInChildren5;
		for (int m = 0; m < array5.Length; m++)
		{
			Transform transform5 = array5[m];
			if (transform5.name == "[Out] Soldier_Setting")
			{
				Transform[] componentsInChildren4 = transform5.gameObject.GetComponentsInChildren<Transform>(true);
				Transform[] array6 = componentsInChildren4;
				for (int n = 0; n < array6.Length; n++)
				{
					Transform transform6 = array6[n];
					if (transform6.name == "_Text_(Att)_data")
					{
						transform6.gameObject.GetComponent<UILabel>().text = num.ToString();
					}
					if (transform6.name == "_Text_(HP)_data")
					{
						transform6.gameObject.GetComponent<UILabel>().text = num2.ToString();
					}
					if (transform6.name == "_Text_(Mana)_data")
					{
						transform6.gameObject.GetComponent<UILabel>().text = Game_Ui_Controller.instance.GetMana().ToString();
					}
					// Same hero skill text rules as the arena frame; with no hero the label text
					// is untouched and only the font is reapplied.
					if (transform6.name == "_Text_(skill)")
					{
						if (this.m_Hero_Equip_Info.UnitInfo.iStaticUnitId > 0)
						{
							UnitTable unitTableOnStaticId = TableManager.instance.GetUnitTableOnStaticId(this.m_Hero_Equip_Info.UnitInfo.iStaticUnitId, null);
							OptionEffectTable optionEffectTableStaticID = TableManager.instance.GetOptionEffectTableStaticID(unitTableOnStaticId.iHeroSkill);
							if (unitTableOnStaticId.iHeroSkillParam1 > 0 && unitTableOnStaticId.iHeroSkillParam2 > 0)
							{
								string hero_Leader_Skill = this.Get_Hero_Leader_Skill(optionEffectTableStaticID.szOptionString, optionEffectTableStaticID.iOptionNum, new object[]
								{
									unitTableOnStaticId.iHeroSkillParam1,
									unitTableOnStaticId.iHeroSkillParam2
								});
								string localTextLanguage = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_HERO_SKILL);
								transform6.gameObject.GetComponent<UILabel>().text = string.Concat(new string[]
								{
									localTextLanguage,
									" : ",
									hero_Leader_Skill,
									" ",
									this.Get_Hero_SkillObjetType(unitTableOnStaticId.iObjectType, true)
								});
							}
							else if (unitTableOnStaticId.iHeroSkillParam1 > 0)
							{
								string hero_Leader_Skill = this.Get_Hero_Leader_Skill(optionEffectTableStaticID.szOptionString, optionEffectTableStaticID.iOptionNum, new object[]
								{
									unitTableOnStaticId.iHeroSkillParam1
								});
								string localTextLanguage = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_HERO_SKILL);
								transform6.gameObject.GetComponent<UILabel>().text = string.Concat(new string[]
								{
									localTextLanguage,
									" : ",
									hero_Leader_Skill,
									" ",
									this.Get_Hero_SkillObjetType(unitTableOnStaticId.iObjectType, true)
								});
							}
							else
							{
								string localTextLanguage = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_HERO_SKILL);
								transform6.gameObject.GetComponent<UILabel>().text = localTextLanguage;
							}
						}
						LocalizeManager.instance.SetLaocalizeFont(transform6.gameObject);
					}
					// Same alliance text rules as the arena frame, but driven by
					// m_Alliance_Equip_Info instead of the arena friend.
					if (transform6.name == "_Text_(skill_Alliance)")
					{
						if (this.m_Alliance_Equip_Info.UnitInfo.iStaticUnitId > 0)
						{
							if (this.m_Alliance_Equip_Info.iAlliesUserType == 1 || this.m_Alliance_Equip_Info.iAlliesUserType == 2)
							{
								UnitTable unitTableOnStaticId = TableManager.instance.GetUnitTableOnStaticId(this.m_Alliance_Equip_Info.UnitInfo.iStaticUnitId, null);
								OptionEffectTable optionEffectTableStaticID = TableManager.instance.GetOptionEffectTableStaticID(unitTableOnStaticId.iHeroSkill);
								if (unitTableOnStaticId.iHeroSkillParam1 > 0 && unitTableOnStaticId.iHeroSkillParam2 > 0)
								{
									string hero_Leader_Skill = this.Get_Hero_Leader_Skill(optionEffectTableStaticID.szOptionString, optionEffectTableStaticID.iOptionNum, new object[]
									{
										unitTableOnStaticId.iHeroSkillParam1,
										unitTableOnStaticId.iHeroSkillParam2
									});
									string localTextLanguage = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ALLIANCE_SKILL);
									transform6.gameObject.GetComponent<UILabel>().text = string.Concat(new string[]
									{
										localTextLanguage,
										" : ",
										hero_Leader_Skill,
										" ",
										this.Get_Hero_SkillObjetType(unitTableOnStaticId.iObjectType, true)
									});
								}
								else if (unitTableOnStaticId.iHeroSkillParam1 > 0)
								{
									string hero_Leader_Skill = this.Get_Hero_Leader_Skill(optionEffectTableStaticID.szOptionString, optionEffectTableStaticID.iOptionNum, new object[]
									{
										unitTableOnStaticId.iHeroSkillParam1
									});
									string localTextLanguage = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ALLIANCE_SKILL);
									transform6.gameObject.GetComponent<UILabel>().text = string.Concat(new string[]
									{
										localTextLanguage,
										" : ",
										hero_Leader_Skill,
										" ",
										this.Get_Hero_SkillObjetType(unitTableOnStaticId.iObjectType, true)
									});
								}
								else
								{
									string localTextLanguage = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ALLIANCE_SKILL);
									transform6.gameObject.GetComponent<UILabel>().text = localTextLanguage;
								}
							}
							else
							{
								string localTextLanguage = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_NOT_FRIEND_NO_SKILL);
								transform6.gameObject.GetComponent<UILabel>().text = localTextLanguage;
							}
						}
						else
						{
							string localTextLanguage = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ALLIANCE_SKILL);
							transform6.gameObject.GetComponent<UILabel>().text = localTextLanguage;
						}
						LocalizeManager.instance.SetLaocalizeFont(transform6.gameObject);
					}
				}
			}
		}
	}

	/// <summary>
	/// Rebuilds the regular unit list from the incoming equip DTOs. Each entry records its position
	/// in the input as iUnitEquipSlotIdx, so the hero takes an index too and regular indices can
	/// skip one. An entry whose table row has bHero == 1 replaces m_Hero_Equip_Info, and the last
	/// such entry wins. m_Hero_Equip_Info is not reset when the input has no hero.
	/// </summary>
	public void Setting_Unit_EquipList(List<ArmyManager.EquipUnitSlotDto> UnitInfo)
	{
		this.m_Unit_Equip_InfoList.Clear();
		for (int i = 0; i < UnitInfo.Count; i++)
		{
			Total_Scroll_Manager.EquipUnitSlot unitInfo = new Total_Scroll_Manager.EquipUnitSlot();
			unitInfo.UnitInfo.iStaticUnitId = UnitInfo[i].iStaticUnitId;
			unitInfo.UnitInfo.iUnitId = UnitInfo[i].iUnitId;
			// The army list is fetched and sorted by static id on every iteration, before the
			// matching scan below.
			List<ArmyManager.UnitDto> armyUnitList = ArmyManager.instance.GetArmyUnitList();
			armyUnitList.Sort((ArmyManager.UnitDto m1, ArmyManager.UnitDto m2) => m1.iStaticUnitId.CompareTo(m2.iStaticUnitId));
			UnitTable unitTableOnStaticId = TableManager.instance.GetUnitTableOnStaticId(UnitInfo[i].iStaticUnitId, null);
			for (int j = 0; j < armyUnitList.Count; j++)
			{
				// A match needs both the static id and the unit id. If none matches, UnitInfo
				// keeps only the two ids set above. If several match, the last one in sorted order
				// is kept.
				if (armyUnitList[j].iStaticUnitId == UnitInfo[i].iStaticUnitId && armyUnitList[j].iUnitId == UnitInfo[i].iUnitId)
				{
					unitInfo.UnitInfo = armyUnitList[j];
				}
			}
			unitInfo.iUnitEquipSlotIdx = i;
			if (unitTableOnStaticId.bHero == 1)
			{
				this.m_Hero_Equip_Info = unitInfo;
			}
			else
			{
				this.m_Unit_Equip_InfoList.Add(unitInfo);
			}
		}
	}

	/// <summary>
	/// Returns the arena friend slot, the unit drawn in arena slot index 1.
	/// </summary>
	public Total_Scroll_Manager.EquipUnitSlot GetArenaUnitEquipList()
	{
		return this.m_Arena_Friend_Equip_Info;
	}

	/// <summary>
	/// Returns the stored list itself, so changes a caller makes to it change this manager's list.
	/// </summary>
	public List<Total_Scroll_Manager.EquipUnitSlot> GetUnitEquipList()
	{
		return this.m_Unit_Equip_InfoList;
	}

	public Total_Scroll_Manager.EquipUnitSlot GetAllianceEquipInfo()
	{
		return this.m_Alliance_Equip_Info;
	}

	public Total_Scroll_Manager.EquipUnitSlot GetHeroEquipInfo()
	{
		return this.m_Hero_Equip_Info;
	}

	/// <summary>
	/// Returns the live arena hero list that fills arena slots from index 2.
	/// </summary>
	public List<Total_Scroll_Manager.EquipUnitSlot> GetArenaSecondHeroEquipList()
	{
		return this.m_Arena_Hero_Equip_InfoList;
	}

	/// <summary>
	/// Shows the honor frame with the trophy products whose category equals the tab, after hiding
	/// panels and turning off the four numbered honor scroll panels.
	/// </summary>
	public void Create_Trophy_Shop_Scroll_Frame(Game_Ui_Controller.TROPHY_TAB TabIdx)
	{
		this.Hide_Panel();
		this.m_obj_Honor_Frame.gameObject.SetActive(true);
		int num = 0;
		Ui_Link.instance.m_Honor_2_Scroll_Panel.SetActive(false);
		Ui_Link.instance.m_Honor_3_Scroll_Panel.SetActive(false);
		Ui_Link.instance.m_Honor_4_Scroll_Panel.SetActive(false);
		Ui_Link.instance.m_Honor_5_Scroll_Panel.SetActive(false);
		List<CashManager.TrophyProductDto> list = new List<CashManager.TrophyProductDto>();
		foreach (CashManager.TrophyProductDto current in CashManager.instance.GetTrophyInfo())
		{
			if (current.iCategory == (int)TabIdx)
			{
				list.Add(current);
			}
		}
		// No more than 9 items are instantiated, even when more products match the tab.
		int i = list.Count;
		if (i > 9)
		{
			i = 9;
		}
		for (int j = 0; j < i; j++)
		{
			if (list[j].iCategory == (int)TabIdx)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(this.r_Honor_Shop_Scroll_Item, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
				// Items are laid out left to right by their order in the filtered list. For
				// example, with In_Scroll_Distance 200 the x positions are 0, 200 and 400.
				Vector3 localPosition = new Vector3((float)(num * this.In_Scroll_Distance), 0f, 0f);
				gameObject.transform.parent = this.m_obj_Honor_Grid.transform;
				gameObject.transform.localPosition = localPosition;
				gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
				// Each item is tied to the honor frame's UIPanel so that dragging the item scrolls
				// that panel.
				gameObject.GetComponent<UIDragPanelContents>().panel = this.m_obj_Honor_Frame.GetComponent<UIPanel>();
				gameObject.GetComponent<Honor_Controller>().Set_Honor_Item_Static_ID(list[j].iStaticItemId);
				gameObject.GetComponent<Honor_Controller>().Set_Honor_ID(list[j].iStaticTrophyProductId);
				gameObject.GetComponent<Honor_Controller>().Set_Honor_Buy_Point(list[j].iTrophyPrice);
				gameObject.GetComponent<Honor_Card>().SetItemInfo(list[j]);
				num++;
				this.m_Card_Array.Add(gameObject);
			}
		}
		// The grid gets the card array, which holds every card appended so far. It also gets the
		// full filtered list, which is not capped at 9.
		this.m_obj_Honor_Grid.GetComponent<Honor_Scroll_Grid>().SetArray(this.m_Card_Array);
		this.m_obj_Honor_Grid.GetComponent<Honor_Scroll_Grid>().TrophyItemSetting(list);
		// Dragging is decided from the uncapped match count. For example, 12 matches with a
		// threshold of 9 enable dragging even though only 9 items are built.
		if (list.Count > this.m_iScroll_Drag_Enable_Count)
		{
			this.m_obj_Honor_Frame.GetComponent<UIDraggablePanel>().enabled = true;
		}
		else
		{
			this.m_obj_Honor_Frame.GetComponent<UIDraggablePanel>().enabled = false;
		}
	}

	/// <summary>
	/// Tab 0 returns every item, and other tabs return only the items whose table category equals
	/// the tab number.
	/// </summary>
	public List<ItemManager.ItemDto> GetItemList(int Inven_Item_Tab)
	{
		List<ItemManager.ItemDto> list = new List<ItemManager.ItemDto>();
		if (Inven_Item_Tab == 0)
		{
			// Threshold for showing the add-slot entry: the current slot count times
			// m_iAddSlotViewPersent. For example, 40 slots times 1 gives 40.
			float num = (float)(SettingManager.instance.m_iNowMaxItemSlot * SettingManager.instance.m_iAddSlotViewPersent);
			int count = ItemManager.instance.m_AllItemInfoList.Count;
			// Once the current slot count has reached the maximum, the full item list is returned
			// as is, and it is the shared list itself, not a copy.
			if (SettingManager.instance.m_iMaxItemSlot <= SettingManager.instance.m_iNowMaxItemSlot)
			{
				return ItemManager.instance.m_AllItemInfoList;
			}
			if (SettingManager.instance.m_iMaxItemSlot > SettingManager.instance.m_iNowMaxItemSlot)
			{
				// While more slots can be added and the item count has reached the threshold, a
				// new list is built. It starts with a placeholder ItemDto whose iItemMastery
				// carries m_iAddSlotNumber, followed by every item. For example, 40 items against
				// a threshold of 40 gets the placeholder.
				if (num <= (float)count)
				{
					ItemManager.ItemDto itemDto = new ItemManager.ItemDto();
					itemDto.iItemMastery = SettingManager.instance.m_iAddSlotNumber;
					list.Add(itemDto);
					foreach (ItemManager.ItemDto current in ItemManager.instance.m_AllItemInfoList)
					{
						list.Add(current);
					}
					return list;
				}
				return ItemManager.instance.m_AllItemInfoList;
			}
			return ItemManager.instance.m_AllItemInfoList;
		}
		foreach (ItemManager.ItemDto current in ItemManager.instance.m_AllItemInfoList)
		{
			// Static ids at or above m_ItemCutNumber take their category from the drop item cache,
			// and lower ids take it from the use item table.
			if (current.iStaticItemId >= SettingManager.instance.m_ItemCutNumber)
			{
				ItemManager.DropItemTable dropItemTable = ItemManager.instance.FindDropItemCacheInfo(current.iStaticItemId);
				if (dropItemTable.iCategory == Inven_Item_Tab)
				{
					list.Add(current);
				}
			}
			else
			{
				UseItemTable useItemTableOnStaticId = TableManager.instance.GetUseItemTableOnStaticId(current.iStaticItemId);
				if (useItemTableOnStaticId.iCategory == Inven_Item_Tab)
				{
					list.Add(current);
				}
			}
		}
		return list;
	}
}
