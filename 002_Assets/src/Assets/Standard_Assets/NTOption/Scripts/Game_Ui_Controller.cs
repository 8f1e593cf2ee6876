/*
 * Keeps the game's top and bottom UI bars in step with the player's stored values and guards
 * building placement against limits. The counter accessors read and write fields of
 * UserManager.instance.UserInfoValue directly. The Check methods compare those counts, and for
 * business and population buildings a live count of placed buildings, with per-controller maxima;
 * when a limit is hit they cancel build mode and restore the bars. Update runs every frame to
 * refresh mail, gacha, collection, energy, experience, unit, coin and gem displays, count down
 * energy recovery and call LevelUp once experience reaches m_iMax_Exp. Scroll_Continue spends
 * coins for the item recorded by Set_Scroll_Static_ID, so that setter must run first.
 */
using UnityEngine;

public partial class Game_Ui_Controller : MonoBehaviour
{
	
	public void SetMinuteBusiness()
	{
		// Decrements the shared business counter with no lower bound; GetBusinessCheck tests this
		// same field against the maximum.
		UserManager.instance.UserInfoValue.iBusinessBuildingCount--;
	}
	
	public void SetPlusBusiness()
	{
		UserManager.instance.UserInfoValue.iBusinessBuildingCount++;
	}
	
