/*
 * Fills and animates the hero disassemble popup in two steps, and keeps its OK and cancel buttons
 * in step through their flags. SetDisassemble with a unit shows the hero card and arms the confirm
 * phase. The SetDisassemble coroutine with a reward plays the break effect, waits 1.3 seconds,
 * replaces the hero card with the reward and switches both buttons to the close phase.
 * SetCancelAnimationHide and HideDisassembleButton lock and gray the buttons while the effect
 * runs. The unit overload must run first, because the coroutine hides the card object that
 * overload stored.
 */
using UnityEngine;
using System.Collections;


public class Hero_Disassemble_Info : MonoBehaviour {
	
	public GameObject HeroName;
	public GameObject DisassembleText;
	public GameObject DisassembleTip;
	public GameObject DisassembleTitle;
	public GameObject DisassembleTitle_01;
	public GameObject RewardImg;
	public GameObject AnimationEffect;
	public GameObject DisassembleBtn;
	public GameObject DisassembleBtnColor;
	public GameObject ItemCase;
	public GameObject zBack;
	
	/// <summary>
	/// The card built by Set_Unit_Equip_Case_Setting in the unit overload; the coroutine hides it,
	/// and it is null until that overload has run.
	/// </summary>
	private GameObject HeroCaseObj;
	
	
	public Hero_Disassemble_Cancel_Button GetHeroCancelBtn()
	{
		return zBack.GetComponent<Hero_Disassemble_Cancel_Button>();	
	}

	
	public void SetDisassemble(ArmyManager.UnitDto Hero) 
	{
		AnimationEffect.SetActive(false);		
		
		UnitTable hero = TableManager.instance.GetUnitTableOnStaticId(Hero.iStaticUnitId, null);
		
		ArmyManager.UnitDto LevelUp_Unit_Info = new ArmyManager.UnitDto();
		
		HeroName.GetComponent<UILabel>().text = hero.szName;
		LocalizeManager.instance.SetLaocalizeFont(HeroName.gameObject);
		
		HeroCaseObj = ArmyManager.instance.Set_Unit_Equip_Case_Setting(ItemCase.gameObject, Hero, false, true, false);
		
		// Confirm phase: OK sends the disassemble request on click (check true), and cancel only
		// closes the popup (check false); both start unlocked.
		DisassembleBtn.GetComponent<Hero_Disassemble_OK_Button>().SetHeroDisaasembleID(this.gameObject, Hero.iUnitId, Hero.iStaticUnitId);
		DisassembleBtn.GetComponent<Hero_Disassemble_OK_Button>().SetHeroDisassembleCheck(true);
		DisassembleBtn.GetComponent<Hero_Disassemble_OK_Button>().SetHeroAnimation(false);
		
		zBack.GetComponent<Hero_Disassemble_Cancel_Button>().SetHeroDisassembleAnimation(false);
		zBack.GetComponent<Hero_Disassemble_Cancel_Button>().SetHeroDisassembleChekc(false);
		// The unit ID is passed to the cancel button so it can delete the unit if the popup is
		// closed after the reward phase.
		zBack.GetComponent<Hero_Disassemble_Cancel_Button>().SetHeroDisassemble(Hero.iUnitId);

		
		LocalizeManager.instance.SetLocalTextKey(DisassembleText.gameObject, String_Define.T_String.TB_DISASSEMBLE_HERO);		
		LocalizeManager.instance.SetLocalTextKey(DisassembleTip.gameObject, String_Define.T_String.TB_DISASSEMBLE_HERO2);		
		LocalizeManager.instance.SetLocalTextKey(DisassembleTitle.gameObject, String_Define.T_String.TB_BUTTON_DISASSEMBLE);
		LocalizeManager.instance.SetLocalTextKey(DisassembleTitle_01.gameObject, String_Define.T_String.TB_BUTTON_DISASSEMBLE);
		
	}
	
