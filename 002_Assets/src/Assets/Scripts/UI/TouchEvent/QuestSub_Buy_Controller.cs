/*
 * Handles a tap on a sub-quest purchase button. It checks the player's coins against the quest
 * price and counts the sub-quests already held, then opens the buy, refusal or shortage popup.
 * Set_QuestSub_ID and, for special quests, Set_Special_Quest must be called before the tap.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestSub_Buy_Controller : MonoBehaviour
{
	int Quest_ID = 0;
	bool bSpecial = false;
	int iRewardCoin = 0;
	int iRewardItemID = 0;

	private void OnClick()
	{
		int User_Coin = Game_Ui_Controller.instance.GetCoin();
		int Coin = QuestManager.instance.FindQuestSubCacheInfo(Quest_ID).iQuestPrice;
		int iLimitQuest = 0;
		
		List<QuestManager.QuestDto> Temp_QuestDto = QuestManager.instance.GetQuestInfo();
		// Counting starts at index 1, so entry 0 is never counted; an entry counts when it is a
		// sub-quest whose static ID is not -1.
		for(int i=1;i<Temp_QuestDto.Count;i++)
		{
			if(Temp_QuestDto[i].iQuestCategory == (int)Popup_UI_Controller.QUEST_MODE.SUB_QUEST && Temp_QuestDto[i].iStaticQuestId > -1)
			{
				iLimitQuest++;
			}
		}
		
		// Coins are checked first, so the shortage popup wins even when the limit is also reached.
		if(User_Coin >= Coin)
		{			
			// With 2 held sub-quests the buy popup opens; with 3 or more, the buy is refused.
			if( iLimitQuest >= 3)
			{
				Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.SUB_QUEST_NO_BUY, 0);
			}
			else
			{
				if( bSpecial)
				{
					Popup_UI_Controller.instance.Set_Popup_Quest_Special(Popup_UI_Controller.Popup_Mode_Style.QUEST_SUB_BUY, Quest_ID, iRewardCoin, iRewardItemID);
				}
				else
				{
					Popup_UI_Controller.instance.Set_Popup_Quest(Popup_UI_Controller.Popup_Mode_Style.QUEST_SUB_BUY, Quest_ID);
				}
			}
		}
		else
		{
			Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE, 0);
		}
	}
	
	public void Set_QuestSub_ID(int QuestID)
	{
		Quest_ID = QuestID;
	}
	
	public void Set_Special_Quest(int RewardCoin, int RewardItemid)
	{
		bSpecial = true;
		iRewardCoin = RewardCoin;
		iRewardItemID = RewardItemid;
	}
}
