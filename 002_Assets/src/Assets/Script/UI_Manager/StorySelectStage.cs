/*
 * Starts the stage set on this button when clicked. Item-slot and unit-slot limits are checked
 * first, then mana against the stage cost; only then does an ended event show an alert, or the
 * stage type pick how the battle starts.
 */
using UnityEngine;

public class StorySelectStage : MonoBehaviour
{

    /// <summary>
    /// Filled in through the setters below; while unset, the mana cost is 0 and any mana total
    /// passes.
    /// </summary>
    private StoryMapManager.STORY_STAGE_TYPE m_Story_Stage_Type;
    private int m_StageNumber;
    private int m_Mana;
	/// <summary>
	/// When true, a click that passes every check shows alert 5009 instead of starting the stage.
	/// </summary>
	private bool StageEventEnd = false;

	void OnClick()
    {
        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
        int HaveManaValue = Game_Ui_Controller.instance.GetMana();
        ModuleManager.instance.InitItemMaxCheck();
        ModuleManager.instance.ItemUnitMaxCheck(null);

        // A full item slot wins over a full unit slot, and both are reported before mana is looked
        // at.
        if (ModuleManager.instance.CheckItemMax() == true)
        {
            Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.BATTLE_LIMIT_ITEM_SLOT);
        }
        else if (ModuleManager.instance.CheckUnitMax() == true)
        {
            Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.BATTLE_LIMIT_UNIT_SLOT);
        }
        else if (HaveManaValue >= m_Mana)
        {
			if (StageEventEnd) 
			{
				SysComManager.instance.ViewAlertFrame (5009, SysComManager.ALERTPOPUP_TYPE.ALERTONEBUTTON, SysComManager.ALERTERROR_TYPE.INGAMEERROR, new string[0]); // "이벤트 종료 (OK 누르면 메인으로 이동합니다.)"
			} 
			else 
			{
				// Event and hero stages record the stage number and type, set state and battle
				// type and request the friend list; hero mode also sets two static numbers on the
				// popup controller.
				if (m_Story_Stage_Type == StoryMapManager.STORY_STAGE_TYPE.EVENT_MODE) 
				{
					StoryManager.instance.SelectStageNumber (m_StageNumber);
					StoryMapManager.instance.SetStoryStageType (m_Story_Stage_Type);
					GameStateManager.instance.SetGameState (GameStateManager.GAME_STATE.VIEW_STORY_STAGE);
            
					BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE_EVENT;
                
					FriendListPacket.instance.FriendListPacketSendMessage (true);
				} 
				else if (m_Story_Stage_Type == StoryMapManager.STORY_STAGE_TYPE.HERO_MODE) 
				{
					Popup_UI_Controller.instance.SetStaticNumber (5);
					Popup_UI_Controller.instance.SetSecondStaticNumber (5);
					StoryManager.instance.SelectStageNumber (m_StageNumber);
					StoryMapManager.instance.SetStoryStageType (m_Story_Stage_Type);
					GameStateManager.instance.SetGameState (GameStateManager.GAME_STATE.VIEW_SECOND_HERO_ARENA_SETTING);

					BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_HERO_BATTLE;

					FriendListPacket.instance.FriendListPacketSendMessage (true);
				} 
				else 
				{
					// Hands number and type to EnterScenarioScrollSelected without setting the
					// game state here.
					BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_STAGE;
					StoryMapManager.instance.EnterScenarioScrollSelected(m_Story_Stage_Type, m_StageNumber);
				}
			}
        }
        else
        {
            // Reached when mana is below the cost, e.g. 11 against 12; 12 against 12 would have
            // passed.
            Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.ENERGY_SHORTAGE);
        }
	}

	public void SetStageEventEnd( bool flag )
	{
		StageEventEnd = flag;
	}



    public int GetStageNumber()
    {
        return m_StageNumber;
    }

    public void SetStageNumber(int StageID)
    {
        m_StageNumber = StageID;
    }

    public void SetStageType(StoryMapManager.STORY_STAGE_TYPE StageType)
    {
        m_Story_Stage_Type = StageType;
    }

    public void SetMana(int Mana)
    {
        m_Mana = Mana;
    }
}
