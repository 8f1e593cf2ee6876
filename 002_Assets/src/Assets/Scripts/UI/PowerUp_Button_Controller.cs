/*
 * Dispatches one of four power-up menu actions chosen by m_PowerUp_Type. Every click first closes
 * any open popup card and reinitialises the Android back-button handling. After that, the gacha
 * path checks item and unit capacity before sending a gacha request. The upgrade path searches the
 * built world for a particular building and sends a strength request for it. The skill and
 * building paths open in-menu panels.
 */
using UnityEngine;

public class PowerUp_Button_Controller : MonoBehaviour 
{
	public enum PowerUp_Type
	{
		TYPE_GACHA = 0,
		TYPE_UPGRADE,
		TYPE_SKILL,
		TYPE_BUILDING
	}
	
	public PowerUp_Type m_PowerUp_Type;
	
	/// <summary>
	/// Only the gacha case plays a click sound; the other three cases are silent.
	/// </summary>
	private void OnClick()
	{
		Ui_Link.instance.Destroy_Popup_Card();
		AndroidBackBtnManager.instance.AndroidBackBtnInit();
		
		switch( m_PowerUp_Type )
		{
			case PowerUp_Type.TYPE_GACHA :  
				
				Sound_Effect_Manager_fix.instance.SetEffectandPlay( Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK , 
				                        			 			Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL );	
					
				// The init call and the unit check run before the two Check calls, which read what
				// they set up. The item limit is tested first, so when both limits are hit, only
				// the item-limit popup shows.
				ModuleManager.instance.InitItemMaxCheck();
				ModuleManager.instance.ItemUnitMaxCheck(null);
				if(ModuleManager.instance.CheckItemMax())
				{
					GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);
					Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.ITEM_LIMIT_SLOT, 0);
				}
				else if(ModuleManager.instance.CheckUnitMax())
				{
					GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);
					Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.UNIT_LIMIT_SLOT, 0);
				}
				else
				{
					ComeInGachaPacket.instance.ComeInGachaPacketSendMessage( ComeInGachaPacket.GACHPROCESS.GACHABUTTON );
				}
			break;
			
			case PowerUp_Type.TYPE_UPGRADE :
				// Set once any matching building is found. If it stays false, the notice popup
				// below is shown instead of a request.
				bool bEmpty = false;
			
				GameObject WorldObject = BuildResourceManager.instance.m_objWorldBuild;
			
				// GetComponentsInChildren includes the root's own Transform and, with this
				// overload, only active objects.
				Transform[] objs = WorldObject.GetComponentsInChildren<Transform>();
		
				foreach( Transform obj in objs ) 
				{
					// "(Clone)" is the suffix Unity adds to instantiated objects, so this matches
					// spawned BaseBuild instances. There is no break, so every matching building
					// sends its own request.
					if( obj.name == "BaseBuild(Clone)" && 
					    obj.GetComponent<BaseBuildObject>().GetBuildTableInfo().iBuildingType == 19 )
					{
						bEmpty = true;
						ComeInStrengthPacket.instance.ComeInStrengthPacketSendMessage( obj.gameObject);
					}
				}	
			
				if(!bEmpty)
				{
					Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.NO_MAKE_UC_BUILDING, 0);
				}
		    break;
		
			case PowerUp_Type.TYPE_SKILL :
				// The permission comes from the user info held by UserManager. The level notice is
				// shown only when that flag is false.
				if( UserManager.instance.UserInfoValue.isAbleToSetSkill == true )
				{
					Game_Ui_Controller.instance.Set_Open_In_Menu_Bar( 11 );	
				}
				else
				{
					Popup_UI_Controller.instance.Set_Notice_Info(Popup_UI_Controller.Popup_Mode_Style.SKILL_UP_OPEN_LOW_LEVEL, 0);
				}
		    break;
			
			case PowerUp_Type.TYPE_BUILDING :				 
				Game_Ui_Controller.instance.Set_Open_In_Menu_Bar( 29 );		
				Total_Scroll_Manager.instance.DecoBuildingTableSort();
				// Sorts the deco building table before the scroll frame is built from it, then
				// selects the ARMY_BUILDING tab button.
				Total_Scroll_Manager.instance.Create_Building_Scroll_Frame( 13 );		
				Game_Ui_Controller.instance.Set_Build_Button_Setting( Game_Ui_Controller.BUILD_TAB.ARMY_BUILDING );			
			    break;
		}
	}
}
