/*
 * Turns a mouse click or a touch on a town building into a game action. UpdateProcess picks mouse
 * or touch handling. Both first drop input that hits anything seen by the UI or system camera,
 * then cast a ray from the main camera and pass the building behind the hit collider to
 * BuildOnClick. BuildOnClick routes by build state and table building type to a handler that
 * advances construction, shows a progress info bar, opens a production menu, asks for gem
 * confirmation or harvests. Harvests and build steps change the resources held by
 * Game_Ui_Controller, send a packet, show a result bar and may push a tutorial step. The class
 * defines no Update, so nothing runs unless another object calls UpdateProcess.
 */
using UnityEngine;

/// <summary>
/// One instance per scene, reached through the instance property. Every handler takes the building
/// GameObject that carries BaseBuildObject together with its type-specific component (BizObject,
/// FarmObject, ArmyObject or CristalObject).
/// </summary>
public class NormalGameManager : MonoBehaviour {

	private static NormalGameManager s_Instance = null;
	
	public static NormalGameManager instance {
		// Resolves lazily in three steps: use the cached instance, else the first one found in the
		// scene, else a new GameObject named NormalGameManager with this component added. The
		// getter therefore never returns null.
		get {
			if( s_Instance == null ){
				s_Instance = FindObjectOfType(typeof(NormalGameManager)) as NormalGameManager;
                if (s_Instance == null)
                {
                    GameObject sysManager = new GameObject("NormalGameManager");
                    s_Instance = sysManager.AddComponent(typeof(NormalGameManager)) as NormalGameManager;
                }
			}
			return s_Instance;
		}
	}

    /// <summary>
    /// Fixed 1.5 seconds, exposed only through GetBuildProcessTime and never read by this class
    /// itself.
    /// </summary>
    private const float m_fBuildProcessTime = 1.5f;
	
	/// <summary>
	/// Limits the main-camera raycasts in MouseUpdate and TouchUpdate, so colliders on other layers
	/// never reach BuildOnClick. The UI camera checks in CheckUIMessageSkip do not use this mask.
	/// </summary>
	public LayerMask m_lEventLayer;
    /// <summary>
    /// Shared scratch result written by each main-camera Raycast and read straight after it. It
    /// only holds meaningful data right after a raycast that returned true.
    /// </summary>
    private RaycastHit m_hitRaycast;
    
    /// <summary>
    /// Set once in Awake and picks the input path in UpdateProcess: true means mouse handling,
    /// false means touch handling.
    /// </summary>
    private bool m_bApplicationEditer;
    /// <summary>
    /// Stored by AddMageTower and returned by GetMageTower. Nothing here checks or clears it, so it
    /// stays null until AddMageTower is called.
    /// </summary>
    private GameObject m_objMageTower;

    /// <summary>
    /// States that BuildOnClick and the per-type handlers compare against. Values start at 0 and
    /// follow declaration order.
    /// </summary>
    public enum BUILD_STATE
    {
        WAITING = 0,
        BUILD_STEP1,
        BUILD_STEP2,
        BUILD_COMPLETE,
        UPGREADING,
        PRODUCING,
        PRODUCE_COMPLETE,
        MOVING,
        READY_SERVER_MSG,
        BREAK,
        BAR_PROCESSING,
    }

    /// <summary>
    /// The explicit numbers must match iBuildingType from the build table, because BuildOnClick
    /// casts that int straight to this enum. The literals 3, 6 and 17 used in ProcessBuildStep and
    /// BuildOnClick equal BUSINESSBUILDING, MILITARYBUILDING and DECORATION, and must change with
    /// this enum.
    /// </summary>
    public enum BUILD_TYPE
    {
        NONE = 0,
        MAGETOWER = 1,
        POPULHOUSE = 2,
        BUSINESSBUILDING = 3,
        FARMBUILDING = 4,
        MANABUILDING = 5,
        MILITARYBUILDING = 6,
        CIRCLETOWER = 7,
        TRAININGCENTER = 8,
        STRATEGYLABORATORY = 9,
        DOOMSDAYOBSERVATORY = 10,
        MAGICLABORATORY = 11,
        DOOMSDAYTOWER = 12,
        HALLOFHONOR = 13,
        ALCHEMYBUILDING = 14,
        ROADTILE = 15,
        BATTLETENT = 16,
        DECORATION = 17,
        METEOPORT = 18,
        UPGRADECENTER = 19
    }

    void OnApplicationQuit()
    {
        // Drops the static reference on quit, so the getter no longer returns this component from
        // the cache.
        s_Instance = null;
    }

    void Awake()
    {
        // Checked once at startup, so the input path stays fixed for the whole run. The editor
        // always uses the mouse path, whatever the build target is.
        if (Application.isEditor == true)
        {
            m_bApplicationEditer = true;
        }
        else
        {
            m_bApplicationEditer = false;
        }
    }

    public void AddMageTower( GameObject objMageTower )
    {
        m_objMageTower = objMageTower;
    }

    public GameObject GetMageTower()
    {
        return m_objMageTower;
    }

    public float GetBuildProcessTime()
    {
        return m_fBuildProcessTime;
    }

    /// <summary>
    /// Forwards to TouchCheckManager. TouchUpdate reads the flag back through GetTouchPressed to
    /// decide whether a released touch may act on a building.
    /// </summary>
    public void SetTouchPressed( bool bTouchPressed )
    {
        TouchCheckManager.instance.SetTouchPressed( bTouchPressed );
    }