	/// <summary>
	/// Returns false once the counter has reached m_iMax_BusinessBuilding; for example a count of 5
	/// against a max of 5 gives false, and a count of 4 gives true.
	/// </summary>
	public bool GetBusinessCheck()
	{
		if( UserManager.instance.UserInfoValue.iBusinessBuildingCount >= m_iMax_BusinessBuilding )
		{
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Counts placed copies of one building by scanning every Transform under the world build root.
	/// Only objects named "BaseBuild(Clone)" whose table entry has building type 3 and the same
	/// static ID are counted. bWorld adds one for the building being placed now, so with a table
	/// max of 2 and one already placed, bWorld true gives 2 and returns false.
	/// </summary>
	public bool GetBusinessTypeCheck( int BuildingID, bool bWorld = false )
	{
		BuildTable smBuildTable = TableManager.instance.GetBuildTableOnStaticId( BuildingID );
		
		int BuildCount = 0;
		int MaxBuildingCount = smBuildTable.iBuildMaxCount;

		GameObject objBuildRoot = BuildResourceManager.instance.m_objWorldBuild;
		// GetComponentsInChildren without includeInactive returns the root itself plus active
		// descendants, so inactive buildings are not counted.
		Transform[] child = objBuildRoot.GetComponentsInChildren<Transform>();
		
		foreach(Transform go in child)
		{
			// The three nested ifs act as one AND, so GetComponent is only reached for objects
			// carrying the clone name.
			if(go.name == "BaseBuild(Clone)")
			if(go.GetComponent<BaseBuildObject>().GetBuildTableInfo().iBuildingType == 3)
			if(go.GetComponent<BaseBuildObject>().GetBuildTableInfo().iID == BuildingID)
			{
				BuildCount++;
			}
		}
		
		if( bWorld == true )
		{
			BuildCount++;
		}
		
		if(BuildCount >= MaxBuildingCount)
		{
			return false;
		}
	
		return true;
	}
	
	/// <summary>
	/// Called during business placement. If either the global counter is full or this type's placed
	/// count plus the one being placed reaches its table max, placement is cancelled without a
	/// cursor. The cancel button is then fired, and the main, top and left bars are brought back.
	/// </summary>
	public void CheckBusiness( int BuildingID )
	{
		if(GetBusinessCheck() == false	||
		   GetBusinessTypeCheck(BuildingID, true) == false)
		{
			BuildingManager.instance.SetBuildCancleNoCorsor();
			Build_Mode_Cancel();
			MainBar_Up_Button();
			TopBar_Down_Button();
			LMainBar_View();
		}
	}

	public int GetPopul()
	{
		return UserManager.instance.UserInfoValue.iPopulBuildingCount;
	}
	
	public void SetPopul( int PopulCount )
	{
		UserManager.instance.UserInfoValue.iPopulBuildingCount = PopulCount;
	}
	
	
	public void SetMinutePopul()
	{
		UserManager.instance.UserInfoValue.iPopulBuildingCount--;
	}
	
	public void SetPlusPopul()
	{
		UserManager.instance.UserInfoValue.iPopulBuildingCount++;
	}
	
	public bool GetPopulCheck()
	{
		if( UserManager.instance.UserInfoValue.iPopulBuildingCount >= m_iMax_Popul )
		{
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Same scan and arithmetic as GetBusinessTypeCheck, but only buildings whose table entry has
	/// building type 2 are counted.
	/// </summary>
	public bool GetPopulTypeCheck( int BuildingID , bool bWorld = false)
	{
		BuildTable smBuildTable = TableManager.instance.GetBuildTableOnStaticId( BuildingID );
		
		int BuildCount = 0;
		int MaxBuildingCount = smBuildTable.iBuildMaxCount;
		
		GameObject objBuildRoot = BuildResourceManager.instance.m_objWorldBuild;
		Transform[] child = objBuildRoot.GetComponentsInChildren<Transform>();
		
		foreach(Transform go in child)
		{
			if(go.name == "BaseBuild(Clone)")
			if(go.GetComponent<BaseBuildObject>().GetBuildTableInfo().iBuildingType == 2)
			if(go.GetComponent<BaseBuildObject>().GetBuildTableInfo().iID == BuildingID)
			{
				BuildCount++;
			}
		}
		
		if( bWorld == true )
		{
			BuildCount++;
		}
		
		if(BuildCount >= MaxBuildingCount)
		{
			return false;
		}
	
		return true;
	}
	
	/// <summary>
	/// Population counterpart of CheckBusiness, using the population counter against m_iMax_Popul
	/// and the type 2 scan.
	/// </summary>
	public void CheckPopul( int BuildingID )
	{
		if(GetPopulCheck() == false ||
		   GetPopulTypeCheck(BuildingID, true) == false)
		{
			BuildingManager.instance.SetBuildCancleNoCorsor();
			Build_Mode_Cancel();
			MainBar_Up_Button();
			TopBar_Down_Button();
			LMainBar_View();
		}
	}	
	
	public int GetHuman()
	{
		return UserManager.instance.UserInfoValue.iTotalUnitsNumber;
	}
	
	public int GetMaxHuman()
	{
		return UserManager.instance.UserInfoValue.iMaxUnitsNumber;
	}
	
	public void SetHuman( int HumanCount )
	{
		UserManager.instance.UserInfoValue.iTotalUnitsNumber = HumanCount;
	}  
	
	public void SetMaxHuman( int MaxHumanCount )
	{
		UserManager.instance.UserInfoValue.iMaxUnitsNumber = MaxHumanCount;
	}
	
	/// <summary>
	/// Adds iPower to the unit capacity; SetMinuteMaxHuman subtracts it, and neither clamps the
	/// result.
	/// </summary>
	public void SetPlusMaxHuman( int iPower )
	{
		UserManager.instance.UserInfoValue.iMaxUnitsNumber += iPower;
	}
	
	public void SetMinuteMaxHuman( int iPower )
	{
		UserManager.instance.UserInfoValue.iMaxUnitsNumber -= iPower;
	}
	
	public void SetMinuteHuman( int iPower )
	{
		UserManager.instance.UserInfoValue.iTotalUnitsNumber -= iPower;
	}
	
	public void SetPlusHuman( int iPower )
	{
		UserManager.instance.UserInfoValue.iTotalUnitsNumber += iPower;
	}
	
	/// <summary>
	/// Cancels build mode once current units reach capacity; unlike the other checks it uses
	/// SetBuildCancle and leaves the bars as they are.
	/// </summary>
	public void CheckHuman()
	{
		if(UserManager.instance.UserInfoValue.iTotalUnitsNumber >= UserManager.instance.UserInfoValue.iMaxUnitsNumber)
		{
			BuildingManager.instance.SetBuildCancle();
			Build_Mode_Cancel();
		}
	} 	
	
	public int GetFarm()
	{
		return UserManager.instance.UserInfoValue.iFarmBuildingCount;
	}
	
	public void SetFarm( int FarmCount )
	{
		UserManager.instance.UserInfoValue.iFarmBuildingCount = FarmCount;
	}
	
	
	public void SetMinuteFarm()
	{
		UserManager.instance.UserInfoValue.iFarmBuildingCount--;
	}
	
	public void SetPlusFarm()
	{
		UserManager.instance.UserInfoValue.iFarmBuildingCount++;
	}
	
	public bool GetFarmCheck()
	{
		if( UserManager.instance.UserInfoValue.iFarmBuildingCount >= m_iMax_Farm )
		{
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Farms have no per-type scan, so only the global farm counter is compared with m_iMax_Farm
	/// before the same cancel and bar restore as CheckBusiness.
	/// </summary>
	public void CheckFarm()
	{
		if(UserManager.instance.UserInfoValue.iFarmBuildingCount >= m_iMax_Farm)
		{
			BuildingManager.instance.SetBuildCancleNoCorsor();
			Build_Mode_Cancel();
			MainBar_Up_Button();
			TopBar_Down_Button();
			LMainBar_View();
		}
	}

	public void Build_Mode_Cancel()
	{
		// Invokes the cancel button's OnClick handler through SendMessage so the button's own
		// cancel logic runs, then refreshes quests.
		m_N_Build_Cancel_Button.gameObject.SendMessage( "OnClick" );
		RefreshQuest ();
	}
	
	
	/// <summary>
	/// Splits seconds into mm:ss for both energy timer labels. For 125.7 s, minutes 2.095 truncates
	/// to 2, seconds 125.7 - 120 = 5.7 truncates to 5, giving "02:05"; "d2" is a minimum width, so
	/// 100 minutes prints three digits.
	/// </summary>
	private void SecToMinConvert( float Sec_Time )
	{
		float m_f_Min_Time = ( (Sec_Time) / 60);
		float m_f_Sec_Time = (Sec_Time) - ( (int)m_f_Min_Time * 60 );
		m_N_Energy_Time_Text.text 			= (((int)m_f_Min_Time).ToString("d2") + ":" + ((int)m_f_Sec_Time).ToString("d2") );
		m_N_Menu_Scenario_Time_Text.text 	= (((int)m_f_Min_Time).ToString("d2") + ":" + ((int)m_f_Sec_Time).ToString("d2") );
	}
	
	public void ResetEnergyTime()
	{
		// Takes the remaining time to the next energy point from UserManager, so the countdown in
		// Update continues from that value.
		m_f_Energy_Time = UserManager.instance.GetNextToAddTurnTimeValue();
	}
	
	
	void Update()
	{
		// Everything in this block runs only in the NORMAL state: leftover scroll cards are
		// destroyed and the badges and bars are refreshed.
		if( GameStateManager.instance.GetGameState () == GameStateManager.GAME_STATE.NORMAL )
		{
			if( Total_Scroll_Manager.instance.m_Card_Array.Count > 0 )
			{
				Total_Scroll_Manager.instance.Destroy_Card();
			}
			
			int mailCount = UserManager.instance.GetUserMailCount ();
			
			// The mail badge never shows more than m_iMaxPostCnt, although the stored mail count
			// is unchanged.
			if(mailCount > SettingManager.instance.m_iMaxPostCnt)
			{
				mailCount = SettingManager.instance.m_iMaxPostCnt;
			}
			
			if(mailCount > 0)
			{
				m_Mail_Icon_Frame.animation.Play();
				m_Mail_Count_Frame.gameObject.SetActive( true );
				m_Mail_Count_Text.GetComponent<UILabel>().text = mailCount.ToString();
			}
			else
			{
				m_Mail_Icon_Frame.animation.Stop();
				m_Mail_Count_Frame.gameObject.SetActive( false );
			}
			
			// The gacha badge counts coupons plus whole draws affordable with friendship points,
			// capped at 99; 3 coupons and 250 points at a cost of 100 give 3 + 2 = 5.
			int GachaCount = UserManager.instance.UserInfoValue.iCoupon;
			
			if( UserManager.instance.UserInfoValue.iFriendshipPoint > 0 )
			{
				GachaCount += UserManager.instance.UserInfoValue.iFriendshipPoint / SettingManager.instance.m_iFriendshipGachaCost;
			}
			if( GachaCount > 99 )
			{
				GachaCount = 99;
			}
			
			if( GachaCount > 0 )
			{
				m_GaCha_Icon_Frame.animation.Play();
				m_GaCha_Count_Frame.gameObject.SetActive( true );
				m_GaCha_Count_Text.GetComponent<UILabel>().text = GachaCount.ToString();
			}
			else
			{
				m_GaCha_Icon_Frame.animation.Stop();
				m_GaCha_Count_Frame.gameObject.SetActive ( false );
			}
			
			// A completed collection takes priority; when only a new unit is flagged, the new
			// frame is shown and the count frame is not touched in that branch.
			if( UserManager.instance.GetCollectionComplete() == true )
			{
				m_Collection_Count_Frame.gameObject.SetActive ( true );
			}
			else if( UserManager.instance.GetNewCollectionUnit() == true )
			{
				m_Collection_New_Frame.gameObject.SetActive( true );
			}
			else
			{
				m_Collection_New_Frame.gameObject.SetActive( false );
				m_Collection_Count_Frame.gameObject.SetActive ( false );
			}

			{
				
				m_N_Mana_Text.text = UserManager.instance.UserInfoValue.iUserEnergy.ToString() + "/" + m_iMax_Turn.ToString();
				// Both integers are cast to float so the slider gets a fraction, for example 3
				// energy of 5 gives 0.6.
				float m_f_Mana_Percent = (  (float)UserManager.instance.UserInfoValue.iUserEnergy / (float)m_iMax_Turn );
				m_N_Mana_Slider.sliderValue = m_f_Mana_Percent;
				
				if( GetLevel() >= SettingManager.instance.m_iCurrentMaxLevel )
				{
					m_N_Exp_Text.text = "MAX";
				}
				else
				{
					m_N_Exp_Text.text = UserManager.instance.UserInfoValue.iUserExp.ToString() + "/" + m_iMax_Exp.ToString();
				}
				
				
				m_N_Human_Text.text = UserManager.instance.UserInfoValue.iTotalUnitsNumber.ToString() + "/" + UserManager.instance.UserInfoValue.iMaxUnitsNumber.ToString();	
				float m_f_Human_Percent = (  (float)UserManager.instance.UserInfoValue.iTotalUnitsNumber / (float)UserManager.instance.UserInfoValue.iMaxUnitsNumber );
				m_N_Human_Slider.sliderValue = m_f_Human_Percent;
				
				
				m_N_Human_Flash_Slider.sliderValue = m_f_Human_Percent ;
				// Colour bands by unit fill: below 0.35 the bar is red with a fast 0.8 s flash,
				// from 0.35 to 0.7 inclusive yellow with a 1.5 s flash, and above 0.7 blue with
				// the flash slider hidden.
				if( m_f_Human_Percent < 0.35f )
				{
					m_N_Human_Flash_Slider.gameObject.SetActive( true );
					m_N_Human_SliderBar.GetComponent<UISprite>().color = new Color( 1.0f, 0.0f, 0.0f );
					m_N_Human_Flash_Bar.GetComponent<TweenAlpha>().duration = 0.8f;
				}
				else if( m_f_Human_Percent >= 0.35f && m_f_Human_Percent <= 0.7f)
				{
					m_N_Human_Flash_Slider.gameObject.SetActive( true );
					m_N_Human_SliderBar.GetComponent<UISprite>().color = new Color( 1.0f, 1.0f, 0.0f );
					m_N_Human_Flash_Bar.GetComponent<TweenAlpha>().duration= 1.5f;
				}
				else
				{
					m_N_Human_Flash_Slider.gameObject.SetActive( false );
					m_N_Human_SliderBar.GetComponent<UISprite>().color = new Color( 0.0f, 0.62f, 1.0f );
				}
			}
		}

	
		// The continue flag clears itself after 1.5 seconds of accumulated frame time, counted
		// from the time passed to Set_Continus_Flag.
		if( m_Continue_Flag == true )
		{
			m_Continue_Time += Time.deltaTime;
			if( m_Continue_Time >= 1.5f )
			{
				m_Continue_Flag = false;
				m_Continue_Time = 0.0f;
			}
		}
		
		if(GameStateManager.instance.GetGameState () == GameStateManager.GAME_STATE.VIEW_STORYMAP_MODE ||
		   GameStateManager.instance.GetGameState () == GameStateManager.GAME_STATE.VIEW_STORYMAP_SCROLL_MODE)
		{
			m_N_Menu_Scenario_Human_Text.text = UserManager.instance.UserInfoValue.iTotalUnitsNumber.ToString() + "/" + UserManager.instance.UserInfoValue.iMaxUnitsNumber.ToString();	
			m_N_Menu_Scenario_Mana_Text.text = UserManager.instance.UserInfoValue.iUserEnergy.ToString();
		}
		
		if(GameStateManager.instance.GetGameState () == GameStateManager.GAME_STATE.VIEW_SKILL_PRODUCE_SELECT)
		{
			m_N_Menu_Skill_FP_Text.text = UserManager.instance.UserInfoValue.iFriendshipPoint.ToString();
			m_N_Menu_Skill_Gem_Text.text = UserManager.instance.UserInfoValue.iUserGem.ToString();
		} 
		
		if(GameStateManager.instance.GetGameState () == GameStateManager.GAME_STATE.VIEW_HONOR_SHOP )
		{
			// In the honour shop the timer advances by this frame's time; when it reports true the
			// shop state is refreshed, otherwise only the temporary timer display is updated.
			if( TimerManager.instance.UpdateTimerChecking( Time.deltaTime ) == true )
			{
				RankingShopManager.instance.RankingShopUpdateState();
			}
			else
			{
				TimerManager.instance.DisplayTempTimerObj();
			}
	    }

		// Coin and gem labels show the stored value clamped to 0 and the SettingManager maximum;
		// the stored value itself is never changed here.
		if( UserManager.instance.UserInfoValue.iUserCoin < 0 )
		{
			m_N_Coin_Text.text = "0";
			m_N_Menu_In_Coin_Text.text = "0";
		}
		else if( UserManager.instance.UserInfoValue.iUserCoin > SettingManager.instance.m_iMaxCoin )
		{
			m_N_Coin_Text.text = SettingManager.instance.m_iMaxCoin.ToString();
			m_N_Menu_In_Coin_Text.text = SettingManager.instance.m_iMaxCoin.ToString();
		}
		else
		{
			m_N_Coin_Text.text = UserManager.instance.UserInfoValue.iUserCoin.ToString();
			m_N_Menu_In_Coin_Text.text = UserManager.instance.UserInfoValue.iUserCoin.ToString();
		}
		
		if( UserManager.instance.UserInfoValue.iUserGem < 0 )
		{
			m_N_Gem_Text.text = "0";
			m_N_Menu_In_Gem_Text.text = "0";
		}
		else if( UserManager.instance.UserInfoValue.iUserGem > SettingManager.instance.m_iMaxGem )
		{
			m_N_Gem_Text.text = SettingManager.instance.m_iMaxGem.ToString();
			m_N_Menu_In_Gem_Text.text = SettingManager.instance.m_iMaxGem.ToString();
		}
		else
		{
			m_N_Gem_Text.text = UserManager.instance.UserInfoValue.iUserGem.ToString();
			m_N_Menu_In_Gem_Text.text = UserManager.instance.UserInfoValue.iUserGem.ToString();
		}
		
		m_N_Level_Text.text = UserManager.instance.UserInfoValue.iUserLevel.ToString();
		m_N_Menu_In_Mana_Text.text = UserManager.instance.UserInfoValue.iUserEnergy.ToString();
		
		// Experience fill is exp divided by m_iMax_Exp, so 30 of 120 gives 0.25; an exact zero is
		// replaced by 0.001 before it reaches the slider.
		float value = ( ((float)1.0f/(float)m_iMax_Exp) * UserManager.instance.UserInfoValue.iUserExp );
		
		if( value == 0.0f )
		{
			value = 0.001f;
		}
		
		m_N_Exp_ProgressBar.sliderValue = value;
		
		// SetSafeMode runs only when iUserStatus differs from the cached m_iSafeMode, not on every
		// frame.
		if( m_iSafeMode != UserManager.instance.UserInfoValue.iUserStatus )
		{
			m_iSafeMode = UserManager.instance.UserInfoValue.iUserStatus;
			SetSafeMode( m_iSafeMode );
		}
	
		// While energy is below m_iMax_Turn the timer drops by the frame time; at zero it resets
		// to m_iRecoveryEnergyTime, adds one energy locally and sends the add-turn packet. At full
		// energy the timer is held at the full recovery time and both timer labels are hidden.
		if( UserManager.instance.UserInfoValue.iUserEnergy < m_iMax_Turn )
		{
			m_f_Energy_Time -= Time.deltaTime;
			SecToMinConvert( (float)m_f_Energy_Time );
			
			if( m_f_Energy_Time <= 0 )
			{
				m_f_Energy_Time = SettingManager.instance.m_iRecoveryEnergyTime;
				UserManager.instance.UserInfoValue.iUserEnergy++;
				
				AddTurnPacket.instance.AddTurnPacketSendMessage();
			}
			
			m_N_Menu_Scenario_Time_Text.gameObject.SetActive( true );
			m_N_Energy_Time_Text.gameObject.SetActive( true );
		}
		else
		{
			m_f_Energy_Time = SettingManager.instance.m_iRecoveryEnergyTime;
			
			m_N_Menu_Scenario_Time_Text.gameObject.SetActive( false );
			m_N_Energy_Time_Text.gameObject.SetActive( false );
		}
		
		// LevelUp fires only in NORMAL state, for a level above 0, with experience at or past
		// m_iMax_Exp and no story playing. LevelUp switches the state to LEVEL_UP, so this test
		// does not pass again while the popup is up.
		if( GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL )
		{
			if( UserManager.instance.UserInfoValue.iUserLevel > 0 )
			if( UserManager.instance.UserInfoValue.iUserExp >= m_iMax_Exp)
			if( StoryManager.instance.GetStoryPlay() == false )
			{
				LevelUp();
			}
		}
	}
	
	/// <summary>
	/// Reads level, experience and energy before changing anything. The level, capped at 99,
	/// indexes the user level table for the gem reward, and the popup shows the level plus one.
	/// </summary>
	void LevelUp()
	{
		GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.LEVEL_UP);
		Sound_Effect_Manager_fix.instance.SetEffectandPlay( Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_LEVELUPOPEN, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL );
		
		int 	iLevel 		= GetLevel();
		int 	iExp 		= GetExp();
		int 	iMana 		= GetMana();

		//------------------ 최대레벨 체크
		if( iLevel >= 99 )
		{
			iLevel = 99;
		}
		//------------------
		
		if( iLevel > 0 )
		{
			GameObject objGameUiFrame 	= Ui_Link.instance.m_Game_Ui_Frame;
			GameObject objLevelUpFrame	= Ui_Link.instance.m_Level_Up_Frame;
			// The popup is instantiated from the prefab, then parented to the game UI frame with
			// the prefab's local position and scale copied so it matches the prefab layout.
			GameObject objLevelup		= Instantiate(objLevelUpFrame, new Vector3(0.0f, 0.0f,0.0001f), Quaternion.Euler(0.0f, 0.0f, 0.0001f)) as GameObject;
			
			AndroidBackBtnManager.instance.SetParentObj(objLevelup);
			ShortCut_Controller.instance.SetLevelUpPopup(objLevelup);
			
			instance.LMainBar_Hide();
			instance.MainBar_Down_Button();
			
			objLevelup.transform.parent = objGameUiFrame.transform;
			objLevelup.transform.localPosition = objLevelUpFrame.transform.localPosition;
			objLevelup.transform.localScale = objLevelUpFrame.transform.localScale;

			//------------------ 문구 갱신
			int iGetGemNum = TableManager.instance.GetUserLevelTableList()[iLevel].iGiftGemNum;

			KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.Gem_Source,
															KontagentManager.ST2INDEX.Lv_Up,
															iLevel,
															iGetGemNum) ;
			Transform[] childList = objLevelup.GetComponentsInChildren<Transform>();
			
			// Children are matched by name to set the localized texts, the gem amount and the new
			// level number.
			foreach(Transform child in childList)
			{
				if( child.name == "Label(info)" )
				{
					LocalizeManager.instance.SetLocalTextKey( child.gameObject, String_Define.T_String.TB_QUEST_REWARD ); 
				}
				
				if( child.name == "congratulation" )
				{
					// GetLevel still returns the old level here because the increment comes later,
					// so a player one below m_iCurrentMaxLevel gets the max-level message.
					if ( GetLevel() == SettingManager.instance.m_iCurrentMaxLevel - 1)
					{
						LocalizeManager.instance.SetLocalTextKey( child.gameObject, String_Define.T_String.TB_POPUP_MAX_LEVLE_UP ); 
					}
					else
					{
						LocalizeManager.instance.SetLocalTextKey( child.gameObject, String_Define.T_String.TB_POPUP_LEVEL_UP ); 
					}
				}

				if( child.name == "text_gem" )
				{
					child.GetComponent<UILabel>().text = "+" + iGetGemNum.ToString(); 
				}
				
				if( child.name == "_num" )
				{
					child.GetComponent<UILabel>().text = (iLevel + 1).ToString(); 
				}
			}
			
			Ui_Link.instance.Set_Popup_Card (objLevelup);
			ShortCut_Controller.instance.ShowShortCutLevelUp(iLevel);
		}
		
		
		// Leftover experience is carried over: 130 against a max of 120 keeps 10; otherwise
		// experience is set to 0.
		if( iExp >= m_iMax_Exp )
		{
			iExp -= m_iMax_Exp;
		}
		else
		{
			iExp = 0;
		}

		SetExp(iExp);
		
		// Energy is refilled to m_iMax_Turn unless it is already above it, in which case the
		// higher value is kept.
		if( iMana > m_iMax_Turn )
		{	
			SetMana(iMana);
		}
		else
		{
			SetMana(m_iMax_Turn);
		}
		
		int iAddGem = TableManager.instance.GetUserLevelTableList()[iLevel].iGiftGemNum;
		SetPlusGem(iAddGem);

		// The level is raised only after experience, energy and gems are settled, and
		// UserMaxSetting then runs against the new level.
		UserManager.instance.UserInfoValue.iUserLevel++;
		
		UserMaxSetting();
		
		// The battle button is revealed when the new level is exactly 10.
		if( GetLevel() == 10 )
		{
			if( m_Battle_New_Button != null ) 
				m_Battle_New_Button.SetActive( true );
		}
		
		//GameCenter Level Achievement update
		ValrefenGameCenterManager.instance.CallC2SCompleteLVAchievement( UserManager.instance.UserInfoValue.iUserLevel );
		
		//--Kontagent 
		KontagentManager.instance.CallC2SKontagentEvent(    KontagentManager.ST1INDEX.Levle_Up ,
															UserManager.instance.UserInfoValue.iUserLevel,
															UserManager.instance.UserInfoValue.iUserLevel - 1, 
															-1);
															
		// Second level event of the pair: the first carries the previous level with -1, and this
		// one carries the new level with 1.
		KontagentManager.instance.CallC2SKontagentEvent(    KontagentManager.ST1INDEX.Levle_Up ,
															UserManager.instance.UserInfoValue.iUserLevel,
															UserManager.instance.UserInfoValue.iUserLevel, 
															1);
		
		KontagentManager.instance.KontagnetUserLevelUpAnalize();
		
		//--레벨업서버로
		LevelUpPacket.instance.LevelUpPacketSendMessage( UserManager.instance.UserInfoValue.iUserLevel );
	}
	
	/// <summary>
	/// Destroys the safe-mode image object when it still exists.
	/// </summary>
	public void SetSafeMode( int Mode )
	{
		if (m_N_SafeMode_Img)
		{
			Destroy( m_N_SafeMode_Img );
		}
	}
	
	//Object Detect Function
	public void Alpha_BackGround_Button( bool flag )
	{
		m_N_Alpha_BackGround.gameObject.SetActive( flag );
	}
	
	/// <summary>
	/// The top frame is made active first, then the up button's OnClick handler is invoked through
	/// SendMessage.
	/// </summary>
	public void TopBar_Up_Button()
	{
		Ui_Link.instance.m_Top_Frame.gameObject.SetActive( true );
		m_N_TopBar_Up_Button.gameObject.SendMessage( "OnClick" );
	}
	
	public void TopBar_Down_Button()
	{
		Ui_Link.instance.m_Top_Frame.gameObject.SetActive( true );
		m_N_TopBar_Down_Button.gameObject.SendMessage( "OnClick" );
	}
	
	public void LMainBar_View()
	{
		Ui_Link.instance.m_UnderBar_Frame.gameObject.SetActive( true );
		m_LMain_Bar.gameObject.animation.Play( "MM_all_UP" );
	}
	
	public void LMainBar_Hide()
	{
		Ui_Link.instance.m_UnderBar_Frame.gameObject.SetActive( true );
		m_LMain_Bar.gameObject.animation.Play( "MM_all_Down" );
	}

	
	/// <summary>
	/// GetComponentsInChildren with true also finds inactive children, so the four menu entries are
	/// reactivated before the slide-up animation plays.
	/// </summary>
	public void MainBar_Up_Button()
	{
		Ui_Link.instance.m_UnderBar_Frame.gameObject.SetActive( true );
		Transform[] child = m_Main_Bar.GetComponentsInChildren<Transform>(true);
		
		foreach(Transform go in child)
		{
			if( go.name == "Menu_1" ||
				go.name == "Menu_2" ||
				go.name == "Menu_3" ||
				go.name == "Menu_4" )
			{
				go.gameObject.SetActive( true );
			}
		}
		
		m_Main_Bar.gameObject.animation.Play( "MM_all_UP" );
	}
	
	public void MainBar_Down_Button()
	{
		Ui_Link.instance.m_UnderBar_Frame.gameObject.SetActive( true );
		m_Main_Bar.gameObject.animation.Play( "MM_all_Down" );
	}
	
	public void Main_Move_Bar_Up_Button()
	{
		m_Main_Move_Bar.gameObject.animation.Play( "MM_moving_R" );
	}
	
	public void Main_Move_Bar_Down_Button()
	{
		m_Main_Move_Bar.gameObject.animation.Play( "MM_moving_D" );
	}

	public void SubBar_Up_Button()
	{
		Ui_Link.instance.m_UnderBar_Frame.gameObject.SetActive( true );
		m_Sub_Bar.animation.Play( "SM_UP" );
	}
	
	public void SubBar_Down_Button()
	{
		Ui_Link.instance.m_UnderBar_Frame.gameObject.SetActive( true );
		m_Sub_Bar.animation.Play( "SM_Down" );
	}
	
	public void SubBar_Right_Up_Button()
	{
		Ui_Link.instance.m_UnderBar_Frame.gameObject.SetActive( true );
		m_Sub_R_Bar.animation.Play( "SM_UP" );
	}
	
	public void SubBar_Right_Down_Button()
	{
		Ui_Link.instance.m_UnderBar_Frame.gameObject.SetActive( true );
		m_Sub_R_Bar.animation.Play( "SM_Down" );
	}
	
	public void MoveBar_View_Button()
	{
		m_N_MoveBar_View_Button.gameObject.SendMessage( "OnClick" );
	}
	
	public void MoveBar_Hiden_Button()
	{
		m_N_MoveBar_Hiden_Button.gameObject.SendMessage( "OnClick" );
	} 
	
	public void Menu_Map_Extend()
	{
		// Only sends the expansion request; the level change and map growth happen in
		// Menu_Map_Extend_Process.
		ExpansionFieldPacket.instance.ExpansionFieldSendMessage(false);
	}
	
	public void Menu_Map_Extend_Process()
	{
		// The level is raised before the cost lookup, so going from level 2 reads the cost row for
		// level 3.
		m_iMap_Extend_Level ++;
		int iCoinCost = TableManager.instance.GetMapCostTableList()[m_iMap_Extend_Level].iCoinCost;
		
		KontagentManager.instance.CallC2SKontagentEvent(KontagentManager.ST1INDEX.Gold_Sink ,
														KontagentManager.ST2INDEX.Expansion_Field,
														m_iMap_Extend_Level, 
														-1 * iCoinCost );
		
		WorldManager.instance.IncreaseMap();
	}
	
	public int GetMapExtendLevel()
	{
		return m_iMap_Extend_Level;
	}
	
	public void SetMapExtendLevel( int level )
	{
		m_iMap_Extend_Level = level;
	}
	
	#region Functions

	public bool GetBuildFinishState()
	{ 
		return m_bBuildFinish; 
	}
	
	public void SetBuildFinish(bool bBuildFinish) 
	{ 
		m_bBuildFinish = bBuildFinish; 
	}
	#endregion
	
	#region Scroll_Change
	public void Set_Scroll_Pos( Vector3 Pos, float CenterPos )
	{
		m_N_Scroll_Vector3_Pos = Pos;
		m_N_Scroll_Center_Pos = CenterPos;
	}
	
	/// <summary>
	/// MakeCount defaults to 1 and becomes the multiplier for unit cost and production in
	/// Scroll_Continue.
	/// </summary>
	public void Set_Scroll_Static_ID( int Object_ID, int MakeCount = 1 )
	{
		m_N_Scroll_Static_ID = Object_ID;
		m_N_Scroll_Make_Count = MakeCount;
	}
	
	/// <summary>
	/// For MENU_COPR the grain table's invest coin is charged; for MENU_MAKESOLDIER the produce
	/// coin times the make count is charged, e.g. 40 × 3 = 120. On a shortage a popup appears and
	/// the method returns with the state unchanged. Otherwise coins are deducted and logged,
	/// production starts and the state returns to NORMAL, while other scroll types do nothing.
	/// </summary>
	public void Scroll_Continue( SCROLL_TYPE type )
	{
		if( type == SCROLL_TYPE.MENU_COPR )
		{
			GrainTable smGrainTable = TableManager.instance.GetGrainTableOnStaticId( m_N_Scroll_Static_ID );
			int CoinValue = GetCoin();
			if( CoinValue < smGrainTable.iInvestCoin )
			{
				Popup_UI_Controller.instance.Set_Popup_Normal( Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE, 0 );

				return;
			}
			else
			{
				SetMinusCoin( smGrainTable.iInvestCoin );
				
				KontagentManager.instance.CallC2SKontagentEvent( KontagentManager.ST1INDEX.Gold_Sink, 
				                                                 KontagentManager.ST2INDEX.Building,
				                                                 KontagentManager.ST3INDEX.Begin_Grain,
				                                                 smGrainTable.szFileName,
				                                                 smGrainTable.iInvestCoin * -1 );
			}
			
			ProduceManager.instance.StartFarmSeeding( m_N_Scroll_Static_ID );
			GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.NORMAL );
		}
		else if( type == SCROLL_TYPE.MENU_MAKESOLDIER )
		{
			UnitTable	smUnitTable = TableManager.instance.GetUnitTableOnStaticId( m_N_Scroll_Static_ID );
			
			int CoinValue = GetCoin();
			
			if( CoinValue < smUnitTable.iProduceCoin * m_N_Scroll_Make_Count )
			{
				Popup_UI_Controller.instance.Set_Popup_Normal( Popup_UI_Controller.Popup_Mode_Style.COIN_SHORTAGE, 0 );
				return;
			}
			else
			{
				SetMinusCoin( smUnitTable.iProduceCoin * m_N_Scroll_Make_Count );
				
				KontagentManager.instance.CallC2SKontagentEvent( KontagentManager.ST1INDEX.Gold_Sink, 
				                                                 KontagentManager.ST2INDEX.Building,
				                                                 KontagentManager.ST3INDEX.Begin_Unit,
				                                                 smUnitTable.szFileName,
				                                                 smUnitTable.iProduceCoin * m_N_Scroll_Make_Count * -1 );
					
				KontagentManager.instance.CallC2SKontagentEvent( KontagentManager.ST1INDEX.Unit_Source, 
				                                                 KontagentManager.ST2INDEX.Building,
				                                                 KontagentManager.ST3INDEX.Begin_Unit,
				                                                 smUnitTable.szFileName,
				                                                 m_N_Scroll_Make_Count );
			}
			
			ProduceManager.instance.StartArmySeeding( m_N_Scroll_Static_ID, m_N_Scroll_Make_Count );
			GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.NORMAL );
		}
	}
	
	public void Set_Continus_Flag( bool flag, float time )
	{
		m_Continue_Flag = flag;
		m_Continue_Time = time;
	}                                
	
	public void Set_Safe_Mode_Start()
	{
		m_Safe_Mode = true;
		// The safe end time is the remaining seconds: the stored status end time minus the current
		// command time.
		m_Safe_End_Time = (float)UserManager.instance.UserInfoValue.iUserStatusEndTime - UserManager.instance.GetCommandTime();
	}
	
	public void Set_Open_Option_PopUP( bool Gift, bool Battle, bool Friend, bool Etc )
	{
		// Passes the four flags straight to the option popup.
		Popup_UI_Controller.instance.OptionPopup(Gift, Battle, Friend, Etc);
	}
#endregion
}
