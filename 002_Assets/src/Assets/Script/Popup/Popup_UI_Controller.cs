/*
 * Builds popup cards by cloning prefabs that Ui_Link references, parenting each clone under the
 * shared popup frame and handing it back to Ui_Link.Set_Popup_Card. Text, images and layout are
 * then filled by walking the clone's child transforms and matching names. Set_Popup_Normal picks a
 * title key and a button/back layout from the mode. Set_Popup_Skill fills a skill card from a
 * table lookup. The two disassemble methods either build a break card or feed reward data into one
 * that already exists. m_Static_Number and m_objRankImg are the state these methods share, and a
 * coroutine swaps rank digit prefabs into a slot after a delay.
 */
using UnityEngine;
using System.Collections;

public partial class Popup_UI_Controller : MonoBehaviour 
{
	/// <summary>
	/// Clones three cards (content, back, main back) and shows one of two background variants. It
	/// stores Static_Number and applies SetModeStyle, then runs the per-mode branches. Each branch
	/// sets the title text and the one- or two-button layout. The branches are separate ifs on a
	/// single value, so at most one of them runs. A mode with no branch, or with an empty one,
	/// keeps whatever the prefab and SetModeStyle leave in place.
	/// </summary>
	public void Set_Popup_Normal(Popup_Mode_Style Popup_Mode, int Static_Number = 0)
	{
		SysComManager.instance.HideDelayFrame("Popup_UI_Controller.Set_Popup_Normal()");
		
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_NORAMLOPEN,Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		
		//팝업 카드 프레임 생성
		GameObject PopupFrame = Ui_Link.instance.m_Popup_Frame;
		GameObject PopupCardNomarlFrame = Ui_Link.instance.m_Popup_Normal_Frame;
		// The clone is created at a near-zero pose and reparented afterwards. Assigning
		// transform.parent keeps the world pose, so the prefab's local position and scale are
		// copied only after reparenting. This places the clone under the frame exactly as the
		// prefab is laid out.
		GameObject PopupCardNomarl = Instantiate(PopupCardNomarlFrame,new Vector3(0,0,0.0001f),Quaternion.Euler(0,0,0.0001f)) as GameObject;
		PopupCardNomarl.transform.parent = PopupFrame.transform;
		PopupCardNomarl.transform.localPosition = PopupCardNomarlFrame.gameObject.transform.localPosition;
		PopupCardNomarl.transform.localScale = PopupCardNomarlFrame.gameObject.transform.localScale;
		
		// The back card is cloned and placed the same way as the content card.
		GameObject PopupCardBackFrame = Ui_Link.instance.m_Popup_Back_Frame;
		GameObject PopupCardBack = Instantiate(PopupCardBackFrame,new Vector3(0,0,0.0001f),Quaternion.Euler(0,0,0.0001f)) as GameObject;
		PopupCardBack.transform.parent = PopupFrame.transform;
		PopupCardBack.transform.localPosition = PopupCardBackFrame.gameObject.transform.localPosition;
		PopupCardBack.transform.localScale = PopupCardBackFrame.gameObject.transform.localScale;	
		
		// The main back card is cloned and placed the same way; its children decide which
		// background variant is shown below.
		GameObject PopupMainCardBackFrame = Ui_Link.instance.m_Popup_Main_Back_Frame;
		GameObject PopupMainCardBack = Instantiate(PopupMainCardBackFrame,new Vector3(0,0,0.0001f),Quaternion.Euler(0,0,0.0001f)) as GameObject;
		PopupMainCardBack.transform.parent = PopupFrame.transform;
		PopupMainCardBack.transform.localPosition = PopupMainCardBackFrame.gameObject.transform.localPosition;
		PopupMainCardBack.transform.localScale = PopupMainCardBackFrame.gameObject.transform.localScale;
		
		// includeInactive is true, so z_back1 and z_back2 are found even while hidden. Every
		// descendant is checked, so any child with either name at any depth is switched. For
		// example, GUESTLOGIN_SELECT_HUB_DATA hides z_back1 and shows z_back2, and every other
		// mode does the reverse.
		Transform[] backTransArray = PopupMainCardBack.GetComponentsInChildren<Transform>(true);
		foreach(Transform subT in backTransArray)
		{
			if (Popup_Mode == Popup_Mode_Style.GUESTLOGIN_SELECT_HUB_DATA || 
				Popup_Mode == Popup_Mode_Style.GUESTLOGIN_SELECT_NOW_DATA)
			{
				if (subT.name == "z_back1")
				{
					subT.gameObject.SetActive(false);
				}	
				
				if (subT.name == "z_back2")
				{
					subT.gameObject.SetActive(true);
				}
			}
			else
			{
				if (subT.name == "z_back1")
				{
					subT.gameObject.SetActive(true);
				}	
				
				if (subT.name == "z_back2")
				{
					subT.gameObject.SetActive(false);
				}	
			}
		}
		
		// All three clones go to Ui_Link before the mode is applied, in the order content, back,
		// main back.
		Ui_Link.instance.Set_Popup_Card(PopupCardNomarl);
		Ui_Link.instance.Set_Popup_Card(PopupCardBack);
		Ui_Link.instance.Set_Popup_Card(PopupMainCardBack);
		
		// Stored before SetModeStyle runs, so the number for this popup is already in place when
		// the mode is applied. It defaults to 0 when the caller passes nothing.
		m_Static_Number = Static_Number;
		
		// The mode style is applied first, so the SetViewButtonMode and SetPopupBackStyle calls in
		// the branches below come after it and have the final say.
		SetModeStyle(Popup_Mode);
		
		if((Popup_Mode_Style)Popup_Mode == Popup_Mode_Style.SKILL_SELECT_NO_SAVE_OUT)
		{
			// Unlike the background search, this search omits includeInactive, so only an active
			// "_Title_Contents" is found and relabelled.
			Transform[] transArray = PopupCardNomarl.GetComponentsInChildren<Transform>();
			foreach(Transform subT in transArray)
			{
				if (subT.name == "_Title_Contents")
				{
					LocalizeManager.instance.SetLocalTextKey(subT.gameObject,String_Define.T_String.TB_SUB_ITEMS);
				}
			}	
			
			SetViewButtonMode(Button_Mode.TWO_BUTTON_OK_CANCEL);
			
			SetPopupBackStyle(POPUPBACKSTYLE.TWOBUTTON);
		}
		
		if((Popup_Mode_Style)Popup_Mode == Popup_Mode_Style.ITEM_SLOT_MAX)
		{
			Transform[] transArray = PopupCardNomarl.GetComponentsInChildren<Transform>();
			foreach(Transform subT in transArray)
			{
				if (subT.name == "_Title_Contents")
				{
					// This is the only branch here that writes literal text to the UILabel instead
					// of going through LocalizeManager. It also uses GetComponent<UILabel>
					// directly, so the title object must carry that component.
					subT.GetComponent<UILabel>().text = "Item Slot Max";
				}
			}	
			
			SetViewButtonMode(Button_Mode.ONE_BUTTON_OK);
			
			SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);
		}
		