    /// <summary>
    /// Meant to be called once per frame from outside. Each call handles at most one click or tap.
    /// </summary>
    public void UpdateProcess()
    {
        //for computer
        if (m_bApplicationEditer == true)
        {
            MouseUpdate();
        }
        else
        {
            TouchUpdate();
        }
    }

    /// <summary>
    /// Returns true when a ray from the given camera through the pointer position hits any collider
    /// within 10 world units. RaycastAll is given no layer mask here, so a collider on any layer
    /// counts. Callers treat true as "the input landed on that camera's interface" and stop. Both
    /// paths read Input.mousePosition.
    /// </summary>
    private bool CheckUIMessageSkip(Camera camCheckCamera)
    {
        bool bReturn = false;

        Ray ray = camCheckCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit[] hitCheck = Physics.RaycastAll(ray, 10);
        if (hitCheck.Length > 0)
        {
            bReturn = true;
        }

        return bReturn;
    }

    /// <summary>
    /// Acts only on the frame the left button goes down. Unlike TouchUpdate, it has no game-state
    /// or touch-count gate.
    /// </summary>
    void MouseUpdate()
    {
        if ( Input.GetMouseButtonDown( 0 ) ){
            if (CheckUIMessageSkip(Game_Ui_Controller.instance.m_UI_Camera) == true)
            {
                return;
            }

            if (CheckUIMessageSkip(SysComManager.instance.m_camSysCamera) == true)
            {
                return;
            }

            // The main-camera ray is built only after both interface cameras have reported no hit.
            Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);

            // While an info bar is open, the click is spent on it. Only a collider tagged UseGem
            // triggers the gem action (BuildOnClick with UseGem true). The info bar is then
            // deleted whether or not anything was hit, so a click anywhere else just closes it.
            if ( ProgressManager.instance.GetBuildStage_Info_Bar_Flag() ){
				if (Physics.Raycast (ray, out m_hitRaycast, Mathf.Infinity, m_lEventLayer)){
			      switch (m_hitRaycast.collider.gameObject.tag) {
			      case "UseGem" :
						// The tagged collider sits on a child object, and its parent is the
						// building that holds BaseBuildObject. A hit collider must therefore have
						// a parent.
						BuildOnClick(m_hitRaycast.collider.gameObject.transform.parent.transform.gameObject, true);
						break;
				  }
				}
				ProgressManager.instance.Delete_Info_Stage();
            }
            else if (ProgressManager.instance.GetBuildStage_Mini_Bar_Flag())
            {
                if (Physics.Raycast(ray, out m_hitRaycast, Mathf.Infinity, m_lEventLayer))
                {
                    switch (m_hitRaycast.collider.gameObject.tag)
                    {
                        case "UseGem":
                            BuildOnClick(m_hitRaycast.collider.gameObject.transform.parent.transform.gameObject, true);
                            break;
                    }
                }
                ProgressManager.instance.Delete_MiniBar_Stage();
            }
            else{
			    if (Physics.Raycast (ray, out m_hitRaycast, Mathf.Infinity, m_lEventLayer)) {
			        switch (m_hitRaycast.collider.gameObject.tag) {
			            case "Icon" :
			            case "Grid" :
						    BuildOnClick (m_hitRaycast.collider.gameObject.transform.parent.transform.gameObject, false);
						    break;
					}
				}
			}
		}
    }

    void TouchUpdate()
    {
        // World taps count only in the NORMAL game state. Popups and other view states, such as
        // NORMAL_POPUP or VIEW_UPGRADE_CENTER, block this whole path.
        if (GameStateManager.instance.GetGameState() != GameStateManager.GAME_STATE.NORMAL)
        {
            return;
        }

        // Frames with two or more touches are ignored entirely.
        if (Input.touchCount >= 2)
        {
            return;
        }

        // While TouchCheckManager reports its two-touch delay, single touches are ignored as well.
        if( TouchCheckManager.instance.GetTwoTouchPressedDelay()){
            return;
        }

        // Runs on every frame that passes the gates above, including frames with zero touches, and
        // before the single-touch checks below.
        TouchCheckManager.instance.TouchCheckProcess();
        if (Input.touchCount == 1)
        {
            if (CheckUIMessageSkip(Game_Ui_Controller.instance.m_UI_Camera) == true)
            {
                return;
            }

            if (CheckUIMessageSkip(SysComManager.instance.m_camSysCamera) == true)
            {
                return;
            }

            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            // Bars close on any frame that has one touch, in any phase. Building taps below wait
            // for the touch to end.
            if (ProgressManager.instance.GetBuildStage_Info_Bar_Flag())
            {
                if (Physics.Raycast(ray, out m_hitRaycast, Mathf.Infinity, m_lEventLayer))
                {
                    switch (m_hitRaycast.collider.gameObject.tag)
                    {
                        case "UseGem":
                            BuildOnClick(m_hitRaycast.collider.gameObject.transform.parent.transform.gameObject, true);
                            break;
                    }
                }
                ProgressManager.instance.Delete_Info_Stage();
            }
            else if (ProgressManager.instance.GetBuildStage_Mini_Bar_Flag())
            {
                if (Physics.Raycast(ray, out m_hitRaycast, Mathf.Infinity, m_lEventLayer))
                {
                    switch (m_hitRaycast.collider.gameObject.tag)
                    {
                        case "UseGem":
                            BuildOnClick(m_hitRaycast.collider.gameObject.transform.parent.transform.gameObject, true);
                            break;
                    }
                }
                ProgressManager.instance.Delete_MiniBar_Stage();
            }
            else if (TouchCheckManager.instance.GetTouchPressed())
            {
                int iInputPhase = (int)Input.GetTouch(0).phase;
                if (iInputPhase == (int)TouchPhase.Ended)
                {
                    if (Physics.Raycast(ray, out m_hitRaycast, Mathf.Infinity, m_lEventLayer))
                    {
                        switch (m_hitRaycast.collider.gameObject.tag)
                        {
                            case "Icon":
                            case "Grid":
                                BuildOnClick(m_hitRaycast.collider.gameObject.transform.parent.transform.gameObject, false);
                                break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Collects produced units only if the population cap and the per-unit-type cap both allow the
    /// whole batch of AllowMaxUnitNum units. If either check fails, a popup is shown, the state
    /// becomes NORMAL_POPUP, and no packet is sent and nothing changes.
    /// </summary>
    void ProcessArmyHarvest( GameObject objParent, bool UseGem )
    {
        int CurrentHuman = Game_Ui_Controller.instance.GetHuman();
        int MaxHuman = Game_Ui_Controller.instance.GetMaxHuman();

        int StaticBuildId = objParent.GetComponent<BaseBuildObject>().GetBuildTableInfo().iID;
        int GenUnitEA = TableManager.instance.GetBuildTableOnStaticId_GenUnitFrom( StaticBuildId );

        int AllowMaxUnitNum = TableManager.instance.GetBuildTableOnStaticId_AllowUnitNum(StaticBuildId, objParent.GetComponent<ArmyObject>().GetUnitTable().iID);
        int UnitPower = objParent.GetComponent<ArmyObject>().GetUnitTable().iPower;
        int UnitPowerMaxCount = objParent.GetComponent<ArmyObject>().GetUnitTable().iPowerMaxCount;

        int iUnitTableID = objParent.GetComponent<ArmyObject>().GetUnitTable().iID;
        int iUnitCategory = objParent.GetComponent<ArmyObject>().GetUnitTable().iCategory;

        // Each unit costs UnitPower population. Example: MaxHuman 50, CurrentHuman 40, UnitPower
        // 2, AllowMaxUnitNum 6 gives 40 + 12 = 52, which exceeds 50, so the HUMAN_SHORTAGE popup
        // appears. With CurrentHuman 38 the total is exactly 50, and that passes.
        if (MaxHuman < CurrentHuman + (UnitPower * AllowMaxUnitNum))
        {
            Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.HUMAN_SHORTAGE, 0);
            GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);

            return;
        }

        //NO_MAKE_MAX_UNIT
        //get current unit count
        System.Collections.Generic.List<ArmyManager.UnitDto> tmpDtoList = ArmyManager.instance.GetArmyUnitList();

        // Only list entries whose static unit id matches this building's unit are checked against
        // the cap. If the unit type is not in the list yet, this check passes.
        for (int i = 0; i < tmpDtoList.Count; i++)
        {
            ArmyManager.UnitDto _dto = tmpDtoList[i];

            //if type matching
            if (_dto.iStaticUnitId == iUnitTableID)
            {
                // Integer division. Example: UnitPowerMaxCount 25, UnitPower 2 gives 12 units.
                // With 8 owned plus a batch of 6, 14 exceeds 12, so NO_MAKE_MAX_UNIT is shown with
                // 12. UnitPower must be nonzero whenever a matching unit exists.
                int iMakeAbleCount = UnitPowerMaxCount / UnitPower; 
                int iCurrentCount = _dto.iUnitNumber + AllowMaxUnitNum;

                if (iMakeAbleCount < iCurrentCount)
                {
                    Popup_UI_Controller.instance.Set_Popup_Normal(Popup_UI_Controller.Popup_Mode_Style.NO_MAKE_MAX_UNIT, iMakeAbleCount);
                    GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL_POPUP);

                    return;
                }
            }
        }

        // Population is raised first, then the end-produce packet goes out, then the local harvest
        // and the result bar follow, all with the same batch size.
        Game_Ui_Controller.instance.SetPlusHuman( UnitPower * AllowMaxUnitNum );

        EndProducePacket.instance.EndProduceSendMessage(objParent, UseGem, true);

        objParent.GetComponent<ArmyObject>().Harvest( AllowMaxUnitNum );
        ProgressManager.instance.Create_Stage_ProgressBar(objParent, ProgressManager.Bar_Type.MAKE_ARMY_GET, objParent.GetComponent<ArmyObject>().GetUnitTable().iID, true, false, false, false, true, AllowMaxUnitNum);

        // The tutorial step is pushed only while tutorial mode is on.
        if (Tutorial.instance.Tutorial_Mode_Flag() == true)
        {
            Tutorial.instance.Push_Button( Tutorial.TUTORIAL_TYPE.W_MILITARY, false , 0 );
        }
    }

    /// <summary>
    /// Finishes army production early. It sends the accel packet with the client build id,
    /// completes production locally and shows a STORE_GET bar. No resource check is made here.
    /// </summary>
    public void AccelArmyHarvest( GameObject objParent )
    {
        AccelProducePacket.instance.AccelProduceSendMessage(objParent.GetComponent<BaseBuildObject>().GetClientBuildId(), true);

        objParent.GetComponent<ArmyObject>().AccelProduceComplete();
        ProgressManager.instance.Create_Stage_ProgressBar(objParent, ProgressManager.Bar_Type.STORE_GET, 0 , true, false, false, false, true, 0 );
    }

    /// <summary>
    /// Costs one energy and pays the building table's iGetCoin plus 1 exp. If mana is zero or less,
    /// it shows ENERGY_SHORTAGE, switches to NORMAL_POPUP and stops before any change or packet.
    /// </summary>
    void ProcessBizHarvest( GameObject objParent, bool UseGem)
    {
        int iCurrentMana = Game_Ui_Controller.instance.GetMana();

        if( iCurrentMana <= 0 ){
            Popup_UI_Controller.instance.Set_Popup_Normal( Popup_UI_Controller.Popup_Mode_Style.ENERGY_SHORTAGE, 0 );
		    GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.NORMAL_POPUP );
       
            return;
        }

        // The payout comes from the building table, unlike the crop harvest, which reads it from
        // the grain table.
        int iResultCoin = objParent.GetComponent<BaseBuildObject>().GetBuildTableInfo().iGetCoin;

		Game_Ui_Controller.instance.SetPlusCoin ( iResultCoin );
        Game_Ui_Controller.instance.SetMinuteEnergy();
		Game_Ui_Controller.instance.SetPlusExp ( 1 );

		// The end-produce message goes out before the local BizObject.Harvest call.
		EndProducePacket.instance.EndProduceSendMessage(objParent, UseGem, true );
		
        objParent.GetComponent<BizObject>().Harvest();
		
		
		ProgressManager.instance.Create_Stage_ProgressBar(objParent, ProgressManager.Bar_Type.BUSINESS_FINISH, 0 , true , true, true, false, false, iResultCoin );

        if (Tutorial.instance.Tutorial_Mode_Flag() == true)
        {
            Tutorial.instance.Push_Button( Tutorial.TUTORIAL_TYPE.W_BUSINESS, false, 0 );
        }

		// Three events mirror the changes made above: +1 exp, -1 mana and +iResultCoin gold, each
		// keyed by the building's szFileName.
		KontagentManager.instance.CallC2SKontagentEvent(
			KontagentManager.ST1INDEX.EXP_Source,
			KontagentManager.ST2INDEX.TOWN,
			KontagentManager.ST3INDEX.Business,
			objParent.GetComponent<BaseBuildObject>().GetBuildTableInfo().szFileName,
			1);
		
		KontagentManager.instance.CallC2SKontagentEvent(
			KontagentManager.ST1INDEX.Mana_Sink,
			KontagentManager.ST2INDEX.TOWN,
			KontagentManager.ST3INDEX.Business,
			objParent.GetComponent<BaseBuildObject>().GetBuildTableInfo().szFileName,
			-1);
		
		KontagentManager.instance.CallC2SKontagentEvent(
			KontagentManager.ST1INDEX.Gold_Source,
			KontagentManager.ST2INDEX.End_Produce,
			KontagentManager.ST3INDEX.End_Business,
			objParent.GetComponent<BaseBuildObject>().GetBuildTableInfo().szFileName,
			iResultCoin);
    }

    /// <summary>
    /// Same early-finish flow as AccelArmyHarvest, but for a business building, with only the first
    /// four bar arguments given.
    /// </summary>
    public void AccelBizHarvest( GameObject objParent )
    {
        AccelProducePacket.instance.AccelProduceSendMessage(objParent.GetComponent<BaseBuildObject>().GetClientBuildId(), true);

        objParent.GetComponent<BizObject>().AccelProduceComplete();
        ProgressManager.instance.Create_Stage_ProgressBar(objParent, ProgressManager.Bar_Type.STORE_GET, 0, true);
    }

    /// <summary>
    /// Makes no resource change. It shows a mini bar with the table's iPH_Popul value, and skips
    /// buildings in the BREAK state.
    /// </summary>
    void ProcessPopulationBuild(GameObject objParent)
    {
        int iPopulation = objParent.GetComponent<BaseBuildObject>().GetBuildTableInfo().iPH_Popul;

        if (objParent.GetComponent<BaseBuildObject>().GetBuildState() != NormalGameManager.BUILD_STATE.BREAK)
        {
            ProgressManager.instance.Create_Mini_Bar(objParent, iPopulation, ProgressManager.MiniBar_Type.HUMAN_BUILD);
        }
    }

    /// <summary>
    /// Collects iGetMana energy with no energy cost, but only if the result stays within the user's
    /// maximum energy.
    /// </summary>
    void ProcessCircleTowerHarvest( GameObject objParent )
    {
        int CurrentLevel = Game_Ui_Controller.instance.GetLevel();
		int iResultEnergy = Game_Ui_Controller.instance.GetMana();
        int iMaxEnergy = UserManager.instance.GetUserMaxEnergy();

        int iAddEnergy = objParent.GetComponent<BaseBuildObject>().GetBuildTableInfo().iGetMana;

        // Example: mana 95, iGetMana 10, max 100 gives 105, which exceeds 100, so the harvest is
        // refused. At mana 90 the total is exactly 100, and that is allowed.
        if (iResultEnergy + iAddEnergy > iMaxEnergy)
        {
            // When refused, it plays the "full" animation on the building's child named scale and
            // a shake on the top frame's Icon4_ani, then returns without a packet. The crystal
            // stays complete and can be tapped again.
            Transform[] myTransform = objParent.GetComponentsInChildren<Transform>(true);
            foreach (Transform child in myTransform)
            {
                if (child.name == "scale")
                {
                    child.animation.Play("icon_balloon_full");
                }
            }

            GameObject objTop = Ui_Link.instance.m_Top_Frame;
            Transform[] topTransform = objTop.GetComponentsInChildren<Transform>(true);
            foreach (Transform child in topTransform)
            {
                if (child.name == "Icon4_ani")
                {
                    child.animation.Play("Top_icon_shake");
                }
            }

            return;
        }



        Game_Ui_Controller.instance.SetPlusEnergy(iAddEnergy);

        // The gem flag is not forwarded here: this harvest always reports false.
        EndProducePacket.instance.EndProduceSendMessage(objParent, false, true);

        objParent.GetComponent<CristalObject>().Harvest();

        KontagentManager.instance.CallC2SKontagentEvent(
            KontagentManager.ST1INDEX.Mana_Source,
            KontagentManager.ST2INDEX.Crystal,
            objParent.GetComponent<BaseBuildObject>().GetBuildTableInfo().szFileName,
                                iAddEnergy);

        ProgressManager.instance.Create_Stage_ProgressBar(objParent, ProgressManager.Bar_Type.CRISTAL_FINISH, 0 , true , false, false , true , false, iAddEnergy );
    }

    /// <summary>
    /// Same energy gate and order as the business harvest. The payout and the event key come from
    /// the grain table of the crop in the FarmObject.
    /// </summary>
    void ProcessCropHarvest( GameObject objParent, bool UseGem )
    {
        int iCurrentMana = Game_Ui_Controller.instance.GetMana();

        if( iCurrentMana <= 0 ){
            Popup_UI_Controller.instance.Set_Popup_Normal( Popup_UI_Controller.Popup_Mode_Style.ENERGY_SHORTAGE, 0 );
		    GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.NORMAL_POPUP );
       
            return;
        }

        int IResultSilver = objParent.GetComponent<FarmObject>().GetGrainTable().iGetCoin;

		Game_Ui_Controller.instance.SetMinuteEnergy();
		Game_Ui_Controller.instance.SetPlusCoin( IResultSilver );
		Game_Ui_Controller.instance.SetPlusExp( 1 );

        EndProducePacket.instance.EndProduceSendMessage(objParent, UseGem, true);

        objParent.GetComponent<FarmObject>().Harvest();

		// The crop's image index picks the icon shown on the result bar.
		int iItemImageIndex = objParent.GetComponent<FarmObject>().GetGrainTable().ImageIndex;
		ProgressManager.instance.Create_Stage_ProgressBar(objParent, ProgressManager.Bar_Type.PLANT_CROP, iItemImageIndex , true, true, true, false, false,  IResultSilver);

		KontagentManager.instance.CallC2SKontagentEvent(
			KontagentManager.ST1INDEX.Gold_Source,
			KontagentManager.ST2INDEX.End_Produce,
			KontagentManager.ST3INDEX.End_Grain,
			objParent.GetComponent<FarmObject>().GetGrainTable().szFileName,
			IResultSilver);
		
		KontagentManager.instance.CallC2SKontagentEvent(
			KontagentManager.ST1INDEX.EXP_Source,
			KontagentManager.ST2INDEX.TOWN,
			KontagentManager.ST3INDEX.Grain,
			objParent.GetComponent<FarmObject>().GetGrainTable().szFileName,
			1);
		
		KontagentManager.instance.CallC2SKontagentEvent(
			KontagentManager.ST1INDEX.Mana_Sink,
			KontagentManager.ST2INDEX.TOWN,
			KontagentManager.ST3INDEX.Grain,
			objParent.GetComponent<FarmObject>().GetGrainTable().szFileName,
			-1);
    }

    /// <summary>
    /// Same early-finish flow as the business version, for FarmObject.
    /// </summary>
    public void AccelCropHarvest( GameObject objParent )
    {
        AccelProducePacket.instance.AccelProduceSendMessage(objParent.GetComponent<BaseBuildObject>().GetClientBuildId(), true);

        objParent.GetComponent<FarmObject>().AccelProduceComplete();
        ProgressManager.instance.Create_Stage_ProgressBar(objParent, ProgressManager.Bar_Type.STORE_GET, 0 , true );
    }

    /// <summary>
    /// Advances construction by one step, for objects tagged BaseBuild only. Other tags are ignored
    /// without feedback. Each step costs one energy and gives 1 exp, under the same zero-mana gate
    /// as the harvests.
    /// </summary>
    void ProcessBuildStep( GameObject objParent )
    {
        if (objParent.tag == "BaseBuild")
        {
            int iCurrentMana = Game_Ui_Controller.instance.GetMana();

            if( iCurrentMana <= 0 ){
        		Popup_UI_Controller.instance.Set_Popup_Normal( Popup_UI_Controller.Popup_Mode_Style.ENERGY_SHORTAGE, 0 );
        		GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.NORMAL_POPUP );
           
                return;
            }

            ProgressManager.instance.Create_Stage_ProgressBar(objParent, ProgressManager.Bar_Type.NORMAL, 0, true, true, false, false, false );

            Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_BUILD, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

            Game_Ui_Controller.instance.SetMinuteEnergy();
            Game_Ui_Controller.instance.SetPlusExp( 1 );

            KontagentManager.instance.CallC2SKontagentEvent(
                KontagentManager.ST1INDEX.EXP_Source,
                KontagentManager.ST2INDEX.TOWN,
                KontagentManager.ST3INDEX.Building,
                objParent.GetComponent<BaseBuildObject>().GetBuildTableInfo().szFileName,
                1);

            KontagentManager.instance.CallC2SKontagentEvent(
                KontagentManager.ST1INDEX.Mana_Sink,
                KontagentManager.ST2INDEX.TOWN,
                KontagentManager.ST3INDEX.Building,
                objParent.GetComponent<BaseBuildObject>().GetBuildTableInfo().szFileName,
                -1);

            // The step is applied locally before the packet is sent, and the build state is read
            // again afterwards. The tutorial checks below therefore see the state after the step.
            objParent.GetComponent<BaseBuildObject>().BuildStep();
            NextBuildStepPacket.instance.NextBuildStepSendMessage(objParent, true);

            // A military building that returns to WAITING, or a business building that reaches
            // PRODUCING, pushes its tutorial step. Unlike the other handlers, this does not check
            // Tutorial_Mode_Flag.
            if (objParent.GetComponent<BaseBuildObject>().GetBuildState() == BUILD_STATE.WAITING)
            {
                if (objParent.GetComponent<BaseBuildObject>().GetBuildTableInfo().iBuildingType == 6)
                {
                    Tutorial.instance.Push_Button( Tutorial.TUTORIAL_TYPE.W_MILITARY, false, 0 );
                }
            }
            else if (objParent.GetComponent<BaseBuildObject>().GetBuildState() == BUILD_STATE.PRODUCING &&
                     objParent.GetComponent<BaseBuildObject>().GetBuildTableInfo().iBuildingType == 3)
            {
                Tutorial.instance.Push_Button( Tutorial.TUTORIAL_TYPE.W_BUSINESS, false, 0 );
            }
        }
    }
   

    /// <summary>
    /// Main dispatch for a tapped building. Taps on a building whose progress flag is set are
    /// ignored. Construction steps come next, and all other states go to the handler for the
    /// building type.
    /// </summary>
    void BuildOnClick(GameObject objParent, bool UseGem)
    {
		if( objParent.GetComponent<BaseBuildObject>().GetDoProgressState() ){
			return;
		}
		
        // Unfinished buildings take the build-step path whatever their type, and UseGem is not
        // passed on.
        if (objParent.GetComponent<BaseBuildObject>().GetBuildState() == BUILD_STATE.BUILD_STEP1 ||
            objParent.GetComponent<BaseBuildObject>().GetBuildState() == BUILD_STATE.BUILD_STEP2 )
        {
            ProcessBuildStep(objParent);
			
			return;
        }
        else
        {
            // 17 is DECORATION, which gets no tap sound. Every other type plays it before
            // dispatch, even types with no case below.
            if (objParent.GetComponent<BaseBuildObject>().GetBuildTableInfo().iBuildingType != 17)
            {
                Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_TAPOBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
            }
            // Types without a case, such as ROADTILE, BATTLETENT or DECORATION, do nothing beyond
            // the sound.
            switch ((BUILD_TYPE)objParent.GetComponent<BaseBuildObject>().GetBuildTableInfo().iBuildingType)
            {
                case BUILD_TYPE.NONE:
                    break;

                case BUILD_TYPE.MAGETOWER:
                    ProcessMageTowerBuild(objParent, UseGem);
                    break;

                case BUILD_TYPE.POPULHOUSE:
                    ProcessPopulationBuild(objParent);
                    break;

                case BUILD_TYPE.CIRCLETOWER:
                    ProcessCircleTowerBuild(objParent, UseGem);
                    break;

                case BUILD_TYPE.BUSINESSBUILDING:
                    ProcessBusinessBuild(objParent, UseGem);
                    break;

                case BUILD_TYPE.FARMBUILDING:
                    ProcessFarmBuild(objParent, UseGem);
                    break;

                case BUILD_TYPE.MILITARYBUILDING:
                    ProcessArmyBuild(objParent, UseGem);
                    break;

                case BUILD_TYPE.TRAININGCENTER:
                    ProcessTrainingCenterBuild(objParent, UseGem);
                    break;
                case BUILD_TYPE.UPGRADECENTER:
                    // The upgrade center sends a packet here instead of calling
                    // ProcessUpgradeCenterBuild directly.
                    ComeInStrengthPacket.instance.ComeInStrengthPacketSendMessage(objParent);
                    break;


            }
        }
    }


    /// <summary>
    /// States other than PRODUCING and PRODUCE_COMPLETE do nothing for business buildings.
    /// </summary>
    void ProcessBusinessBuild(GameObject objParent, bool UseGem)
    {
        switch( objParent.GetComponent<BaseBuildObject>().GetBuildState() )
        {
            case BUILD_STATE.PRODUCING:
                // A gem tap during production only opens the USE_GEM_BUSINESS confirmation popup.
                // It never harvests directly.
                if (UseGem == true)
                {
                    Popup_UI_Controller.instance.Set_Popup_UseGem( Popup_UI_Controller.Popup_Mode_Style.USE_GEM_BUSINESS, objParent );
					GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.NORMAL_POPUP );
                }
                else
                {
                    // The info bar gets the elapsed time, the total time and the coin payout, and
                    // is keyed by the building's table id.
                    ProgressManager.instance.SetInfoSetting(objParent.GetComponent<BizObject>().GetPassTime(),
														objParent.GetComponent<BizObject>().GetTotalTime(), 
														objParent.GetComponent<BaseBuildObject>().GetBuildTableInfo().iGetCoin );

                    ProgressManager.instance.Create_Info_Stage_PrgressBar(objParent, ProgressManager.Bar_Type.BUSINESS_ING, objParent.GetComponent<BaseBuildObject>().GetBuildTableInfo().iID);

                    // The sound is chosen by table id. Only ids 2 and 6 to 13 have one, and other
                    // ids play nothing.
                    if (objParent.GetComponent<BaseBuildObject>().GetBuildTableInfo().iID == 6)
                        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_SAWMIL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
                    else if (objParent.GetComponent<BaseBuildObject>().GetBuildTableInfo().iID == 7)
                        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_BAKERY, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
                    else if (objParent.GetComponent<BaseBuildObject>().GetBuildTableInfo().iID == 8)
                        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_FRESHFISHDEALER, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
                    else if (objParent.GetComponent<BaseBuildObject>().GetBuildTableInfo().iID == 9)
                        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_ALLNIGHTPUB, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
                    else if (objParent.GetComponent<BaseBuildObject>().GetBuildTableInfo().iID == 10)
                        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_DRGONBUTCHER, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
                    else if (objParent.GetComponent<BaseBuildObject>().GetBuildTableInfo().iID == 11)
                        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_SWEETFRUITSHOP, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
                    else if (objParent.GetComponent<BaseBuildObject>().GetBuildTableInfo().iID == 12)
                        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_SPRINGANTIQUESHOP, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
                    else if (objParent.GetComponent<BaseBuildObject>().GetBuildTableInfo().iID == 13)
                        Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_HORRORLAND, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
					else if(objParent.GetComponent<BaseBuildObject> ().GetBuildTableInfo ().iID == 2)
						Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_GOLDEN_EGG, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
                }
                break;


            // The UseGem flag is forwarded, so it is reported in the end-produce packet.
            case BUILD_STATE.PRODUCE_COMPLETE:
                ProcessBizHarvest( objParent, UseGem );
                break;
        }
    }

    void ProcessCircleTowerBuild(GameObject objParent, bool UseGem)
    {
        switch (objParent.GetComponent<BaseBuildObject>().GetBuildState())
        {
            case BUILD_STATE.PRODUCING:
                // A gem tap on a producing crystal tower does nothing, because there is no gem
                // popup for this type.
                if (UseGem == false){
                    ProgressManager.instance.SetInfoSetting(objParent.GetComponent<CristalObject>().GetPassTime(), 
														objParent.GetComponent<CristalObject>().GetTotalTime(), 
														objParent.GetComponent<BaseBuildObject>().GetBuildTableInfo().iGetMana );
                    ProgressManager.instance.Create_Info_Stage_PrgressBar(objParent, ProgressManager.Bar_Type.CRISTAL_ING, objParent.GetComponent<BaseBuildObject>().GetBuildTableInfo().iID);
                }
                break;

            case BUILD_STATE.PRODUCE_COMPLETE:
                ProcessCircleTowerHarvest( objParent );
                break;
        }
    }

    /// <summary>
    /// A training center acts only in the WAITING state, by calling ProcessTrainOpen.
    /// </summary>
    private void ProcessTrainingCenterBuild(GameObject objParent, bool UseGem)
    {
        switch (objParent.GetComponent<BaseBuildObject>().GetBuildState())
        {
            case BUILD_STATE.WAITING:
                ProcessTrainOpen(objParent);
                break;
        }
    }

    private void ProcessTrainOpen(GameObject objParent)
    {
    }

    void ProcessFarmBuild(GameObject objParent, bool UseGem)
    {
        switch (objParent.GetComponent<BaseBuildObject>().GetBuildState())
        {
            case BUILD_STATE.PRODUCING:
                // A gem tap opens the USE_GEM_CORP confirmation popup. A normal tap shows the info
                // bar with the crop's image.
                if (UseGem == true)
                {
                    Popup_UI_Controller.instance.Set_Popup_UseGem(Popup_UI_Controller.Popup_Mode_Style.USE_GEM_CORP, objParent);
					GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.NORMAL_POPUP );
                }
                else
                {
                    ProgressManager.instance.SetInfoSetting( objParent.GetComponent<FarmObject>().GetPassTime() , 
														     objParent.GetComponent<FarmObject>().GetTotalTime(), 
														     objParent.GetComponent<BaseBuildObject>().GetBuildTableInfo().iGetCoin);
                    ProgressManager.instance.Create_Info_Stage_PrgressBar(objParent, ProgressManager.Bar_Type.PLANT_ING, objParent.GetComponent<FarmObject>().GetGrainTable().ImageIndex);
                }
                break;

            case BUILD_STATE.PRODUCE_COMPLETE:
                ProcessCropHarvest(objParent, UseGem);
                break;

            // An idle farm opens crop selection. Other states, including construction handled
            // earlier, fall to default.
            case BUILD_STATE.WAITING:
                ProcessFarmMake(objParent);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Registers the farm with ProduceManager, then opens out-menu bar 9 for this building's table
    /// id.
    /// </summary>
    void ProcessFarmMake(GameObject objParent)
    {
        ProduceManager .instance.SelectBuildObject( objParent );
		Game_Ui_Controller.instance.Set_Open_Out_Menu_Bar(9, objParent.GetComponent<BaseBuildObject>().GetBuildTableInfo().iID, null);

        if (Tutorial.instance.Tutorial_Mode_Flag() == true)
        {
            Tutorial.instance.Push_Button( Tutorial.TUTORIAL_TYPE.W_FARM , false , 0 );
        }

    }

    void ProcessArmyBuild(GameObject objParent, bool UseGem)
    {
        switch (objParent.GetComponent<BaseBuildObject>().GetBuildState())
        {
            case BUILD_STATE.PRODUCING:
                if (UseGem == true)
                {
                    Popup_UI_Controller.instance.Set_Popup_UseGem(Popup_UI_Controller.Popup_Mode_Style.USE_GEM_ARMY, objParent);
					GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.NORMAL_POPUP );
                }
                else
                {
                    // The third value passed is the unit's iProduceTime, where the business and
                    // farm bars pass a coin payout.
                    ProgressManager.instance.SetInfoSetting( objParent.GetComponent<ArmyObject>().GetPassTime() , 
														     objParent.GetComponent<ArmyObject>().GetTotalTime(), 
														     objParent.GetComponent<ArmyObject>().GetUnitTable().iProduceTime );
                    ProgressManager.instance.Create_Info_Stage_PrgressBar(objParent, ProgressManager.Bar_Type.MAKE_ARMY_ING, objParent.GetComponent<ArmyObject>().GetUnitTable().iID);
                    Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_BARRACKS, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
                }
                break;

            case BUILD_STATE.PRODUCE_COMPLETE:
                ProcessArmyHarvest(objParent, UseGem);
                break;

            case BUILD_STATE.WAITING:
                ProcessArmyMake(objParent);
                break;
        }
    }

    /// <summary>
    /// The game state changes and the soldier scroll frame opens only when
    /// Set_Open_Out_Menu_Bar(10, …) returns true. The tutorial push happens in either case.
    /// </summary>
    void ProcessArmyMake(GameObject objParent)
    {
        ProduceManager.instance.SelectBuildObject( objParent );
        bool ResultSet = Game_Ui_Controller.instance.Set_Open_Out_Menu_Bar(10, objParent.GetComponent<BaseBuildObject>().GetBuildTableInfo().iID, null);
        if( ResultSet == true ){
            GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_ARMY_PRODUCE_SELECT);
            Total_Scroll_Manager.instance.Create_Make_Soldier_Scroll_Frame(objParent.GetComponent<BaseBuildObject>().GetBuildTableInfo().iID, ArmyManager.instance.GetUnitSortFlag());
        }

        if (Tutorial.instance.Tutorial_Mode_Flag() == true)
        {
            Tutorial.instance.Push_Button( Tutorial.TUTORIAL_TYPE.W_MILITARY, false , 0);
        }
    }

    void ProcessMageTowerBuild(GameObject objParent, bool UseGem)
    {
        // UseGem is not used for the mage tower.
        ProcessMagicMake(objParent);
    }

    void ProcessMagicMake(GameObject objParent)
    {
        // Opens in-menu bar 11 and selects the tower only when the user's isAbleToSetSkill flag is
        // set. Otherwise it switches to NORMAL_POPUP and shows the SKILL_UP_OPEN_LOW_LEVEL notice.
        if( UserManager.instance.UserInfoValue.isAbleToSetSkill == true ){

            Game_Ui_Controller.instance.Set_Open_In_Menu_Bar(11);
            ProduceManager .instance.SelectBuildObject( objParent );

            if (Tutorial.instance.Tutorial_Mode_Flag() == true)
            {
                Tutorial.instance.Push_Button( Tutorial.TUTORIAL_TYPE.W_MAGETOWER, false , 0  );
            }
        }else{
            //you can't leveling up
            GameStateManager.instance.SetGameState( GameStateManager.GAME_STATE.NORMAL_POPUP );
            Popup_UI_Controller.instance.Set_Notice_Info( Popup_UI_Controller.Popup_Mode_Style.SKILL_UP_OPEN_LOW_LEVEL , 0  );
        }
    }



    public void ProcessUpgradeCenterBuild(GameObject objParent)
    {
        // Acts only when no upgrade center frame exists, so repeated calls while it is open change
        // nothing.
        if (UnitUpgradeManager.instance.GetUpgradeCenterFrame() == null)
        {
            ProduceManager.instance.SelectBuildObject(objParent);

            // Hides the surrounding bars and background and enters VIEW_UPGRADE_CENTER before the
            // equip list is filled and the frame opens.
            Game_Ui_Controller.instance.SetPushMenuBar(false);
            Game_Ui_Controller.instance.Alpha_BackGround_Button(false);

            Game_Ui_Controller.instance.MainBar_Down_Button();
            Game_Ui_Controller.instance.TopBar_Up_Button();
            Game_Ui_Controller.instance.LMainBar_Hide();
            GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.VIEW_UPGRADE_CENTER);

            Total_Scroll_Manager.instance.Setting_Unit_EquipList(ArmyManager.instance.GetUnitInfoEquipList());
            UnitUpgradeManager.instance.Set_Open_Upgrade_Center_Frame();

            // The upgrade type is set to HERO_UPGRADE after the frame has been opened.
            UnitUpgradeManager.instance.Set_Upgrade_Type(UnitUpgradeManager.UPGRADE_TYPE.HERO_UPGRADE);
        }
    }
}