	/// <summary>
	/// Coroutine. For reward types not listed in the switch, the reward area is left unchanged and
	/// the name label keeps showing the hero name.
	/// </summary>
	public IEnumerator SetDisassemble(TreasureManager.RewardDto Reward) 
	{
		AnimationEffect.SetActive(true);		
		
		HeroName.SetActive(false);
		
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_HEROENCHANCE02, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		
		// The 1.3 second wait lets the break effect play before the hero card is hidden and the
		// reward appears.
		yield return new WaitForSeconds(1.3f);
		
		HeroCaseObj.SetActive(false);
		
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_CARDLEVELUP, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		
		ShowDisassembleButton();
				
		// The name is shown again here. It is then hidden for value rewards drawn by SetRewardBox,
		// or overwritten with the item name for item rewards.
		HeroName.SetActive(true);
		switch(Reward.iRewardType)
		{
		case (int)TreasureManager.REWARD_TYPE.PRESONE_VALUE_TYPE_COIN:			
		case (int)TreasureManager.REWARD_TYPE.PRESONE_VALUE_TYPE_GEM:
		case (int)TreasureManager.REWARD_TYPE.PRESONE_VALUE_TYPE_ENERGY:
		case (int)TreasureManager.REWARD_TYPE.PRESONE_VALUE_TYPE_MENTAL:			
		case (int)TreasureManager.REWARD_TYPE.PRESONE_VALUE_TYPE_HONOR:			
		case (int)TreasureManager.REWARD_TYPE.PRESONE_VALUE_TYPE_FRIENDSHIP:			
		case (int)TreasureManager.REWARD_TYPE.PRESONE_VALUE_TYPE_CARD_POINT:			
		case (int)TreasureManager.REWARD_TYPE.PRESONE_VALUE_TYPE_UNIT:
		case (int)TreasureManager.REWARD_TYPE.PRESONE_VALUE_TYPE_EXP:			
		case (int)TreasureManager.REWARD_TYPE.PRESONE_VALUE_TYPE_EXP_UNIT:
			
			TreasureManager.instance.SetRewardBox(ItemCase, Reward, 0);
			RewardImg.SetActive(false);			
			HeroName.SetActive(false);
			DisassembleTip.SetActive(false);			
			break;
		case (int)TreasureManager.REWARD_TYPE.PRESONE_VALUE_TYPE_ITEM:
			{
				DisassembleTip.SetActive(true);
				// Item IDs at or above m_ItemCutNumber come from the drop item cache and show its
				// tooltip; lower IDs come from the use-item table and show its content text.
				if(Reward.item.iStaticItemId >= SettingManager.instance.m_ItemCutNumber)
				{
					ItemManager.DropItemTable RewardItem = ItemManager.instance.FindDropItemCacheInfo(Reward.item.iStaticItemId);
	
					ItemManager.instance.SetItemImage(RewardImg.transform, Reward.item.iStaticItemId, -10.0f);
					HeroName.GetComponent<UILabel>().text = RewardItem.szName;
					LocalizeManager.instance.SetLaocalizeFont(HeroName.gameObject);
									
					// SetItemCase builds the reward card under ItemCase and registers it with
					// Ui_Link.
					SetItemCase(ItemCase.gameObject, RewardItem.iItemRank, RewardItem.iID, RewardItem.iLevel);
					DisassembleTip.GetComponent<UILabel>().text = RewardItem.szTooltip;
				}
				else
				{
					UseItemTable RewardItem = TableManager.instance.GetUseItemTableOnStaticId (Reward.item.iStaticItemId);				
					
					ItemManager.instance.SetUseItemImage(RewardImg.transform, Reward.item.iStaticItemId, -10.0f);
					HeroName.GetComponent<UILabel>().text = RewardItem.szName;
					LocalizeManager.instance.SetLaocalizeFont(HeroName.gameObject);
					
					SetItemCase(ItemCase.gameObject, RewardItem.iItemRank, RewardItem.iID, RewardItem.iLevel);
					DisassembleTip.GetComponent<UILabel>().text = RewardItem.szContent;
				}
			}
			break;
		}
		
		
		LocalizeManager.instance.SetLocalTextKey(DisassembleText.gameObject, String_Define.T_String.TB_SUCESS_DISASSEMBLE);
		LocalizeManager.instance.SetLocalTextKey(DisassembleTitle.gameObject, String_Define.T_String.TB_BUTTON_OK);		
		LocalizeManager.instance.SetLocalTextKey(DisassembleTitle_01.gameObject, String_Define.T_String.TB_BUTTON_OK);		
		
		
		// Close phase: both buttons are unlocked, cancel now deletes the unit when it closes the
		// popup, and OK closes the popup instead of sending another request.
		zBack.GetComponent<Hero_Disassemble_Cancel_Button>().SetHeroDisassembleAnimation(false);		
		zBack.GetComponent<Hero_Disassemble_Cancel_Button>().SetHeroDisassembleChekc(true);		
		DisassembleBtn.GetComponent<Hero_Disassemble_OK_Button>().SetHeroDisassembleCheck(false);
		DisassembleBtn.GetComponent<Hero_Disassemble_OK_Button>().SetHeroAnimation(false);
	}
	