		if((Popup_Mode_Style)Popup_Mode == Popup_Mode_Style.COMING_SOON)
		{
			Transform[] transArray = PopupCardNomarl.GetComponentsInChildren<Transform>();
			foreach(Transform subT in transArray)
			{
				if (subT.name == "_Title_Contents")
				{
					LocalizeManager.instance.SetLocalTextKey(subT.gameObject,String_Define.T_String.TB_COMING_SOON);
				}
			}	
			
			SetViewButtonMode(Button_Mode.ONE_BUTTON_OK);
			
			SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);
		}
		
		if((Popup_Mode_Style)Popup_Mode == Popup_Mode_Style.BATTLE_NO_EQUIP_ALLIANCE)
		{
			Transform[] transArray = PopupCardNomarl.GetComponentsInChildren<Transform>();
			foreach(Transform subT in transArray)
			{
				if (subT.name == "_Title_Contents")
				{
					LocalizeManager.instance.SetLocalTextKey(subT.gameObject,String_Define.T_String.TB_ALLIANCE_EQUIP_SLOT_ERROR);
				}
			}	
			
			SetViewButtonMode(Button_Mode.ONE_BUTTON_OK);
			
			SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);
		}
		
		if((Popup_Mode_Style)Popup_Mode == Popup_Mode_Style.COIN_SHORTAGE)
		{
			Transform[] transArray = PopupCardNomarl.GetComponentsInChildren<Transform>();
			foreach(Transform subT in transArray)
			{
				if (subT.name == "_Title_Contents")
				{
					LocalizeManager.instance.SetLocalTextKey(subT.gameObject,String_Define.T_String.TB_POPUP_COIN_SHORTAGE_CONTENTS);
				}
			}	
			
			SetViewButtonMode(Button_Mode.TWO_BUTTON_OK_CANCEL);
			
			SetPopupBackStyle(POPUPBACKSTYLE.TWOBUTTON);
		}
		
		if((Popup_Mode_Style)Popup_Mode == Popup_Mode_Style.GEM_SHORTAGE)
		{
			Transform[] transArray = PopupCardNomarl.GetComponentsInChildren<Transform>();
			foreach(Transform subT in transArray)
			{
				if (subT.name == "_Title_Contents")
				{
					LocalizeManager.instance.SetLocalTextKey(subT.gameObject,String_Define.T_String.TB_POPUP_GEM_SHORTAGE_CONTENTS);
				}
			}	
			
			SetViewButtonMode(Button_Mode.TWO_BUTTON_OK_CANCEL);
			
			SetPopupBackStyle(POPUPBACKSTYLE.TWOBUTTON);
		}
		
		if((Popup_Mode_Style)Popup_Mode == Popup_Mode_Style.ENERGY_SHORTAGE)
		{
			Transform[] transArray = PopupCardNomarl.GetComponentsInChildren<Transform>();
			foreach(Transform subT in transArray)
			{
				if (subT.name == "_Title_Contents")
				{
					LocalizeManager.instance.SetLocalTextKey(subT.gameObject,String_Define.T_String.TB_POPUP_ENERGY_SHORTAGE_CONTENTS);
				}
			}	
			
			SetViewButtonMode(Button_Mode.TWO_BUTTON_OK_CANCEL);
			
			SetPopupBackStyle(POPUPBACKSTYLE.TWOBUTTON);
		}
		
		if((Popup_Mode_Style)Popup_Mode == Popup_Mode_Style.HUMAN_SHORTAGE)
		{
			Transform[] transArray = PopupCardNomarl.GetComponentsInChildren<Transform>();
			foreach(Transform subT in transArray)
			{
				if (subT.name == "_Title_Contents")
				{
					LocalizeManager.instance.SetLocalTextKey(subT.gameObject,String_Define.T_String.TB_POPUP_HUMAN_SHORTAGE_CONTENTS);
				}
			}	
			
			SetViewButtonMode(Button_Mode.TWO_BUTTON_OK_CANCEL);
			
			SetPopupBackStyle(POPUPBACKSTYLE.TWOBUTTON);
		}
		
		if((Popup_Mode_Style)Popup_Mode == Popup_Mode_Style.FRIEND_POINT_SHORTAGE)
		{
			Transform[] transArray = PopupCardNomarl.GetComponentsInChildren<Transform>();
			foreach(Transform subT in transArray)
			{
				if (subT.name == "_Title_Contents")
				{
					LocalizeManager.instance.SetLocalTextKey(subT.gameObject,String_Define.T_String.TB_FRIEND_POINT_SHORTAGE);
				}
			}	
			
			SetViewButtonMode(Button_Mode.ONE_BUTTON_OK);
			
			SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);
		}
		
		// Empty branch: NO_HAVE_ARMY gets no title or button changes here, only what the prefab
		// and SetModeStyle provide.
		if((Popup_Mode_Style)Popup_Mode == Popup_Mode_Style.NO_HAVE_ARMY)
		{
		}
		
		if((Popup_Mode_Style)Popup_Mode == Popup_Mode_Style.ITEM_NOT_EQUIP_LOW_LEVEL)
		{
			Transform[] transArray = PopupCardNomarl.GetComponentsInChildren<Transform>();
			foreach(Transform subT in transArray)
			{
				if (subT.name == "_Title_Contents")
				{
					LocalizeManager.instance.SetLocalTextKey(subT.gameObject,String_Define.T_String.TB_POPUP_ITEM_LEVEL_NO_EQUIP_CONTENTS);
				}
			}	
			
			SetViewButtonMode(Button_Mode.ONE_BUTTON_OK);
			
			SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);
		}
		
		if((Popup_Mode_Style)Popup_Mode == Popup_Mode_Style.NO_MAKE_MAX_UNIT)
		{
			Transform[] transArray = PopupCardNomarl.GetComponentsInChildren<Transform>();
			foreach(Transform subT in transArray)
			{
				if (subT.name == "_Title_Contents")
				{
					// This is the only branch that passes Static_Number along with the key. If the
					// caller passes 5, for example, LocalizeManager receives 5 together with the
					// max-unit text key.
					LocalizeManager.instance.SetLocalTextKey(subT.gameObject,String_Define.T_String.TB_POPUP_ARMY_NO_MAKE_MAX_UNIT_CONTENTS,Static_Number);
				}
			}	
			
			SetViewButtonMode(Button_Mode.ONE_BUTTON_OK);
			
			SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);
		}
		
		if((Popup_Mode_Style)Popup_Mode == Popup_Mode_Style.NO_MAKE_CLASS_FULL)
		{
			Transform[] transArray = PopupCardNomarl.GetComponentsInChildren<Transform>();
			foreach(Transform subT in transArray)
			{
				if (subT.name == "_Title_Contents")
				{
					LocalizeManager.instance.SetLocalTextKey(subT.gameObject,String_Define.T_String.TB_POPUP_ARMY_CLASS_FULL_CONTENTS);
				}
			}	
			
			SetViewButtonMode(Button_Mode.ONE_BUTTON_OK);
			
			SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);
		}
		
		if((Popup_Mode_Style)Popup_Mode == Popup_Mode_Style.BATTLE_UNIT_NO_SETTING)
		{
			Transform[] transArray = PopupCardNomarl.GetComponentsInChildren<Transform>();
			foreach(Transform subT in transArray)
			{
				if (subT.name == "_Title_Contents")
				{
					LocalizeManager.instance.SetLocalTextKey(subT.gameObject,String_Define.T_String.TB_POPUP_UNIT_SETTING_NO_UNIT_CONTENTS);
				}
			}	
			
			SetViewButtonMode(Button_Mode.ONE_BUTTON_OK);
			
			SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);
		}
		
		// Empty branch: QUEST_DELETE keeps the prefab's title and the layout SetModeStyle sets.
		if((Popup_Mode_Style)Popup_Mode == Popup_Mode_Style.QUEST_DELETE)
		{
		}
		
		if((Popup_Mode_Style)Popup_Mode == Popup_Mode_Style.SUB_QUEST_NO_BUY)
		{
			Transform[] transArray = PopupCardNomarl.GetComponentsInChildren<Transform>();
			foreach(Transform subT in transArray)
			{
				if (subT.name == "_Title_Contents")
				{
					LocalizeManager.instance.SetLocalTextKey(subT.gameObject,String_Define.T_String.TB_POPUP_SUB_QUEST_NO_BUY_CONTENTS);
				}
			}	
			
			SetViewButtonMode(Button_Mode.ONE_BUTTON_OK);
			
			SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);
		}
		
		if((Popup_Mode_Style)Popup_Mode == Popup_Mode_Style.QUEST_SUB_BUY_FINISH)
		{
			Transform[] transArray = PopupCardNomarl.GetComponentsInChildren<Transform>();
			foreach(Transform subT in transArray)
			{
				if (subT.name == "_Title_Contents")
				{
					LocalizeManager.instance.SetLocalTextKey(subT.gameObject,String_Define.T_String.TB_POPUP_QUEST_BUY_FINISH_CONTENTS);
				}
			}	
			
			SetViewButtonMode(Button_Mode.ONE_BUTTON_OK);
			
			SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);
		}
		
		// Empty branch: GACHA_LOW_LEVEL is likewise left to the prefab and SetModeStyle.
		if((Popup_Mode_Style)Popup_Mode == Popup_Mode_Style.GACHA_LOW_LEVEL)
		{
		}
		
		if((Popup_Mode_Style)Popup_Mode == Popup_Mode_Style.ITEM_LIMIT_SLOT)
		{
			Transform[] transArray = PopupCardNomarl.GetComponentsInChildren<Transform>();
			foreach(Transform subT in transArray)
			{
				if (subT.name == "_Title_Contents")
				{
					LocalizeManager.instance.SetLocalTextKey(subT.gameObject,String_Define.T_String.TB_ITEM_SLOT_MAX_TEXT);
				}
			}	
			
			SetViewButtonMode(Button_Mode.TWO_BUTTON_OK_CANCEL);
			
			SetPopupBackStyle(POPUPBACKSTYLE.TWOBUTTON);
		}
		
		if((Popup_Mode_Style)Popup_Mode == Popup_Mode_Style.UNIT_LIMIT_SLOT)
		{
			Transform[] transArray = PopupCardNomarl.GetComponentsInChildren<Transform>();
			foreach(Transform subT in transArray)
			{
				if (subT.name == "_Title_Contents")
				{
					LocalizeManager.instance.SetLocalTextKey(subT.gameObject,String_Define.T_String.TB_UNIT_SLOT_MAX_TEXT);
				}
			}	
			
			SetViewButtonMode(Button_Mode.TWO_BUTTON_OK_CANCEL);
			
			SetPopupBackStyle(POPUPBACKSTYLE.TWOBUTTON);
		}
		
		// The battle slot modes reuse the same text keys and two-button layout as ITEM_LIMIT_SLOT
		// and UNIT_LIMIT_SLOT.
		if((Popup_Mode_Style)Popup_Mode == Popup_Mode_Style.BATTLE_LIMIT_ITEM_SLOT)
		{
			Transform[] transArray = PopupCardNomarl.GetComponentsInChildren<Transform>();
			foreach(Transform subT in transArray)
			{
				if (subT.name == "_Title_Contents")
				{
					LocalizeManager.instance.SetLocalTextKey(subT.gameObject,String_Define.T_String.TB_ITEM_SLOT_MAX_TEXT);
				}
			}	
			
			SetViewButtonMode(Button_Mode.TWO_BUTTON_OK_CANCEL);
			
			SetPopupBackStyle(POPUPBACKSTYLE.TWOBUTTON);
		}
		
		if((Popup_Mode_Style)Popup_Mode == Popup_Mode_Style.BATTLE_LIMIT_UNIT_SLOT)
		{
			Transform[] transArray = PopupCardNomarl.GetComponentsInChildren<Transform>();
			foreach(Transform subT in transArray)
			{
				if (subT.name == "_Title_Contents")
				{
					LocalizeManager.instance.SetLocalTextKey(subT.gameObject,String_Define.T_String.TB_UNIT_SLOT_MAX_TEXT);
				}
			}	
			
			SetViewButtonMode(Button_Mode.TWO_BUTTON_OK_CANCEL);
			
			SetPopupBackStyle(POPUPBACKSTYLE.TWOBUTTON);
		}
		
		if((Popup_Mode_Style)Popup_Mode == Popup_Mode_Style.BATTLE_NO_EQUIP_HERO)
		{
			Transform[] transArray2 = PopupCardNomarl.GetComponentsInChildren<Transform>();		
			foreach(Transform subT in transArray2)
			{
				if (subT.name == "_Title_Contents")
				{
					LocalizeManager.instance.SetLocalTextKey(subT.gameObject,String_Define.T_String.TB_EQUIP_NEED_HERO);
				}
			}	
			SetViewButtonMode(Button_Mode.ONE_BUTTON_OK);
			SetPopupBackStyle(POPUPBACKSTYLE.ONEBUTTON);
		}
		
		if((Popup_Mode_Style)Popup_Mode == Popup_Mode_Style.GUESTLOGIN_SELECT_NOW_DATA)
		{
			// Inactive children are included so "_Title_Contents2" can be found even while hidden.
			// The default title is switched off, and the second title is activated before its text
			// key is set.
			Transform[] transArray = PopupCardNomarl.GetComponentsInChildren<Transform>(true);
			foreach(Transform subT in transArray)
			{
				if (subT.name == "_Title_Contents")
				{
					subT.gameObject.SetActive(false);
				}
				if (subT.name == "_Title_Contents2")
				{
					subT.gameObject.SetActive(true);
					LocalizeManager.instance.SetLocalTextKey(subT.gameObject,String_Define.T_String.TB_GUESTLOGIN_NOWDATA_CHANGE_TEXT);
				}
			}	
			
			SetViewButtonMode(Button_Mode.TWO_BUTTON_OK_CANCEL);
			
			SetPopupBackStyle(POPUPBACKSTYLE.TWOBUTTON);
		}

		// Same swap as the previous branch, with a different text key. These two guest-login modes
		// are also the ones that show z_back2 above.
		if((Popup_Mode_Style)Popup_Mode == Popup_Mode_Style.GUESTLOGIN_SELECT_HUB_DATA)
		{
			Transform[] transArray = PopupCardNomarl.GetComponentsInChildren<Transform>(true);
			foreach(Transform subT in transArray)
			{
				if (subT.name == "_Title_Contents")
				{
					subT.gameObject.SetActive(false);
				}
				if (subT.name == "_Title_Contents2")
				{
					subT.gameObject.SetActive(true);
					LocalizeManager.instance.SetLocalTextKey(subT.gameObject,String_Define.T_String.TB_GUESTLOGIN_HUBDATA_CHANGE_TEXT);
				}
			}
			
			SetViewButtonMode(Button_Mode.TWO_BUTTON_OK_CANCEL);
			
			SetPopupBackStyle(POPUPBACKSTYLE.TWOBUTTON);
		}
		
	}
	
	/// <summary>
	/// Clones the skill frame, registers it, stores Static_Number and applies the mode with a
	/// two-button back style. It then fills the card from the skill row looked up by Static_Number.
	/// It does not call HideDelayFrame or SetViewButtonMode the way Set_Popup_Normal does, so the
	/// button layout stays as SetModeStyle and the prefab leave it.
	/// </summary>
	public void Set_Popup_Skill(Popup_Mode_Style Popup_Mode, int Static_Number)
	{	
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_NORAMLOPEN,Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		//팝업 카드 프레임 생성
		GameObject PopupFrame = Ui_Link.instance.m_Popup_Frame;
		GameObject PopupCardNomarlFrame = Ui_Link.instance.m_Popup_Skill_Master_Frame;
		GameObject PopupCardNomarl = Instantiate(PopupCardNomarlFrame,new Vector3(0,0,0.0001f),Quaternion.Euler(0,0,0.0001f)) as GameObject;
		PopupCardNomarl.transform.parent = PopupFrame.transform;
		PopupCardNomarl.transform.localPosition = PopupCardNomarlFrame.gameObject.transform.localPosition;
		PopupCardNomarl.transform.localScale = PopupCardNomarlFrame.gameObject.transform.localScale;
		
		Ui_Link.instance.Set_Popup_Card(PopupCardNomarl);
		
		m_Static_Number = Static_Number;
		
		SetModeStyle(Popup_Mode);
		
		SetPopupBackStyle(POPUPBACKSTYLE.TWOBUTTON);

		// 스킬 데이터 가지고 오기
		UserSkillTable TempUserSkill = TableManager.instance.GetUserSkillTableOnStaticId(Static_Number);
		
		// Only active children are searched, so "_text_info", "texture_skill_about" and
		// "_text_info3" must be active in the prefab to be filled.
		Transform[] transArray = PopupCardNomarl.GetComponentsInChildren<Transform>();
		foreach(Transform subT in transArray)
		{
			if (subT.name == "_text_info")
			{
				// The skill name is written straight from the table row's iNamekor field;
				// SetLaocalizeFont is applied afterwards, once the text is in place.
				subT.GetComponent<UILabel>().text = TempUserSkill.iNamekor;
				LocalizeManager.instance.SetLaocalizeFont(subT.gameObject);
			}
			
			if (subT.name == "texture_skill_about")
			{
				// The skill image is set on the matched transform, using the same Static_Number as
				// the table lookup.
				SkillTreeManager.instance.SetSkillImage(subT, Static_Number, false, false);
			}
			if (subT.name == "_text_info3")
			{
				LocalizeManager.instance.SetLocalTextKey(subT.gameObject,String_Define.T_String.TB_SKILL_LEARN);
			}
		}	
	}
	
	/// <summary>
	/// Acts on a single transform chosen by name. "Flag_Icon" gets the flag for szCountry, and
	/// "User" gets the friend image for lUserUid and iInflowType. Any other name is ignored, so
	/// callers can pass every child of a card in turn.
	/// </summary>
	void AddProfileImage_RankAni(Transform transObject, long lUserUid, int iInflowType, string szCountry)
	{
		if (transObject.name == "Flag_Icon")
		{
			ImageStreamManager.instance.SetFlagImage(transObject.gameObject, szCountry);
		}
		
		if (transObject.name == "User")
		{
			ImageStreamManager.instance.SetFriendImage(transObject.gameObject, lUserUid, iInflowType);
		}
	}
	
	/// <summary>
	/// When m_objRankImg is unset or already destroyed, Unity's bool conversion makes this a no-op.
	/// A positive delay schedules the destroy, while zero or a negative value destroys it at once.
	/// For example, 1.5 removes the image 1.5 seconds later.
	/// </summary>
	public void Destroy_Rank_Ani_Popup(float fDelayTime)
	{
		if(m_objRankImg)
		{
			if (0.0f < fDelayTime)
			{
				Destroy (m_objRankImg, fDelayTime);
			}
			else
			{
				Destroy (m_objRankImg);
			}
		}
	}
	
	/// <summary>
	/// Waits fTime seconds, then destroys every object in NumberArray before placing new digit
	/// prefabs in transMySlot. Whether a slot is filled depends on its name and the rank. For
	/// example, rank 27 gives slot "Num1" Number_UI_2 (27 / 10) and slot "Num2" Number_UI_7 (27 %
	/// 10). Rank 7 fills only "Num0" with Number_UI_7, and a two-digit rank leaves "Num0"
	/// untouched.
	/// </summary>
	IEnumerator SetChangeMyRankSchedule(Transform transMySlot, int iMyNowRank, float fTime, ArrayList NumberArray)
	{
		yield return new WaitForSeconds(fTime);
		// foreach casts each ArrayList element to GameObject, so an element of any other type
		// throws InvalidCastException.
		foreach (GameObject objCard in NumberArray)
		{
			Destroy(objCard);
		}
		if(transMySlot)
		{
			if(iMyNowRank >= 10)
			{
				if(transMySlot.name == "Num1")
				{
					int FirstNumber = iMyNowRank / 10;
					// The digit picks the prefab path under Resources, so a Number_UI_ prefab must
					// exist for each digit value reached.
					GameObject RankFirstNumberImg = Resources.Load("Prefab/UI/Number_Ranking/Number_UI_"+FirstNumber) as GameObject;
					GameObject m_objRankFirstImg = Instantiate(RankFirstNumberImg,new Vector3(0,0,0.0001f),Quaternion.Euler(0,0,0.0001f)) as GameObject;
					m_objRankFirstImg.transform.parent = transMySlot.gameObject.transform;
					m_objRankFirstImg.transform.localPosition = RankFirstNumberImg.gameObject.transform.localPosition;
					m_objRankFirstImg.transform.localScale = RankFirstNumberImg.gameObject.transform.localScale;
				}
				
				if(transMySlot.name == "Num2")
				{
					// The remainder gives the ones digit, which goes into "Num2" and pairs with
					// the tens digit placed in "Num1".
					int SecondNumber = iMyNowRank % 10;
					GameObject RankSecondNumberImg = Resources.Load("Prefab/UI/Number_Ranking/Number_UI_"+SecondNumber) as GameObject;
					GameObject m_objRankSecondImg = Instantiate(RankSecondNumberImg,new Vector3(0,0,0.0001f),Quaternion.Euler(0,0,0.0001f)) as GameObject;
					m_objRankSecondImg.transform.parent = transMySlot.gameObject.transform;
					m_objRankSecondImg.transform.localPosition = RankSecondNumberImg.gameObject.transform.localPosition;
					m_objRankSecondImg.transform.localScale = RankSecondNumberImg.gameObject.transform.localScale;
				}
			}
			else
			{
				if(transMySlot.name == "Num0")
				{
					// A single-digit rank is loaded by its own value as one prefab.
					GameObject RankNumberImg = Resources.Load("Prefab/UI/Number_Ranking/Number_UI_"+iMyNowRank) as GameObject;
					GameObject m_objRankNumberImg = Instantiate(RankNumberImg,new Vector3(0,0,0.0001f),Quaternion.Euler(0,0,0.0001f)) as GameObject;
					m_objRankNumberImg.transform.parent = transMySlot.gameObject.transform;
					m_objRankNumberImg.transform.localPosition = RankNumberImg.gameObject.transform.localPosition;
					m_objRankNumberImg.transform.localScale = RankNumberImg.gameObject.transform.localScale;
				}
			}	
		}
		
		
		// The "Label(number)" slot plays the first-rank sound and clears its text. It then waits
		// three seconds inside the coroutine and plays the sound again.
		if(transMySlot.name=="Label(number)")
		{
			Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_FRIENDRANKFIRST, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
			transMySlot.GetComponent<UILabel>().text = string.Empty;
			yield return new WaitForSeconds(3.0f);
			Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_FRIENDRANKFIRST, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		}
		// The shadow label is only cleared, with no sound, so it matches the emptied main label.
		if(transMySlot.name=="Label(number_shadow)")
		{
			transMySlot.GetComponent<UILabel>().text = string.Empty;

		}
	}

	/// <summary>
	/// Clones the break frame, registers it and applies the mode, then passes the unit to the
	/// clone's Hero_Disassemble_Info. m_Static_Number is not set here, so it keeps its previous
	/// value. The back-button state and parent are registered last, so the Android back key is
	/// bound to this new card.
	/// </summary>
	public void Set_Hero_Disassemble_Popup(Popup_Mode_Style Popup_Mode, ArmyManager.UnitDto UnitInfo)
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_NORAMLOPEN,Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		
		//팝업 카드 프레임 생성
		GameObject PopupFrame = Ui_Link.instance.m_Popup_Frame;
		GameObject PopupCardNomarlFrame = Ui_Link.instance.m_Popup_Break_Frame;
		GameObject PopupCardNomarl = Instantiate(PopupCardNomarlFrame,new Vector3(0,0,0.0001f),Quaternion.Euler(0,0,0.0001f)) as GameObject;
		PopupCardNomarl.transform.parent = PopupFrame.transform;
		PopupCardNomarl.transform.localPosition = PopupCardNomarlFrame.gameObject.transform.localPosition;
		PopupCardNomarl.transform.localScale = PopupCardNomarlFrame.gameObject.transform.localScale;
		
		Ui_Link.instance.Set_Popup_Card(PopupCardNomarl);

		SetModeStyle(Popup_Mode);

		// The break prefab's root must carry Hero_Disassemble_Info, or this GetComponent call
		// returns null.
		PopupCardNomarl.GetComponent<Hero_Disassemble_Info>().SetDisassemble(UnitInfo);

		AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.HERODISASSEM);
		AndroidBackBtnManager.instance.SetParentObj(PopupCardNomarl);

	}

	/// <summary>
	/// No card is created here; the existing break object receives the reward data. SetDisassemble
	/// runs as a coroutine started on this controller, so it stops if this controller's GameObject
	/// is deactivated or destroyed.
	/// </summary>
	public void Set_Hero_Disassemble_Popup(GameObject PopupBreakobj, TreasureManager.RewardDto RewardInfo)
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_NORAMLOPEN,Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

		StartCoroutine(PopupBreakobj.GetComponent<Hero_Disassemble_Info>().SetDisassemble(RewardInfo));
	}
}
