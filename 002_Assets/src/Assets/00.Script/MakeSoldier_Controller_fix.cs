/*
 * Production button for a soldier unit. The unit, count and building ID are set beforehand through
 * the setters, and a click checks whether the unit may be made and whether coin covers the cost.
 * Making is allowed when the player already has the unit, or when the building's table row opens
 * exactly this unit. On success the click charges the coin, logs two Kontagent events, closes the
 * scroll panel and menu bars, starts production in ProduceManager and sets the state to NORMAL;
 * otherwise it plays a warning and shows a popup.
 */
using UnityEngine;

public class MakeSoldier_Controller : MonoBehaviour {
	private int m_Make_Count = 0;
	private int m_BuildID;
	private ArmyManager.UnitDto m_MakeUnitInfo = new ArmyManager.UnitDto();
	
	void OnClick () {
		int Level = Game_Ui_Controller.instance.GetLevel();
		int Coin = Game_Ui_Controller.instance.GetCoin();
		
		UnitTable Unit = TableManager.instance.GetUnitTableOnStaticId(m_MakeUnitInfo.iStaticUnitId, null);
		
		
		// Example: if unit 1001 is not owned but the build table row for m_BuildID has iOpenUnitID
		// 1001, BuildCheck becomes true.
		bool BuildCheck = ArmyManager.instance.GetUnitHaveCheck(m_MakeUnitInfo.iStaticUnitId);
		if(TableManager.instance.GetBuildTableOnStaticId(m_BuildID).iOpenUnitID == m_MakeUnitInfo.iStaticUnitId)
			BuildCheck = true;
		
		if(BuildCheck == true){
			// Cost is the unit price times the count: iProduceCoin 50 and count 4 cost 200, so a
			// player with 150 coin gets the COIN_SHORTAGE popup and nothing is charged; a count of
			// 0 costs 0.
			if( Coin < (Unit.iProduceCoin * m_Make_Count) ){ 
				Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_WARNING, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
				Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE, 0);			
			}else{
				Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
				
				Game_Ui_Controller.instance.SetMinusCoin( (Unit.iProduceCoin * m_Make_Count) );
				// The gold event gets the cost negated (-200 in the example above), and the unit
				// event gets the count.
				KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.Gold_Sink, KontagentManager.ST2INDEX.Building, KontagentManager.ST3INDEX.Begin_Unit, Unit.szFileName, (Unit.iProduceCoin * m_Make_Count) * -1);
				KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.Unit_Source, KontagentManager.ST2INDEX.Building, KontagentManager.ST3INDEX.Begin_Unit, Unit.szFileName, m_Make_Count);
				
				Total_Scroll_Manager.instance.Hide_Panel();
				
				Game_Ui_Controller.instance.Set_Close_Out_Menu_Bar();
				
				Game_Ui_Controller.instance.MainBar_Up_Button();
				
				Game_Ui_Controller.instance.LMainBar_View();
				Game_Ui_Controller.instance.TopBar_Down_Button();
				
				ProduceManager.instance.StartArmySeeding(m_MakeUnitInfo.iStaticUnitId, m_Make_Count);
				Game_Ui_Controller.instance.Set_Scroll_Static_ID(m_MakeUnitInfo.iStaticUnitId, m_Make_Count);
				
				Game_Ui_Controller.instance.Set_Continus_Flag(true, 0.0f);
				
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
			}
		}
		else{
			Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_WARNING, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);			
			Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.NO_MAKE_UNIT, 0);
		}
	}
	
	#region ====================== Unit Set
	public void Set_MakeUnit_Info(ArmyManager.UnitDto UnitInfo){
		m_MakeUnitInfo = UnitInfo;
	}
	
	public int Get_MakeSoldier_Static_Number(){
		return m_MakeUnitInfo.iStaticUnitId;
	}
	#endregion ==================	
	
	
	public void Set_MakeCount_Setting(int MakeCount){
		m_Make_Count = MakeCount;
	}
	public void Set_MakeUnit_BuildID(int BuildID)
	{
		m_BuildID = BuildID;
	}
}
