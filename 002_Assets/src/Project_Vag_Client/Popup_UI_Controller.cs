/*
 * Builds popup dialogs on the shared popup frame and switches whether their buttons respond.
 * Set_Popup_Other clones frame templates from Ui_Link under Ui_Link.m_Popup_Frame and hides every
 * named content group in the clone. It then re-enables only the group its mode needs and fills in
 * the cost and localized text. Buttons come from SetViewButtonMode. SetPushSetting and
 * SetPushSetting_Move later find those buttons by GameObject name, so the child names inside the
 * prefabs must match the strings here. SetViewStoryFrame fills a fixed story frame from quest
 * table data, and the small accessors expose the stored numbers and references.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class Popup_UI_Controller : MonoBehaviour
{
    /// <summary>
    /// Plays the open sound, builds three frame clones, stores the caller's numbers and then runs
    /// one mode branch. The modes handled here are SKILL_POINT_RESET, ITEM_SLOT_PLUS,
    /// HERO_SLOT_PLUS, UPGRADE_CENTER_SLOT_OPEN, BATTLE_USER_INFO, MAP_EXTEND, SUB_QUEST_REFRESH
    /// and GAME_EXIT. Each of them adds the OK and Cancel buttons and the two-button back style.
    /// long_Static_ID defaults to 0 and is only compared against enemy IDs in the BATTLE_USER_INFO
    /// branch.
    /// </summary>
    public void Set_Popup_Other(Popup_Mode_Style Popup_Mode, int Static_Number, long long_Static_ID = 0)
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_NORAMLOPEN, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		GameObject parent_obj = Ui_Link.instance.m_Popup_Frame;
		
		GameObject origin = Ui_Link.instance.m_Popup_Other_Frame;
		
		// The clone is spawned at a world position and then reparented. In Unity, assigning
		// transform.parent keeps the world position, so the next two lines copy the template's
		// local position and scale to place the clone where the template sits relative to its
		// parent.
		GameObject clone = Instantiate(origin, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
		
		clone.transform.parent = parent_obj.transform;
		
		clone.transform.localPosition = origin.gameObject.transform.localPosition;
		
		clone.transform.localScale = origin.gameObject.transform.localScale;
		
		GameObject origin_1 = Ui_Link.instance.m_Popup_Back_Frame;
		
		GameObject clone_1 = Instantiate(origin_1, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
		
		clone_1.transform.parent = parent_obj.transform;
		
		clone_1.transform.localPosition = origin_1.gameObject.transform.localPosition;
		
		clone_1.transform.localScale = origin_1.gameObject.transform.localScale;


		// The same clone, reparent and copy steps are repeated for each of the three templates;
		// all three share the popup frame as their parent.
		GameObject origin_2 = Ui_Link.instance.m_Popup_Main_Back_Frame;

		GameObject clone_2 = Instantiate(origin_2, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;

		clone_2.transform.parent = parent_obj.transform;

		clone_2.transform.localPosition = origin_2.gameObject.transform.localPosition;

		clone_2.transform.localScale = origin_2.gameObject.transform.localScale;
		
		// Every clone made here goes through Set_Popup_Card, as do the button clones that
		// SetViewButtonMode adds later.
		Ui_Link.instance.Set_Popup_Card(clone);	
		
		Ui_Link.instance.Set_Popup_Card(clone_1);
		
		Ui_Link.instance.Set_Popup_Card(clone_2);
		
		// Storing the numbers here lets GetStaticNumber and GetlongStaticNumber return this
		// popup's values to other code while it is open.
		m_Static_Number = Static_Number;
		
		m_long_Static_Number = long_Static_ID;
		
		SetModeStyle(Popup_Mode);
		
		Popup_Img_Setting(clone, Popup_Mode, Static_Number);

		// The true argument includes inactive children, so groups already hidden in the template
		// are still found. Name matches are exact. Hiding every group first means each mode branch
		// below only has to activate its own group.
		Transform[] arr_obj = clone.GetComponentsInChildren<Transform>(true);

		foreach(Transform trans in arr_obj)
        {
			if(trans.name == "12_Login")
			{
				trans.gameObject.SetActive(false);
			}

			if(trans.name == "_Title_Contents")
			{
				trans.gameObject.SetActive(false);
			}

			if(trans.name == "Army")
            {
				trans.gameObject.SetActive(false);
			}

			if(trans.name == "Map")
            {
				trans.gameObject.SetActive(false);
			}

			if(trans.name == "Magic_Make")
            {
				trans.gameObject.SetActive(false);
			}

			if(trans.name == "Magic_Up")
            {
				trans.gameObject.SetActive(false);
			}

			if(trans.name == "Coin")
            {
				trans.gameObject.SetActive(false);
			}

			if(trans.name == "Item")
            {
				trans.gameObject.SetActive(false);
			}

			if(trans.name == "Gamble")
            {
				trans.gameObject.SetActive(false);
			}

			if(trans.name == "Option_EXIT")
			{
				trans.gameObject.SetActive(false);
			}
			if(trans.name == "Gem")
            {
				trans.gameObject.SetActive(false);
			}
		}

		// The cost label and contents key are only looked up inside the Gem group. Other children
		// named text_Gem or _Contents elsewhere in the clone are left untouched.
		if(Popup_Mode == Popup_Mode_Style.SKILL_POINT_RESET)
        {

			Transform[] arr_gem = clone.GetComponentsInChildren<Transform>(true);
			
			foreach(Transform gem_trans in arr_gem)
			{
				if(gem_trans.name == "Gem")
				{
					gem_trans.gameObject.SetActive(true);
					
					// Without the true argument only active descendants are returned. This works
					// because the Gem group was activated on the line before. Any child that is
					// inactive in the prefab itself would be skipped, and its label would not be
					// set.
					Transform[] arr_re_gem = gem_trans.gameObject.GetComponentsInChildren<Transform>();
					
					foreach(Transform re_gem in arr_re_gem)
					{
						if(re_gem.name == "text_Gem")
                        {
							re_gem.GetComponent<UILabel>().text = SettingManager.instance.m_iSkillPointResetCost.ToString();
						}

						if(re_gem.name == "_Contents")
                        {
							LocalizeManager.instance.SetLocalTextKey(re_gem.gameObject, String_Define.T_String.TB_SKILL_RESET_POPUP);
						}
						
					}
				}
			}
			
			// Each branch adds its own buttons. A mode with no branch here gets no buttons from
			// this method.
			SetViewButtonMode(Button_Mode.TWO_BUTTON_OK_CANCEL);
			
			SetPopupBackStyle(POPUPBACKSTYLE.TWOBUTTON);
		}

		// Both slot modes share one branch and show the same m_iAddSlotGem cost and the same
		// TB_SLOT_PLUS text.
		if(Popup_Mode == Popup_Mode_Style.ITEM_SLOT_PLUS || Popup_Mode == Popup_Mode_Style.HERO_SLOT_PLUS)
        {
			Transform[] arr_gem = clone.GetComponentsInChildren<Transform>(true);
			
			foreach(Transform gem_trans in arr_gem)
			{
				if(gem_trans.name == "Gem")
				{
					gem_trans.gameObject.SetActive(true);
					
					Transform[] arr_re_gem = gem_trans.gameObject.GetComponentsInChildren<Transform>();
					
					foreach(Transform re_gem in arr_re_gem)
					{
						if(re_gem.name == "text_Gem")
                        {
							re_gem.GetComponent<UILabel>().text = SettingManager.instance.m_iAddSlotGem.ToString();
						}

						if(re_gem.name == "_Contents")
                        {
							LocalizeManager.instance.SetLocalTextKey(re_gem.gameObject, String_Define.T_String.TB_SLOT_PLUS);
						}
						
					}
				}
			}

			SetViewButtonMode(Button_Mode.TWO_BUTTON_OK_CANCEL);
			
			SetPopupBackStyle(POPUPBACKSTYLE.TWOBUTTON);
		}

		if(Popup_Mode == Popup_Mode_Style.UPGRADE_CENTER_SLOT_OPEN)
        {
			// The table is read with Static_Number minus one. For example, a caller passing 3
			// looks up the slot row with static ID 2. The row's iOpenSlotGem is shown in the label
			// and also passed as the format argument of the contents text.
			UpgradeCenterSlotTable upgrade_center_Slot = TableManager.instance.GetUpgradeCenterSlotTableStaticID(Static_Number - 1);

			int gem = upgrade_center_Slot.iOpenSlotGem;

			Transform[] arr_gem = clone.GetComponentsInChildren<Transform>(true);
			
			foreach(Transform gem_trans in arr_gem)
			{
				if(gem_trans.name == "Gem")
				{
					gem_trans.gameObject.SetActive(true);
					
					Transform[] arr_re_gem = gem_trans.gameObject.GetComponentsInChildren<Transform>();
					
					foreach(Transform re_gem in arr_re_gem)
					{
						if(re_gem.name == "text_Gem")
                        {
							re_gem.GetComponent<UILabel>().text = gem.ToString();
                        }

						if(re_gem.name == "_Contents")
                        {
							LocalizeManager.instance.SetLocalTextKey(re_gem.gameObject, String_Define.T_String.TB_POPUP_MAGICSLOT_EXPANSION_CONTENTS, gem.ToString());
						}
						
					}
				}
			}
			
			SetViewButtonMode(Button_Mode.TWO_BUTTON_OK_CANCEL);
			
			SetPopupBackStyle(POPUPBACKSTYLE.TWOBUTTON);
		}

		if(Popup_Mode == Popup_Mode_Style.BATTLE_USER_INFO)
        {
			// Scans the enemy list for the entry whose iEnemyUserId equals long_Static_ID. If
			// several entries match, the last one wins. If none matches, name stays empty and the
			// contents text is formatted with an empty string.
			List<ArmyManager.Battle_Enemy_Info> EnemyInfo = ArmyManager.instance.Get_Battle_Enemy_List();

			string name = string.Empty;

			int level = 0;

			foreach(var temp in EnemyInfo)
            {
				if(temp.EnemyInfo.iEnemyUserId == long_Static_ID)
                {
					level = temp.EnemyInfo.iUserLevel;

					name = temp.EnemyInfo.szNickname;
				}
            }

			Transform[] arr_gem = clone.GetComponentsInChildren<Transform>(true);
			
			// This mode shows the Coin group rather than Gem, but the price label inside it is
			// still named text_Gem.
			foreach(Transform openUser_Coin in arr_gem)
			{
				if(openUser_Coin.name == "Coin")
                {
					openUser_Coin.gameObject.SetActive(true);
					
					Transform[] arr_re_gem = openUser_Coin.gameObject.GetComponentsInChildren<Transform>();
					
					foreach(Transform re_gem in arr_re_gem)
					{
						if(re_gem.name == "text_Gem")
                        {
							// The price scales with the player's own level, not the enemy's. For
							// example, user level 12 with m_iOpenUserCoin 50 displays 600.
							int iOpenUserCoin = SettingManager.instance.m_iOpenUserCoin;

							re_gem.GetComponent<UILabel>().text = ( UserManager.instance.UserInfoValue.iUserLevel * iOpenUserCoin ).ToString();
						}

						if(re_gem.name == "_Contents")
                        {
							LocalizeManager.instance.SetLocalTextKey(re_gem.gameObject, String_Define.T_String.TB_POPUP_ADVANCED_SEARCH_CONTENTS, name);
						}
						
					}
				}
			}
			
			SetViewButtonMode(Button_Mode.TWO_BUTTON_OK_CANCEL);
			
			SetPopupBackStyle(POPUPBACKSTYLE.TWOBUTTON);
		}

		if(Popup_Mode == Popup_Mode_Style.UNIT_DELETE)
        {
		}

		// The Map group only gets localized contents text; no cost label is set in this mode.
		if(Popup_Mode == Popup_Mode_Style.MAP_EXTEND)
        {
			Transform[] arr_map_obj = clone.GetComponentsInChildren<Transform>(true);
			
			foreach(Transform object_trans in arr_map_obj)
			{
				if(object_trans.name == "Map")
                {
					object_trans.gameObject.SetActive(true);
					
					Transform[] arr_re_gem = object_trans.gameObject.GetComponentsInChildren<Transform>();
					
					foreach(Transform re_gem in arr_re_gem)
					{
						if(re_gem.name == "_Contents")
                        {
							LocalizeManager.instance.SetLocalTextKey(re_gem.gameObject, String_Define.T_String.TB_POPUP_MAP_EXTEND_CONTENTS);
						}
						
					}
				}
			}
			
			SetViewButtonMode(Button_Mode.TWO_BUTTON_OK_CANCEL);
			
			SetPopupBackStyle(POPUPBACKSTYLE.TWOBUTTON);
		}

		if(Popup_Mode == Popup_Mode_Style.SUB_QUEST_REFRESH)
        {
			Transform[] arr_gem = clone.GetComponentsInChildren<Transform>(true);
			
			foreach(Transform gem_trans in arr_gem)
			{
				if(gem_trans.name == "Gem")
				{
					gem_trans.gameObject.SetActive(true);
					
					Transform[] arr_re_gem = gem_trans.gameObject.GetComponentsInChildren<Transform>();
					
					foreach(Transform re_gem in arr_re_gem)
					{
						if(re_gem.name == "text_Gem")
                        {
							re_gem.GetComponent<UILabel>().text = SettingManager.instance.m_iSubQuestRefreshGem.ToString();
						}

						if(re_gem.name == "_Contents")
                        {
							LocalizeManager.instance.SetLocalTextKey(re_gem.gameObject, String_Define.T_String.TB_POPUP_QUEST_REFRESH_CONTENTS);
						}
						
					}
				}
			}
			
			SetViewButtonMode(Button_Mode.TWO_BUTTON_OK_CANCEL);
			
			SetPopupBackStyle(POPUPBACKSTYLE.TWOBUTTON);
		}

		// Exit removes the other groups with Destroy instead of leaving them hidden. Unity defers
		// Destroy to the end of the frame, so the array being iterated stays usable. 12_Login is
		// not in this list and remains hidden but present. Option_EXIT is the one group turned
		// back on.
		if(Popup_Mode == Popup_Mode_Style.GAME_EXIT)
        {
			Transform[] arr_exit_obj = clone.GetComponentsInChildren<Transform>(true);
			
			foreach(Transform object_trans in arr_exit_obj)
			{
				if(object_trans.name == "_Title_Contents")
                {
					Destroy(object_trans.gameObject);
				}

				if(object_trans.name == "Army")
                {
					Destroy(object_trans.gameObject);
				}

				if(object_trans.name == "Gem")
                {
					Destroy(object_trans.gameObject);
				}

				if(object_trans.name == "Item")
                {
					Destroy(object_trans.gameObject);
				}
				
				if(object_trans.name == "Magic_Up")
                {
					Destroy(object_trans.gameObject);
				}
				
				if(object_trans.name == "Map")
                {
					Destroy(object_trans.gameObject);
				}
				
				if(object_trans.name == "Coin")
                {
					Destroy(object_trans.gameObject);
				}

				if(object_trans.name == "Gamble")
                {
					Destroy(object_trans.gameObject);
				}
				
				if(object_trans.name == "Magic_Make")
                {
					Destroy(object_trans.gameObject);
				}

				if(object_trans.name == "Option_EXIT")
				{
					object_trans.gameObject.SetActive(true);
				}
			}
			
			SetViewButtonMode(Button_Mode.TWO_BUTTON_OK_CANCEL);
			
			SetPopupBackStyle(POPUPBACKSTYLE.TWOBUTTON);
		}
	}
	
	public
    void Set_Popup_Train_Center(GameObject obj, Popup_Mode_Style Popup_Mode, int Static_Number)
	{
		return;
	}
	
	/// <summary>
	/// Plain accessors over the popup's stored state. The numbers are written by Set_Popup_Other,
	/// SetViewStoryFrame and the setters below, and each accessor returns whatever was last
	/// written.
	/// </summary>
	public ArmyManager.UnitDto GetUnitInfo()
	{
		return m_Popup_Unit_Info;
	}
	
	public long GetUnitUserID()
	{
		return m_Popup_Unit_UserID;
	}
	
	public Popup_Item_Info GetItemInfo()
	{
		return m_Popup_Item_Info;
	}

	public GameObject GetUseGemObject()
	{
		return m_UseGemObject;
	}
	
	public void SetStaticNumber(int static_number)
	{
		m_Static_Number = static_number;
	}
	
	public int GetStaticNumber()
	{
		return m_Static_Number;
	}

	public void SetSecondStaticNumber(int Static_Number)
	{
		m_Second_Static_Number = Static_Number;
	}
	
	public int GetSecondStaticNumber()
	{
		return m_Second_Static_Number;
	}
	
	public void SetlongStaticNumber(long long_Number)
	{
		m_long_Static_Number = long_Number;
	}
	
	public long GetlongStaticNumber()
	{
		return m_long_Static_Number;
	}

	public bool GetStaticFlag()
	{
		return m_Static_Flag;
	}

	/// <summary>
	/// Stores the quest ID as the static number before anything else, then activates the whole
	/// story frame recursively. The child searches below omit the inactive flag, so they only find
	/// objects once this activation has run.
	/// </summary>
	public void SetViewStoryFrame(int Quest_ID)
	{
		m_Static_Number = Quest_ID;
		
		m_Story_Frame.gameObject.SetActiveRecursively(true);

		QuestMainTable questMainInfo = TableManager.instance.GetQuestMainTableOnStaticID(Quest_ID);

		// Only ever sets isAbleToSetSkill to true when the quest's iOpenMagicTower is exactly 1.
		// Other values leave the flag as it was.
		if(questMainInfo.iOpenMagicTower == 1)
		{
			UserManager.instance.UserInfoValue.isAbleToSetSkill = true;
		}

		Transform[] left_arr_obj = m_Story_Left_Frame.GetComponentsInChildren<Transform>();
		
		foreach(Transform object_trans in left_arr_obj)
		{
			if(object_trans.name == "_img")
			{
				// Each child named _img loads the illustration prefab from Resources and parents a
				// new instance under it. objCardInfoImage keeps the last instance made, and that
				// instance is the one registered at the end of this method.
				GameObject obj = Resources.Load("Prefab/Illust/1010_AliceNpc") as GameObject;
				
				objCardInfoImage = Instantiate(obj, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
				
				objCardInfoImage.transform.parent = object_trans.gameObject.transform;
				
				objCardInfoImage.transform.localPosition = obj.gameObject.transform.localPosition;
				
				objCardInfoImage.transform.localScale = obj.gameObject.transform.localScale;
			}

			if(object_trans.name == "Right_Name")
            {
				LocalizeManager.instance.SetLocalTextKey(object_trans.gameObject, String_Define.T_String.Tb_ALICENAME);
			}
		}

		Transform[] arr_right_part = m_Story_Frame.GetComponentsInChildren<Transform>();

		foreach(Transform object_trans in arr_right_part)
        {
			// The right balloon arrow and the whole right frame are switched off, so only the left
			// speaker and the center text remain visible.
			if(object_trans.name == "log_balloon_arrowR")
			{
				object_trans.gameObject.SetActiveRecursively(false);
			}
		}
		
		m_Story_Right_Frame.gameObject.SetActiveRecursively(false);
		
		Transform[] story_center_arr_obj = m_Story_Center_Frame.GetComponentsInChildren<Transform>();
		
		foreach(Transform object_trans in story_center_arr_obj)
		{
			if(object_trans.name == "Name")
            {
				// Title and NPC line are assigned straight from the table fields rather than
				// through a localization key. SetLaocalizeFont then applies the localized font to
				// the label.
				object_trans.GetComponent<UILabel>().text = questMainInfo.szTitle;
				
				LocalizeManager.instance.SetLaocalizeFont(object_trans.gameObject);
			}

			if(object_trans.name == "Story")
            {
				object_trans.GetComponent<UILabel>().text = questMainInfo.szNpcSay;

				LocalizeManager.instance.SetLaocalizeFont(object_trans.gameObject);
			}
		}
		
		// The main, left and post bars are hidden while the story frame is shown.
		Game_Ui_Controller.instance.MainBar_Down_Button();
		
		Game_Ui_Controller.instance.LMainBar_Hide();
		
		Game_Ui_Controller.instance.SetBarView(false);

		Game_Ui_Controller.instance.SetPostBarView(false);

		Ui_Link.instance.Set_Popup_Card(objCardInfoImage);
	}
	
	/// <summary>
	/// Clones the button templates for the given mode under the popup frame and registers each
	/// clone. TWO_BUTTON_OK_CANCEL adds two clones and the other handled modes add one. Each call
	/// adds new buttons, so calling it twice for one popup stacks duplicates. A mode value not
	/// listed here adds nothing.
	/// </summary>
	public void SetViewButtonMode(Button_Mode ButtonMode)
	{
		GameObject parent_obj = Ui_Link.instance.m_Popup_Frame;
		
		if(ButtonMode == Button_Mode.ONE_BUTTON_OK)
		{
			GameObject origin = Ui_Link.instance.m_Only_OK_Button;
			
			// The placement follows the same reparent-then-copy-local-transform steps used in
			// Set_Popup_Other.
			GameObject clone = Instantiate(origin, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
			
			clone.transform.parent = parent_obj.transform;
			
			clone.transform.localPosition = origin.gameObject.transform.localPosition;
			
			clone.transform.localScale = origin.gameObject.transform.localScale;
			
			Ui_Link.instance.Set_Popup_Card(clone);	
		}else if(ButtonMode == Button_Mode.TWO_BUTTON_OK_CANCEL)
		{
			GameObject origin = Ui_Link.instance.m_OK_Button;
			
			GameObject clone = Instantiate(origin, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
			
			clone.transform.parent = parent_obj.transform;
			
			clone.transform.localPosition = origin.gameObject.transform.localPosition;
			
			clone.transform.localScale = origin.gameObject.transform.localScale;
			
			GameObject origin_1 = Ui_Link.instance.m_Cancel_Button;
			
			GameObject clone_1 = Instantiate(origin_1, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
			
			clone_1.transform.parent = parent_obj.transform;
			
			clone_1.transform.localPosition = origin_1.gameObject.transform.localPosition;
			
			clone_1.transform.localScale = origin_1.gameObject.transform.localScale;
			
			Ui_Link.instance.Set_Popup_Card(clone);	
			
			Ui_Link.instance.Set_Popup_Card(clone_1);
		}else if(ButtonMode == Button_Mode.ONE_BUTTON_QUEST_FINISH)
		{
			GameObject origin = Ui_Link.instance.m_Quest_Finish_Button;
			
			GameObject clone = Instantiate(origin, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
			
			clone.transform.parent = parent_obj.transform;
			
			clone.transform.localPosition = origin.gameObject.transform.localPosition;
			
			clone.transform.localScale = origin.gameObject.transform.localScale;
			
			Ui_Link.instance.Set_Popup_Card(clone);	
		}else if(ButtonMode == Button_Mode.QUEST_DELETE_BUTTON)
		{
			GameObject origin = Ui_Link.instance.m_Quest_Delete_Button;
			
			GameObject clone = Instantiate(origin, new Vector3(0f, 0f, 0.0001f), Quaternion.Euler(0f, 0f, 0.0001f)) as GameObject;
			
			clone.transform.parent = parent_obj.transform;
			
			clone.transform.localPosition = origin.gameObject.transform.localPosition;
			
			clone.transform.localScale = origin.gameObject.transform.localScale;
			
			Ui_Link.instance.Set_Popup_Card(clone);	
		}

	}
	
	/// <summary>
	/// Enables or disables the OK and Cancel buttons of the move popup under m_Popup_Move_Frame.
	/// The flag is passed to the PopupOK_Move and PopupCencel_Move components. When enabled, the
	/// button background turns green and the title white. When disabled, they turn grey at 0.34 and
	/// 0.7. Only active children are searched.
	/// </summary>
	public void SetPushSetting_Move(bool flag)
	{
		GameObject parent_obj = Ui_Link.instance.m_Popup_Move_Frame;
		
		if(flag == true)
		{
			Transform[] arr_ok_button = parent_obj.GetComponentsInChildren<Transform>();
			
			foreach(Transform ok_button in arr_ok_button)
            {
				if(ok_button.name == "bt_OK")
				{
					ok_button.gameObject.GetComponent<PopupOK_Move>().SetPushSetting(true);
				}
				
				if(ok_button.name == "bt_color")
				{
					ok_button.gameObject.GetComponent<UISlicedSprite>().color = new Color(0f, 1f, 0f, 1f);
				}
				
				if(ok_button.name == "_OK_title")
				{
					ok_button.gameObject.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f);
				}
				
				if(ok_button.name == "bt_Cancel")
				{
					ok_button.gameObject.GetComponent<PopupCencel_Move>().SetPushSetting(true);
				}
			}
		}else
		{
			// The disabled branch matches the same four child names as the enabled branch, so the
			// two must be kept in step when names change.
			Transform[] arr_ok_button = parent_obj.GetComponentsInChildren<Transform>();
			
			foreach(Transform ok_button in arr_ok_button)
            {
				if(ok_button.name == "bt_OK")
				{
					ok_button.gameObject.GetComponent<PopupOK_Move>().SetPushSetting(false);
				}
				
				if(ok_button.name == "bt_color")
				{
					ok_button.gameObject.GetComponent<UISlicedSprite>().color = new Color(0.34f, 0.34f, 0.34f, 1f);
				}
				
				if(ok_button.name == "_OK_title")
				{
					ok_button.gameObject.GetComponent<UISprite>().color = new Color(0.7f, 0.7f, 0.7f, 1f);
				}
				
				if(ok_button.name == "bt_Cancel")
				{
					ok_button.gameObject.GetComponent<PopupCencel_Move>().SetPushSetting(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Enables or disables every popup button under the main popup frame. The flag is passed to
	/// PopupOK or PopupCancel, and UIButtonScale is switched so that disabled buttons give no press
	/// feedback. When enabled, the OK background turns green and the NO background red. When
	/// disabled, both turn grey. Every child with a matching name is updated, so all popups open
	/// under the frame change together. Inactive buttons are not found.
	/// </summary>
	public void SetPushSetting(bool flag)
	{
		GameObject parent_obj = Ui_Link.instance.m_Popup_Frame;
		
		if(flag == true)
		{
			Transform[] arr_ok_button = parent_obj.GetComponentsInChildren<Transform>();
			
			foreach(Transform ok_button in arr_ok_button)
            {
				if(ok_button.name == "Popup_OK_Button")
                {
					ok_button.gameObject.GetComponent<UIButtonScale>().enabled = true;
					
					ok_button.gameObject.GetComponent<PopupOK>().SetPushSetting(true);
				}
				
				if(ok_button.name == "OK_bt_color")
				{
					ok_button.gameObject.GetComponent<UISlicedSprite>().color = new Color(0f, 1f, 0f, 1f);
				}
				
				if(ok_button.name == "OK_title")
				{
					ok_button.gameObject.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f);
				}

				if(ok_button.name == "Popup_NO_Button")
                {
					ok_button.gameObject.GetComponent<UIButtonScale>().enabled = true;
					
					ok_button.gameObject.GetComponent<PopupCancel>().SetPushSetting(true);
				}

				if(ok_button.name == "NO_bt_color")
                {
					ok_button.gameObject.GetComponent<UISlicedSprite>().color = new Color(1f, 0f, 0f, 1f);
				}

				if(ok_button.name == "NO_title")
                {
					ok_button.gameObject.GetComponent<UISprite>().color = new Color(1f, 1f, 1f, 1f);
				}

				// The single OK button and the quest finish button both carry a PopupOK component,
				// and get the same flag as the two-button OK.
				if(ok_button.name == "Popup_One_OK_Button")
                {
					ok_button.gameObject.GetComponent<UIButtonScale>().enabled = true;
					
					ok_button.gameObject.GetComponent<PopupOK>().SetPushSetting(true);
				}

				if(ok_button.name == "Popup_Quest_Finish_Button")
                {
					ok_button.gameObject.GetComponent<UIButtonScale>().enabled = true;
					
					ok_button.gameObject.GetComponent<PopupOK>().SetPushSetting(true);
				}
			}
		}else
		{
			// The disabled branch mirrors the enabled one name by name. A button added to one
			// branch must also be added here, or it stays in its previous state.
			Transform[] arr_ok_button = parent_obj.GetComponentsInChildren<Transform>();
			
			foreach(Transform ok_button in arr_ok_button)
            {
				if(ok_button.name == "Popup_OK_Button")
                {
					ok_button.gameObject.GetComponent<UIButtonScale>().enabled = false;
					
					ok_button.gameObject.GetComponent<PopupOK>().SetPushSetting(false);
				}
				
				if(ok_button.name == "OK_bt_color")
				{
					ok_button.gameObject.GetComponent<UISlicedSprite>().color = new Color(0.34f, 0.34f, 0.34f, 1f);
				}
				
				if(ok_button.name == "OK_title")
				{
					ok_button.gameObject.GetComponent<UISprite>().color = new Color(0.7f, 0.7f, 0.7f, 1f);
				}

				if(ok_button.name == "Popup_NO_Button")
                {
					ok_button.gameObject.GetComponent<UIButtonScale>().enabled = false;
					
					ok_button.gameObject.GetComponent<PopupCancel>().SetPushSetting(false);
				}

				if(ok_button.name == "NO_bt_color")
                {
					ok_button.gameObject.GetComponent<UISlicedSprite>().color = new Color(0.34f, 0.34f, 0.34f, 1f);
				}

				if(ok_button.name == "NO_title")
                {
					ok_button.gameObject.GetComponent<UISprite>().color = new Color(0.7f, 0.7f, 0.7f, 1f);
				}

				if(ok_button.name == "Popup_One_OK_Button")
                {
					ok_button.gameObject.GetComponent<UIButtonScale>().enabled = false;
					
					ok_button.gameObject.GetComponent<PopupOK>().SetPushSetting(false);
				}


				if(ok_button.name == "Popup_Quest_Finish_Button")
                {
					ok_button.gameObject.GetComponent<UIButtonScale>().enabled = false;
					
					ok_button.gameObject.GetComponent<PopupOK>().SetPushSetting(false);
				}
			}
		}
	}
}
