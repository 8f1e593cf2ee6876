/*
 * Handles a click on one gacha box. It first blocks the draw when storage is full, then either
 * sends a gacha request, plays a local reward for the first story draw, or stops with a shortage
 * popup. The type, drop type, pay type and amount come from the four setters, which must run
 * before the click. Storage limits are read from ModuleManager, balances from UserManager, and
 * costs from SettingManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class GaCha_Box_Click : MonoBehaviour {

	/* 가차 타입 */
	//일반, 우정 가차, 아이템  가차 들어올수 있다.
	GaChaManager.GACHA_TYPE m_GaCha_Type ;
	GaChaManager.GACHA_DROP_TYPE m_GaCha_Drop_Type;
	int m_GaChaPayType;
	int m_GaChaHowMuch;

	/* GaCha_Box_Click OnClick
	 * 박스 클릭했을때 가차 팝업을 생성해준다.
	 * [Parameters]
	 * 
	 */
	void OnClick(){
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_LISTCLICK, 
		                                                Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		// When item storage is full, only GACHA_TYPE_MAX and item-summon boxes are blocked here.
		if(ModuleManager.instance.CheckItemMax())
		{
			if(m_GaCha_Type == GaChaManager.GACHA_TYPE.GACHA_TYPE_MAX || 
			   m_GaCha_Type == GaChaManager.GACHA_TYPE.GACHA_ITEM_SUMMONS)
			{
				AndroidBackBtnManager.instance.SetBtnIdxInit();	
				Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, 
				                                                Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
				//가챠 팝업 깔때 상태값으로 용량 표시되게 보내준다
				InfoPackPacket.instance.InfoPackPacketSendMessage(15);
				//현 팝업 끄고, 지우고 
				GameObject Gacha_Popup_Frame = GaChaManager.instance.Get_Gacha_Popup_Frame();
				// The gacha popup and card lists are torn down and the item-limit popup opens in
				// NORMAL_POPUP state. The click then ends with no request sent.
				Destroy(Gacha_Popup_Frame.gameObject);
				
				Ui_Link.instance.Destroy_Card();
				Total_Scroll_Manager.instance.Destroy_Card();
				Game_Ui_Controller.instance.MainBar_Down_Button();
				Game_Ui_Controller.instance.TopBar_Up_Button();
				Game_Ui_Controller.instance.LMainBar_Hide();
				
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);
				Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.ITEM_LIMIT_SLOT, 0);
				ModuleManager.instance.InitItemMaxCheck ();
				return;
			}
		}
		
		
		// Full unit storage blocks GACHA_TYPE_MAX and hero-summon boxes the same way. If both
		// storages are full, a GACHA_TYPE_MAX box is caught by the item check first.
		if(ModuleManager.instance.CheckUnitMax())
		{
			if(m_GaCha_Type == GaChaManager.GACHA_TYPE.GACHA_TYPE_MAX || 
			   m_GaCha_Type == GaChaManager.GACHA_TYPE.GACHA_HERO_SUMMONS)
			

			{
				AndroidBackBtnManager.instance.SetBtnIdxInit();	
				Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, 
				                                                Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
				//가챠 팝업 깔때 상태값으로 용량 표시되게 보내준다
				InfoPackPacket.instance.InfoPackPacketSendMessage(15);
				//현 팝업 끄고, 지우고 
				GameObject Gacha_Popup_Frame = GaChaManager.instance.Get_Gacha_Popup_Frame();
				Destroy(Gacha_Popup_Frame.gameObject);
				
				Ui_Link.instance.Destroy_Card();
				Total_Scroll_Manager.instance.Destroy_Card();
				Game_Ui_Controller.instance.MainBar_Down_Button();
				Game_Ui_Controller.instance.TopBar_Up_Button();
				Game_Ui_Controller.instance.LMainBar_Hide();
				
				GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);
				Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.UNIT_LIMIT_SLOT, 0);
				ModuleManager.instance.InitItemMaxCheck ();
				return;
			}
		}


		/* 이부분쪽에 서버에 가챠 걸림. */
		AndroidBackBtnManager.instance.SetAndroidBackState(AndroidBackBtnManager.ANDROIDBACKINDEX.GACHASTART);
		// The back state is set to GACHASTART before the branches, so it is already set when a
		// shortage popup returns early below.
		if(m_GaCha_Type == GaChaManager.GACHA_TYPE.GACHA_STORY_MODE)
		{
			// Story-mode draws skip every balance check and go straight to the server.
			GaChaManager.instance.Box_Click_Delay_Clear(m_GaCha_Type);
			GachaPacket.instance.GachaPacketSendMessage(m_GaCha_Type, m_GaCha_Drop_Type, m_GaChaPayType, m_GaChaHowMuch);
		}
		else if(m_GaCha_Type == GaChaManager.GACHA_TYPE.GACHA_START_STORY_MODE)
		{
			//################## 처음엔 가챠 확률 조정을위해서 가차는 관리 기존 가챠 정보가 들어온다
			//처음 게임시작하고 난후 영웅에대한 보상을 주기위한 부분이다
			//여기에서 맨처음 구매하를 실행하고 맨처음 영웅을 지급해준다. 이때에는 가차로 가지급을 보내는데 이게 처음이랑 맞는 상황이다
			List<TreasureManager.RewardDto> rewardList = new List<TreasureManager.RewardDto >();
			TreasureManager.RewardDto m_rewardDto = new TreasureManager.RewardDto();

			// First story draw: no packet is sent, and the first equipped unit becomes the only
			// reward, played locally. The equip list must not be empty. If the static id is not
			// positive, an empty reward list is played.
			int iStaticUnitId = ArmyManager.instance.GetUnitInfoEquipList()[0].iStaticUnitId;
			if(iStaticUnitId > 0)
			{
				m_rewardDto.unit.iUnitId = ArmyManager.instance.GetUnitInfoEquipList()[0].iUnitId;
				m_rewardDto.unit.iStaticUnitId = iStaticUnitId;
				rewardList.Add(m_rewardDto);
			}
			else
			{
				//예외 처리 상태입니다.
			}


			GaChaManager.instance.Box_Click_Delay_Clear(m_GaCha_Type);
			GaChaManager.instance.PlayGachaReward(rewardList, m_GaCha_Type, m_GaCha_Drop_Type);
		}
		else
		{

			// GACHA_TYPE_MAX is paid with friendship points. Below the configured cost, the
			// shortage popup opens and nothing is sent.
			if(m_GaCha_Type == GaChaManager.GACHA_TYPE.GACHA_TYPE_MAX)
			{
				if(UserManager.instance.UserInfoValue.iFriendshipPoint < SettingManager.instance.m_iFriendshipGachaCost)
				{
					Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.FRIEND_POINT_SHORTAGE, 0);
					return;
				}
			}
			else if(m_GaCha_Type == GaChaManager.GACHA_TYPE.GACHA_ITEM_SUMMONS)
			{
				// With at least one coupon, only the ten-draw is checked against the ten-draw gem
				// cost, and a single draw passes with no gem check.
				if(UserManager.instance.UserInfoValue.iCoupon > 0)
				{
					//기원의돌이 있다면 10연차의 경우 스톤을 계산해 주어야한다.
					if(m_GaCha_Drop_Type == GaChaManager.GACHA_DROP_TYPE.GACHA_ITEM_TEN)
					{
						if(UserManager.instance.UserInfoValue.iUserGem < SettingManager.instance.m_iStraightGachaCost)
						{
							Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE, 0);
							return;
						}
					}
				}
				else
				{
					// Without coupons, a single draw needs the single-draw gem cost and a ten-draw
					// needs the ten-draw cost. Other drop types pass unchecked.
					if(m_GaCha_Drop_Type == GaChaManager.GACHA_DROP_TYPE.GACHA_ITEM_NORMAL)
					{
						if(UserManager.instance.UserInfoValue.iUserGem < SettingManager.instance.m_iGemGachaCost)
						{
							Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE, 0);
							return;
						}
					}
					else if(m_GaCha_Drop_Type == GaChaManager.GACHA_DROP_TYPE.GACHA_ITEM_TEN)
					{
						if(UserManager.instance.UserInfoValue.iUserGem < SettingManager.instance.m_iStraightGachaCost)
						{
							Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE, 0);
							return;
						}
					}
				}
			}
			else if(m_GaCha_Type == GaChaManager.GACHA_TYPE.GACHA_HERO_SUMMONS)
			{
				// Hero summons follow the same coupon and gem rules as item summons, using the
				// hero drop types.
				if(UserManager.instance.UserInfoValue.iCoupon > 0)
				{
					//기원의돌이 있다면 10연차의 경우 스톤을 계산해 주어야한다.
					if(m_GaCha_Drop_Type == GaChaManager.GACHA_DROP_TYPE.GACHA_HERO_TEN)
					{
						if(UserManager.instance.UserInfoValue.iUserGem < SettingManager.instance.m_iStraightGachaCost)
						{
							Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE, 0);
							return;
						}
					}
				}
				else
				{
					if(m_GaCha_Drop_Type == GaChaManager.GACHA_DROP_TYPE.GACHA_HERO_NORMAL)
					{
						if(UserManager.instance.UserInfoValue.iUserGem < SettingManager.instance.m_iGemGachaCost)
						{
							Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE, 0);
							return;
						}
					}
					else if(m_GaCha_Drop_Type == GaChaManager.GACHA_DROP_TYPE.GACHA_HERO_TEN)
					{
						if(UserManager.instance.UserInfoValue.iUserGem < SettingManager.instance.m_iStraightGachaCost)
						{
							Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.GEM_SHORTAGE, 0);
							return;
						}
					}
				}
			}

			// Reached only when every check passed. The delay for this type is cleared just before
			// the request goes out.
			GaChaManager.instance.Box_Click_Delay_Clear(m_GaCha_Type);

			GachaPacket.instance.GachaPacketSendMessage(m_GaCha_Type, m_GaCha_Drop_Type, m_GaChaPayType, m_GaChaHowMuch );
		}
		
	}
	
	/* SetGaCha_Type
	 * 가차 타입을 설정해준다.
	 * Type은 GaCha Type이 들어온다.
	 */
	public void SetGaCha_Type(GaChaManager.GACHA_TYPE Type)
	{
		m_GaCha_Type = Type;
	}

	/* SetGaCha_DropType
	 * 가차 드랍 타입을 설정해준다.
	 * Type은 GaCha Type이 들어온다.
	 */
	public void SetGaCha_DropType(GaChaManager.GACHA_DROP_TYPE Type)
	{
		m_GaCha_Drop_Type = Type;
	}
	
	/// <summary>
	/// Pay type and amount are not checked here; they are only forwarded in the gacha packet.
	/// </summary>
	public void SetGaChaPayType(int Type)
	{
		m_GaChaPayType = Type;
	}
	
	public void SetGaChaHowMuch(int HowMuch)
	{
		m_GaChaHowMuch = HowMuch;
	}
}