	#region ================================== 버튼 숨기기
	public void HideDisassembleButton()
	{
		// Graying only changes colors; clicks are blocked by the OK button's animation flag, not
		// by this.
		DisassembleBtnColor.GetComponent<UISlicedSprite>().color = Color.gray;
		DisassembleTitle.GetComponent<UILabel>().color = Color.gray;
	}
	#endregion
	
	#region ================================== 카드 생성 
	public void SetItemCase(GameObject obj, int Rank, int ItemID, int Level)
	{
		// The prefab path is built from the rank: rank 3 loads Prefab/UI/ItemRank/3_Item_case.
		GameObject HeroCase = Resources.Load("Prefab/UI/ItemRank/"+Rank.ToString()+"_Item_case") as GameObject;
		// This local HeroCaseObj hides the field of the same name, so the field keeps pointing at
		// the hero card.
		GameObject HeroCaseObj = Instantiate(HeroCase, new Vector3(0.0f, 0.0f, 0.0001f), Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;
		HeroCaseObj.transform.parent = obj.gameObject.transform;
		// After reparenting, local position and scale are copied from the prefab, so the card sits
		// inside obj as the prefab lays it out.
		HeroCaseObj.transform.localPosition = HeroCase.gameObject.transform.localPosition;
		HeroCaseObj.transform.localScale = HeroCase.gameObject.transform.localScale;
		Transform[] m_Child_Trans_Array = HeroCaseObj.GetComponentsInChildren<Transform>(true);
 		foreach(Transform tr in m_Child_Trans_Array){
			// Example, if m_ItemCutNumber were 1000: item 1500 sets each child named _Level to "@"
			// plus the level (level 7 gives @7), while item 1000 or lower hides each child named
			// info_level.
			if(ItemID > SettingManager.instance.m_ItemCutNumber){
				if(tr.name == "_Level"){
					
					tr.GetComponent<UILabel> ().text = "@" + Level.ToString();				
				}
			}
			else{
				if(tr.name == "info_level"){
					tr.gameObject.SetActive(false);
				}
			}
		}
		// Registering the card lets Ui_Link.Destroy_Popup_Card remove it when the popup closes.
		Ui_Link.instance.Set_Popup_Card(HeroCaseObj);			
	}
	#endregion
 
	#region ============================ 버튼 보이기
	public void ShowDisassembleButton()
	{
		DisassembleBtnColor.GetComponent<UISlicedSprite>().color = Color.green;
		DisassembleTitle.GetComponent<UILabel>().color = Color.white;
	}
	#endregion
	
	#region ============================= 에니메이션 중일때 숨기기
	public void SetCancelAnimationHide()
	{
		// Locks the cancel button so its clicks are ignored until the coroutine clears the flag.
		zBack.GetComponent<Hero_Disassemble_Cancel_Button>().SetHeroDisassembleAnimation(true);
	}
	#endregion
}
