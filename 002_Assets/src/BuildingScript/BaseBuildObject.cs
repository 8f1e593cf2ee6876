/*
 * 맨앞에 필요한것을 로드. 그 다음에 지어지는 BBO.
	[Extra Animation Object Add Method]
	FindAnimationObject -> $(AnimationName) // Main Camera Find Animation Object 
	PlayAnimation -> $(ParticleAnimation and LegacyAnimation Play)
	StopAnimation -> $(ParticleAnimation and LegacyAnimation Stop) 
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Component attached to each building placed in the world. It keeps the building's table row,
/// client id and build state, plus the child objects that make up the building: the model, the
/// placement cursor, the grid image, the UI boxes and the hammer balloon. A building is set up in
/// one of two ways. Placing it from the menu goes through Building and then BuildCompelete. A
/// building described by server data goes through LoadBuilding. Both routes add a type-specific
/// component (BizObject, FarmObject, ArmyObject, CristalObject or MageTowerObject) and hand
/// production timing to it. SetBuildState starts or stops the per-building animations as the state
/// changes.
/// </summary>
public class BaseBuildObject : MonoBehaviour {
	   
    /// <summary>
    /// Child object found by name and cached on the first successful lookup. Because
    /// FindAnimationObject returns early once this is set, the first name that matched stays in use
    /// for the life of this building.
    /// </summary>
    private GameObject m_animationObject = null ; 		 

    //buildgrid
    private GameObject m_objBuild = null;
    /// <summary>
    /// Collision cursor, created from r_Corsor_Col in AddBuildParts for every size. It is shown and
    /// hidden together with m_objCorsor.
    /// </summary>
    private GameObject m_objCorsorCol = null;
    /// <summary>
    /// Size-dependent placement cursor. GetCorsorEnableBuild reads its BuildGridObject to decide
    /// whether the current spot can take the building.
    /// </summary>
    private GameObject m_objCorsor = null;
    /// <summary>
    /// Grid image, created by AddGrid only after the building is loaded or confirmed. SetBuildMove
    /// dereferences it without a check, so AddGrid must have run first.
    /// </summary>
    private GameObject m_objGrid = null;
    //UI
    private GameObject m_objHammerUI = null;
    /// <summary>
    /// Move box, created by AddMoveUI and destroyed by DeleteMoveUI when the building is fixed in
    /// place again.
    /// </summary>
    private GameObject m_objMoveUI = null;
    /// <summary>
    /// Confirm box shown while a new building is being placed. AddBuildUI creates it and
    /// BuildCompelete destroys it.
    /// </summary>
    private GameObject m_objBuildingUI = null;
    private GameObject m_objEditUI = null;
    private GameObject m_objEdit_OK_Button_UI = null;
    private GameObject m_objEdit_Cancel_Button_UI = null;
    private GameObject m_objEdit_Sell_Button_UI = null;
    private GameObject m_objEdit_Back_Button_UI = null;
    //BASE
    private long m_lBuildClientId = 0;
    /// <summary>
    /// Set on every LateUpdate frame in which the game state is not NORMAL. On the first NORMAL
    /// frame after that, ViewAllIcon re-shows the hammer balloon once and clears the flag.
    /// </summary>
    private bool m_bCheckExitMoveMode = false;
    /// <summary>
    /// Movement flag. SetBuildMove and SetBuildUnMove change it, and other scripts read it through
    /// GetMovebleObjectFlag.
    /// </summary>
    private bool m_bMovebleObject = false;
    //CoRoutine(Building Schedule)
    private bool m_bDoProgressState = false; 

    //buildState
    private NormalGameManager.BUILD_STATE m_eBuildState;
    //BuildRotate
    private Vector3 m_vBuildRocalRotate = new Vector3(30.0f,225.0f,0.0f);

    //working effect
    private GameObject m_objWorking_Effect;

    //Data
    private BuildTable m_stBuildTableInfo = new BuildTable();
	// Use this for initialization

    void  Awake()
    {
        // Awake resets the flags before any Building or LoadBuilding call. m_eBuildState is not
        // touched here, so it keeps the enum's default value until SetBuildState is first called.
        m_lBuildClientId = 0;
        m_bCheckExitMoveMode = false;
        m_bMovebleObject = false;
        m_bDoProgressState = false;
    }
    //최초 에니메이션을 필요로 하는 Object 렌더러를 불러온다.
    private void FindAnimationObject(string strAniObjectName)
    {
        // Once an object is cached, the name passed in is ignored. For example, if "ani_map" was
        // found first, a later call asking for "ani_1" still returns the "ani_map" object.
        if(m_animationObject)
            return;
        // The parameterless GetComponentsInChildren returns the root and its active children only.
        // The cached reference is therefore what lets PlayParticleAnimation turn a child back on
        // after StopParticleAnimation has deactivated it.
        Transform[] objChildArray = gameObject.GetComponentsInChildren<Transform>();
        foreach(Transform objChild in objChildArray)
        {
            // If several children share the name, the loop does not break, so the last match in
            // hierarchy order is the one kept.
            if(objChild.name == strAniObjectName)
            {
                m_animationObject = objChild.transform.gameObject;
            }
        }
    }
    private void PlayAnimation()
    {
        // The animation is chosen by the building's table ID. The two business points toggle the
        // "ani_map" child on and off, the second crystal tower plays the legacy Animation on
        // "ani_1", and every other ID does nothing.
        switch (m_stBuildTableInfo.iID)
        {
            case (int)E_BuildingIndex.E_BUILDINGINDEX_DBUSINESSKNIGHTPOINT_01:
            case (int)E_BuildingIndex.E_BUILDINGINDEX_DBUSINESSMAGEPOINT_01:
                PlayParticleAnimation("ani_map");
                break;
            case (int)E_BuildingIndex.E_BUILDINGINDEX_TOWERCRISTAL_02: 
                PlayTransAnimation("ani_1");
                break;            
        }
    }
    private void StopAnimation()
    {
         // Mirror of PlayAnimation. It must use the same ID-to-child mapping, otherwise the object
         // started there would not be the one stopped.
         switch (m_stBuildTableInfo.iID)
        {
            case (int)E_BuildingIndex.E_BUILDINGINDEX_DBUSINESSKNIGHTPOINT_01:
            case (int)E_BuildingIndex.E_BUILDINGINDEX_DBUSINESSMAGEPOINT_01:
                StopParticleAnimation("ani_map");
                break;
            case (int)E_BuildingIndex.E_BUILDINGINDEX_TOWERCRISTAL_02: 
                StopTransAnimaiton("ani_1");
                break;
         }
    }
    private void PlayTransAnimation(string strAniObjectName)
    {
        FindAnimationObject(strAniObjectName);
        if(m_animationObject)
        {
            // Uses the legacy Animation component through the .animation shortcut, so the "ani_1"
            // child must carry an Animation component.
            m_animationObject.animation.Play();
        }
    }
    private void StopTransAnimaiton(string strAniObjectName)
    {
        FindAnimationObject(strAniObjectName);
        if (m_animationObject)
        {
            m_animationObject.animation.Stop();
        }
    }
    private void PlayParticleAnimation(string strAniObjectName)
    {
        FindAnimationObject(strAniObjectName);
        if(m_animationObject)
        {
            // For particle-style buildings, playing consists only of activating the child, which
            // starts whatever effects it holds.
            m_animationObject.SetActive(true);
        }
    } 
    private void StopParticleAnimation(string strAniObjectName)
    {
        FindAnimationObject(strAniObjectName);
        if (m_animationObject)
        {
            m_animationObject.SetActive(false);
        }
    }
	// Update is called once per frame
	void LateUpdate () {
        // Runs after every Update in the frame, so the hammer balloon's visibility is re-evaluated
        // each frame from the global game state.
        IconUIViewProcess();       
    }
    private void IconUIViewProcess()
    {
        // Any game state other than NORMAL takes the hide path. Only NORMAL can bring the balloon
        // back.
        GameStateManager.GAME_STATE eGameState = GameStateManager.instance.GetGameState();
        switch (eGameState)
        {
            default:
                {
                    HideAllIcon();
                }
                break;
            case GameStateManager.GAME_STATE.NORMAL:
                {
                    ViewAllIcon();
                }
                break;
        }      
    }

    private void HideAllIcon()
    {
        // Setting this flag every frame while the game is outside NORMAL is what lets ViewAllIcon
        // restore the balloon exactly once after the return to NORMAL.
        m_bCheckExitMoveMode = true; 
        if (m_objHammerUI)
        {
            if (m_objHammerUI.activeSelf)
            {
                m_objHammerUI.SetActive(false);
            }
        }
    }
    private void ViewAllIcon()
    {
        // Without the flag, this method would call SetActive on every NORMAL frame. Because the
        // flag starts false, the balloon is not touched until a non-NORMAL state has first
        // occurred.
        if(m_bCheckExitMoveMode)
        {
            // Reads the build state through the first BaseBuildObject on this game object. Only
            // the two construction steps show the hammer balloon; finished buildings leave it
            // alone.
            switch (gameObject.GetComponent<BaseBuildObject>().GetBuildState())
            {
                case NormalGameManager.BUILD_STATE.BUILD_STEP1:
                case NormalGameManager.BUILD_STATE.BUILD_STEP2:
                    {
                        if (m_objHammerUI)
                        {
                            m_objHammerUI.SetActive(true);
                        }
                    }
                    break;
                default:
                    {
                        //Nothing to do.
                    }
                    break;
            }
            // Cleared whatever the state is, so a finished building does not re-check on later
            // NORMAL frames.
            m_bCheckExitMoveMode = false;
        }
    }
    public bool GetDoProgressState()
    {
        // True from the moment BuildStep starts a step until the matching coroutine finishes
        // swapping the model after GetBuildProcessTime.
        return m_bDoProgressState;
    }
    public void SetDoProgressState(bool bFlag)
    {
        m_bDoProgressState = bFlag;
    }
    
    //건물 Hide
    public void HideBuildObeject()
    {
        if (m_objBuild)
        {
            // Hides only the model. The cursor, grid and UI children keep their current state.
            m_objBuild.SetActive(false);
        }
    }
    //건물 View
    public void ViewBuildObject()
    {
        if (m_objBuild)
        {
            m_objBuild.SetActive(true);
        }
    }
    //커서 이미지 Hide
    public void HideCorsor()
    {
        // Both cursor parts are hidden together, because they are only meaningful while placing or
        // moving.
        if (m_objCorsorCol)
        {
            m_objCorsorCol.SetActive(false);
        }
        if (m_objCorsor)
        {
            m_objCorsor.SetActive(false);
        }
    }
    //GridImage 관련
    public void ViewGrid()
    {
        if (m_objGrid)
        {
            m_objGrid.SetActive(true);
        }
    }
    public void HideBuildingUI()
    {
        if (m_objBuildingUI)
        {
            // GameObject.gameObject returns the object itself, so this simply deactivates the box.
            m_objBuildingUI.gameObject.SetActive(false);
        }
    }
    public void DeleteBuildingUI()
    {
        if (m_objBuildingUI)
        {
            // Destroy takes effect at the end of the frame. After that the field still holds the
            // reference, but Unity's bool test treats it as false, so later checks skip it.
            Destroy(m_objBuildingUI);
        }
    }
    public void HideMoveUI()
    {
        if (m_objMoveUI)
        {
            m_objMoveUI.gameObject.SetActive(false);
        }
    }
    public void ViewMoveUI()
    {
        if (m_objMoveUI)
        {
            m_objMoveUI.gameObject.SetActive(true);
        }
    }
    public void DeleteMoveUI()
    {
        if (m_objMoveUI)
        {
            // Called by SetBuildUnMove. A later SetBuildMove creates a fresh box through
            // AddMoveUI.
            Destroy(m_objMoveUI);
        }
    }
    //BuildObject까지 불러온 시점에 타입별로 컴포넌트를 차등화 시켜넣는다.
    private void MakeObjectOnBuildType()
    {
        // Adds the type's component for a newly confirmed building. Types without a case here,
        // such as POPULHOUSE and DECORATION, get no extra component. This must run before any
        // GetComponent<BizObject/FarmObject/ArmyObject/CristalObject> call on this object.
        switch ((NormalGameManager.BUILD_TYPE)m_stBuildTableInfo.iBuildingType)
        {
            case NormalGameManager.BUILD_TYPE.BUSINESSBUILDING: SetBuildBusiness(); break;
            case NormalGameManager.BUILD_TYPE.FARMBUILDING: SetBuildFarm(); break;
            case NormalGameManager.BUILD_TYPE.MILITARYBUILDING:  SetBuildArmy();        break;
            case NormalGameManager.BUILD_TYPE.CIRCLETOWER: SetCristal(); break;
            case NormalGameManager.BUILD_TYPE.MAGETOWER: SetBuildMageTower(); break;
        }
    }
    //BuildObject까지 불러온 시점에 From Server Data로 타입별로 컴포넌트를 차등화 시켜넣는다.
    private void LoadObjectOnBuildType()
    {
        // Same type-to-component mapping, used by LoadBuilding. It has to run before
        // WaittinOnBuildType and LoadProduceOnBuildType, which call GetComponent on the added
        // component.
        switch ((NormalGameManager.BUILD_TYPE)m_stBuildTableInfo.iBuildingType)
        {
            case NormalGameManager.BUILD_TYPE.BUSINESSBUILDING: SetBuildBusiness(); break;
            case NormalGameManager.BUILD_TYPE.FARMBUILDING: SetBuildFarm(); break;
            case NormalGameManager.BUILD_TYPE.MILITARYBUILDING: SetBuildArmy(); break;
            case NormalGameManager.BUILD_TYPE.CIRCLETOWER: SetCristal(); break;
            case NormalGameManager.BUILD_TYPE.MAGETOWER: SetBuildMageTower(); break;
        }
    }
    //From Server Data
    public void LoadBuilding(BuildingManager.BuildingDto stBuildingPacketInfo, BuildTable stBuildTable)
    {       
        // The table row is stored first because every following step reads its building type, size
        // and ID.
        m_stBuildTableInfo = stBuildTable;
        m_lBuildClientId = stBuildingPacketInfo.iClientBuildingId;
        LoadObjectOnBuildType();
        AddBuildParts(m_stBuildTableInfo.iSize);        
        AddGrid(m_stBuildTableInfo.iSize);
        // The cursor parts are created and then hidden at once, so a loaded building starts fixed
        // in place. SetBuildMove turns them back on when the player moves it.
        HideCorsor();
           
        //if Build Complete is false -> build steped
        if (stBuildingPacketInfo.bBuildComplete == true)
        {
            // Completed building: the final model is instantiated at this object's position. The
            // fixed 30/225/0 rotation used here is replaced just below by the prefab's own local
            // rotation.
            m_objBuild = Instantiate(BuildResourceManager.instance.GetBuildResourceDynamic(stBuildTable.iID), transform.position, Quaternion.Euler(m_vBuildRocalRotate.x, m_vBuildRocalRotate.y, m_vBuildRocalRotate.z)) as GameObject;
            
            Vector3 vInitRotation = (BuildResourceManager.instance.GetBuildResourceDynamic(stBuildTable.iID)).transform.localRotation.eulerAngles;
            m_objBuild.transform.localRotation = Quaternion.Euler(vInitRotation);
            // Scale branch, reused in every model swap. A local scale x below 5 is multiplied on
            // all three axes by GetBuildScale; for example, scale 1 with a build scale of 0.5
            // gives 0.5. A larger x is treated as a UI sprite: its size becomes the atlas sprite's
            // outer width and height times the build scale, with z set to 1.
            if (m_objBuild.transform.localScale.x < 5.0f)
            {
                m_objBuild.transform.localScale = new Vector3(m_objBuild.transform.localScale.x * GlobalResourceManager.instance.GetBuildScale(),
                                                              m_objBuild.transform.localScale.y * GlobalResourceManager.instance.GetBuildScale(),
                                                              m_objBuild.transform.localScale.z * GlobalResourceManager.instance.GetBuildScale());
            }
            else
            {
                //ui 쪽은 다르게 scaling을 함. transform scale이 기존의 130배 정도에 위치함.
                m_objBuild.transform.localScale = new Vector3(m_objBuild.GetComponent<UISprite>().GetAtlasSprite().outer.width * GlobalResourceManager.instance.GetBuildScale(),
                                                              m_objBuild.GetComponent<UISprite>().GetAtlasSprite().outer.height * GlobalResourceManager.instance.GetBuildScale(),
                                                              1);
            }
            // Assigning transform.parent keeps the world scale just computed, so the local values
            // are adjusted by this object's own scale. With this object at scale 1 they stay
            // unchanged.
            m_objBuild.transform.parent = transform; 
            AddBuildAnimation(stBuildingPacketInfo.iStaticBuildingId);
            // Maps the server status to a client build state. WAIT also shows the army UI for
            // military buildings. PRODUCTION lets the type component decide the state from the
            // begin and end times. Any unknown status leaves m_eBuildState unchanged.
            switch ((BuildingManager.BUILDSERVERSTATE)stBuildingPacketInfo.iBuildingStatus)
            {
                case BuildingManager.BUILDSERVERSTATE.WAIT:
                    {
                        WaittinOnBuildType(m_stBuildTableInfo);
                        SetBuildState(NormalGameManager.BUILD_STATE.WAITING);
                    }
                    break;            
                case BuildingManager.BUILDSERVERSTATE.UPGRADE:
                    {
                        SetBuildState(NormalGameManager.BUILD_STATE.UPGREADING);
                    }
                    break;            
                case BuildingManager.BUILDSERVERSTATE.PRODUCTION:
                    {
                        SetBuildState(LoadProduceOnBuildType(stBuildingPacketInfo));
                    }
                    break;
                case BuildingManager.BUILDSERVERSTATE.BREAK:
                    {
                        // The break animation is added only when UserManager reports a non-zero
                        // node index. The BREAK state itself is set either way.
                        if (UserManager.instance.GetNowNodeIdx() != 0)
                        {
                            AddBuildBrakeAnimation();
                        }
                        SetBuildState(NormalGameManager.BUILD_STATE.BREAK);
                    }
                    break;
                default:
                    {
                        //Nothing to do.
                    }
                    break;
            }

            // A military building that is producing also gets the working effect. Its reference is
            // kept in m_objWorking_Effect so that Delete_Work_Effect can remove it later.
            if (m_eBuildState == NormalGameManager.BUILD_STATE.PRODUCING)
            {
                if (m_stBuildTableInfo.iBuildingType == (int)NormalGameManager.BUILD_TYPE.MILITARYBUILDING)
                {
                    GameObject objBuild_Work = Resources.Load("Prefab/Build/Ani_effect/Build_working") as GameObject;
                    // Instantiated near the origin and then parented. Its local position and
                    // rotation are copied from the prefab afterwards, so the effect ends up at the
                    // prefab's offset from this building.
                    GameObject objImg = Instantiate(objBuild_Work, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
                    objImg.transform.parent = transform;
                    objImg.transform.localPosition = objBuild_Work.gameObject.transform.localPosition;
                    objImg.transform.localRotation = objBuild_Work.gameObject.transform.localRotation;
                    objImg.transform.localScale = new Vector3(objBuild_Work.transform.localScale.x * GlobalResourceManager.instance.GetBuildScale(),
                                                                objBuild_Work.transform.localScale.y * GlobalResourceManager.instance.GetBuildScale(),
                                                                objBuild_Work.transform.localScale.z * GlobalResourceManager.instance.GetBuildScale());
                    m_objWorking_Effect = objImg;
                }
            }
            else if (m_eBuildState == NormalGameManager.BUILD_STATE.PRODUCE_COMPLETE)
            {
                StopAnimation();
            }

            {
                // Removes every child named "ani_shop" from a loaded completed model. The
                // Transform array is a snapshot, so destroying entries while iterating does not
                // disturb the loop.
                Transform[] objChildArray = m_objBuild.GetComponentsInChildren<Transform>();
                foreach (Transform objChild in objChildArray)
                {
                    if (objChild.name == "ani_shop")
                    {
                        Destroy(objChild.gameObject);
                    }
                }
            }
        }
        else
        {
            // Unfinished building: server step 0 maps to BUILD_STEP1 and step 1 to BUILD_STEP2.
            // Any other value creates no model and sets no state.
            switch (stBuildingPacketInfo.iBuildStep)
            {
                case 0: AddBuildStep(stBuildTable.iSize, NormalGameManager.BUILD_STATE.BUILD_STEP1); break;                    
                case 1: AddBuildStep(stBuildTable.iSize, NormalGameManager.BUILD_STATE.BUILD_STEP2); break;                    
            }
        }               
        // Both branches end here, so every loaded building is parented under the shared
        // world-build root.
        transform.parent = BuildResourceManager.instance.m_objWorldBuild.transform;

       
    }
    private void WaittinOnBuildType(BuildTable stBuildTable)
    {
        // Only military buildings react when a completed building loads in the waiting status:
        // ArmyObject shows its UI. Other types need nothing extra.
        NormalGameManager.BUILD_TYPE eBuildType = (NormalGameManager.BUILD_TYPE)stBuildTable.iBuildingType;        
        switch (eBuildType)
        {
            case NormalGameManager.BUILD_TYPE.MILITARYBUILDING:
            {
                gameObject.GetComponent<ArmyObject>().ViewArmyUI();
            }            
            break;
        }
    }

    // From Server Info
    private NormalGameManager.BUILD_STATE LoadProduceOnBuildType(BuildingManager.BuildingDto stBuildingPacketInfo)
    {
        // PRODUCING is the fallback for building types without a case, for example MAGETOWER. For
        // the listed types, the component's answer replaces it.
        NormalGameManager.BUILD_STATE eNowBuildState = NormalGameManager.BUILD_STATE.PRODUCING;
        switch ((NormalGameManager.BUILD_TYPE)m_stBuildTableInfo.iBuildingType)
        {
            case NormalGameManager.BUILD_TYPE.BUSINESSBUILDING:
                {
                    // The business component works out from the server begin and end times whether
                    // production is still running or already complete.
                    eNowBuildState = gameObject.GetComponent<BizObject>().StartProduce(stBuildingPacketInfo.iBuildingBeginTime,
                                                                                stBuildingPacketInfo.iBuildingEndTime);
                }
                break;
            case NormalGameManager.BUILD_TYPE.FARMBUILDING:
                {
                    // The farm component also needs the grain row named by the server's product ID
                    // to restore what is growing.
                    eNowBuildState = gameObject.GetComponent<FarmObject>().LoadProduce(TableManager.instance.GetGrainTableOnStaticId(stBuildingPacketInfo.iBuildingProductId),
                                                                                stBuildingPacketInfo.iBuildingBeginTime,
                                                                                stBuildingPacketInfo.iBuildingEndTime);
                }
                break;
            case NormalGameManager.BUILD_TYPE.MILITARYBUILDING:
                {
                    // The army component gets the unit row for the product ID. The null second
                    // argument is passed exactly as shown.
                    eNowBuildState = gameObject.GetComponent<ArmyObject>().LoadProduce(TableManager.instance.GetUnitTableOnStaticId(stBuildingPacketInfo.iBuildingProductId, null),
                                                                                stBuildingPacketInfo.iBuildingBeginTime,
                                                                                stBuildingPacketInfo.iBuildingEndTime);
                }
                break;
            case NormalGameManager.BUILD_TYPE.CIRCLETOWER:
                {
                    eNowBuildState = gameObject.GetComponent<CristalObject>().StartProduce(stBuildingPacketInfo.iBuildingBeginTime,
                                                                                stBuildingPacketInfo.iBuildingEndTime);
                }
                break;
        }
        return eNowBuildState;
    }
    //Mouse Up
    public void StartProduceOnBuildType(long lStartProduceTime, long lEndProduceTime)
    {
        // Called when production is started by player input. Only farms and military buildings are
        // handled; for any other type the state is unchanged.
        switch ((NormalGameManager.BUILD_TYPE)m_stBuildTableInfo.iBuildingType)
        {            
            case NormalGameManager.BUILD_TYPE.FARMBUILDING:
                {
                    SetBuildState(gameObject.GetComponent<FarmObject>().StartProduce(lStartProduceTime, lEndProduceTime));
                }
                break;
            case NormalGameManager.BUILD_TYPE.MILITARYBUILDING:
                {
                    SetBuildState(gameObject.GetComponent<ArmyObject>().StartProduce(lStartProduceTime, lEndProduceTime));                    
                }
                break;
        }
    }
    //Auto Build
    public void AutoStartProduceOnBuildType(long lStartProduceTime, long lEndProduceTime)
    {
        // Auto-start path. It handles only business buildings and circle towers, which restart
        // production without input, and stores the state their components return.
        switch ((NormalGameManager.BUILD_TYPE)m_stBuildTableInfo.iBuildingType)
        {
            case NormalGameManager.BUILD_TYPE.BUSINESSBUILDING:
                {
                    SetBuildState(gameObject.GetComponent<BizObject>().StartProduce(lStartProduceTime, lEndProduceTime));
                }
                break;
            case NormalGameManager.BUILD_TYPE.CIRCLETOWER:
                {
                    SetBuildState(gameObject.GetComponent<CristalObject>().StartProduce(lStartProduceTime, lEndProduceTime));
                }
                break;
        }       
        
    }
    //Build시에 Corsor Gradation 효과를 나타내기 위한 Return Func
    public bool GetCorsorEnableBuild()
    {
        // Returns false when no cursor exists, so the placement display treats the spot as
        // unbuildable.
        if (m_objCorsor)
        {
            return m_objCorsor.GetComponent<BuildGridObject>().GetEnableBuild();
        }
        return false;
    }
   

    //건물아이템 클릭후 그 오브젝트를 로딩
    // 메뉴 아이템 클릭후 오브젝트 실행부
    public void Building(GameObject objBuild, BuildTable stBuildTable)
    {        
        // Placement from the menu: stores the table row, then instantiates, rotates and scales the
        // model the same way LoadBuilding does. Grid and type component are not added here;
        // BuildCompelete adds them once the placement is confirmed.
        m_stBuildTableInfo = stBuildTable;
        m_objBuild = Instantiate(objBuild, transform.position, Quaternion.Euler(m_vBuildRocalRotate.x, m_vBuildRocalRotate.y, m_vBuildRocalRotate.z)) as GameObject;
        Vector3 vInitRotation = (objBuild).transform.localRotation.eulerAngles;       

        m_objBuild.transform.localRotation = Quaternion.Euler(vInitRotation);
        if (m_objBuild.transform.localScale.x < 5.0f)
        {
            m_objBuild.transform.localScale = new Vector3(m_objBuild.transform.localScale.x * GlobalResourceManager.instance.GetBuildScale(),
                                                          m_objBuild.transform.localScale.y * GlobalResourceManager.instance.GetBuildScale(),
                                                          m_objBuild.transform.localScale.z * GlobalResourceManager.instance.GetBuildScale());
        }
        else
        {      
            //ui 쪽은 다르게 scaling을 함. transform scale이 기존의 130배 정도에 위치함.
            m_objBuild.transform.localScale = new Vector3(m_objBuild.GetComponent<UISprite>().GetAtlasSprite().outer.width * GlobalResourceManager.instance.GetBuildScale(),
                                                          m_objBuild.GetComponent<UISprite>().GetAtlasSprite().outer.height * GlobalResourceManager.instance.GetBuildScale(),
                                                          1);
        }
        
        m_objBuild.transform.parent = transform;  
        // Cursor parts and the confirm box are added after the model is parented, so all of them
        // become children of this building.
        AddBuildParts(m_stBuildTableInfo.iSize);        
        AddBuildUI();
        
        // The newly added child renderers are re-sorted straight away so the building draws in the
        // right order during placement.
        SortManager.instance.SortingProcess();
    }

    //Object Size별로 생상주기, 건설Cancle 영역, Grid를 다르게 불러낸다.
    private void AddBuildParts(int iSize)
    {
        // Cursor prefab by footprint size: 1, 2 or 3 select the 1x1, 2x2 or 3x3 cursor.
        switch (iSize)
        {
            case 1: m_objCorsor = Instantiate(BuildResourceManager.instance.r_Corsor_11, transform.position, Quaternion.Euler(0, 0, 0.0001f)) as GameObject; break;
            case 2: m_objCorsor = Instantiate(BuildResourceManager.instance.r_Corsor_22, transform.position, Quaternion.Euler(0, 0, 0.0001f)) as GameObject; break;            
            case 3: m_objCorsor = Instantiate(BuildResourceManager.instance.r_Corsor_33, transform.position, Quaternion.Euler(0, 0, 0.0001f)) as GameObject; break;            
        }
        m_objCorsor.transform.parent = transform;

        // The collision cursor does not depend on size and is created for every building.
        m_objCorsorCol = Instantiate(BuildResourceManager.instance.r_Corsor_Col, transform.position, Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
        m_objCorsorCol.transform.parent = transform;

    }

    private void AddBuildUI()
    {
        Vector3 vShopPos = transform.position;
        // Created with the same 30/225/0 rotation as the building models.
        m_objBuildingUI = Instantiate(BuildResourceManager.instance.r_Building_Box, vShopPos, Quaternion.Euler(30, 225, 0f)) as GameObject;
        m_objBuildingUI.transform.parent = transform;
        // After parenting, the prefab's local scale is reassigned, so the box uses the prefab's
        // scale relative to this building rather than keeping its world scale.
        m_objBuildingUI.transform.localScale = BuildResourceManager.instance.r_Building_Box.gameObject.transform.localScale;

        // The tutorial arrow is attached to the OK button only when tutorial mode is on and the
        // current tutorial step is MAKE_BUTTON.
        if (Tutorial.instance.Tutorial_Mode_Flag() == true)
        {
            if (Tutorial.instance.Get_Now_Button_Name() == Tutorial.instance.Get_Enum_String(Tutorial.TUTORIAL_TYPE.MAKE_BUTTON))
            {
                Transform[] objChildArray = m_objBuildingUI.GetComponentsInChildren<Transform>();
                foreach (Transform objChild in objChildArray)
                {
                    if (objChild.name == "Edit_Ok_Button")
                    {
                        Tutorial.instance.Create_Arrow(objChild.gameObject);
                    }
                }
            }
        }
    }
    //건물이동시 Change Move UI View Function
    public void AddMoveUI()
    {
        Vector3 vShopPos = transform.position;
        m_objMoveUI = Instantiate(BuildResourceManager.instance.r_Move_Box, vShopPos, Quaternion.Euler(30, 225, 0f)) as GameObject;
        m_objMoveUI.transform.parent = transform;
        // Same parenting and rescaling as the confirm box in AddBuildUI.
        m_objMoveUI.transform.localScale = BuildResourceManager.instance.r_Move_Box.gameObject.transform.localScale;

        //Break 상태일 경우 Tutorial - Break Information
        if (transform.gameObject.GetComponent<BaseBuildObject>().GetBuildState() == NormalGameManager.BUILD_STATE.BREAK)
        {
            Transform[] objChildArray = m_objMoveUI.GetComponentsInChildren<Transform>();
            foreach (Transform objChild in objChildArray)
            {
                if (objChild.name == "Edit_Sell_Button")
                {
                    Tutorial.instance.Create_Arrow(objChild.gameObject);
                }
            }
        }
    }
    //이동하지 못하게 한다.
    public void SetBuildUnMove()
    {
        // Reverses SetBuildMove: movement flag off, cursors hidden, grid back on and move box
        // destroyed.
        m_bMovebleObject = false;
        HideCorsor();
        ViewGrid();
        DeleteMoveUI();
    }
    //이동하게 한다.
    public void SetBuildMove()
    {
        m_bMovebleObject = true;
        // Order requirement: the grid and both cursors must already exist. They come from AddGrid
        // and AddBuildParts in LoadBuilding or BuildCompelete.
        m_objGrid.SetActiveRecursively(false);
        m_objCorsor.SetActiveRecursively(true);
        m_objCorsorCol.SetActiveRecursively(true);
        if (Tutorial.instance.Tutorial_Mode_Flag() == true)
        {
            // Any tutorial arrow is removed first. AddMoveUI below may then create a new one on
            // the sell button for broken buildings.
            Tutorial.instance.Delete_Arrow();
        }
        AddMoveUI();
    }
    //Get Move Flag
    public bool GetMovebleObjectFlag()
    {
        return m_bMovebleObject;
    }
    //GridSize별로 다른 Grid 이미지를 불러옴
    private void AddGrid(int iGridSize)
    {
        // Grid prefab by footprint size 1, 2 or 3, mirroring the cursor choice in AddBuildParts.
        switch (iGridSize)
        {
            case 1: m_objGrid = Instantiate(BuildResourceManager.instance.r_Grid_11, transform.position, Quaternion.Euler(0, 0, 0.0001f)) as GameObject; break;
            case 2: m_objGrid = Instantiate(BuildResourceManager.instance.r_Grid_22, transform.position, Quaternion.Euler(0, 0, 0.0001f)) as GameObject; break;            
            case 3: m_objGrid = Instantiate(BuildResourceManager.instance.r_Grid_33, transform.position, Quaternion.Euler(0, 0, 0.0001f)) as GameObject; break;
        }
        m_objGrid.transform.parent = transform;
    }
    //건설 모드
    private void AddBuildStep(int iGridSize, NormalGameManager.BUILD_STATE eBuildState)
    {
        // Scaffolding model for a construction step. Sizes 2 and 3 both instantiate
        // r_BuildStep1_22 or r_BuildStep2_22, depending on the step.
        switch (iGridSize)
        {            
            case 2:
                {
                    if (eBuildState == NormalGameManager.BUILD_STATE.BUILD_STEP1)
                    {
                        m_objBuild = Instantiate(BuildResourceManager.instance.r_BuildStep1_22, transform.position, Quaternion.Euler(m_vBuildRocalRotate.x, m_vBuildRocalRotate.y, m_vBuildRocalRotate.z)) as GameObject;
                    }
                    else if (eBuildState == NormalGameManager.BUILD_STATE.BUILD_STEP2)
                    {
                        m_objBuild = Instantiate(BuildResourceManager.instance.r_BuildStep2_22, transform.position, Quaternion.Euler(m_vBuildRocalRotate.x, m_vBuildRocalRotate.y, m_vBuildRocalRotate.z)) as GameObject;                        
                    }
                }                
                break;            
            case 3:
                {
                    if (eBuildState == NormalGameManager.BUILD_STATE.BUILD_STEP1)
                    {
                        m_objBuild = Instantiate(BuildResourceManager.instance.r_BuildStep1_22, transform.position, Quaternion.Euler(m_vBuildRocalRotate.x, m_vBuildRocalRotate.y, m_vBuildRocalRotate.z)) as GameObject;
                    }
                    else if (eBuildState == NormalGameManager.BUILD_STATE.BUILD_STEP2)
                    {
                        m_objBuild = Instantiate(BuildResourceManager.instance.r_BuildStep2_22, transform.position, Quaternion.Euler(m_vBuildRocalRotate.x, m_vBuildRocalRotate.y, m_vBuildRocalRotate.z)) as GameObject;
                    }
                }
				break;
        }
        // The rotation is taken from the step prefab itself, replacing the fixed 30/225/0 rotation
        // used to instantiate it.
        if (eBuildState == NormalGameManager.BUILD_STATE.BUILD_STEP1)
        {
            Vector3 vInitRotation = (BuildResourceManager.instance.r_BuildStep1_22.transform.localRotation).eulerAngles;
            m_objBuild.transform.localRotation = Quaternion.Euler(vInitRotation);
        }
        else if (eBuildState == NormalGameManager.BUILD_STATE.BUILD_STEP2)
        {
            Vector3 vInitRotation = (BuildResourceManager.instance.r_BuildStep2_22.transform.localRotation).eulerAngles;
            m_objBuild.transform.localRotation = Quaternion.Euler(vInitRotation);
        }
        if (m_objBuild.transform.localScale.x < 5.0f)
        {
            m_objBuild.transform.localScale = new Vector3(m_objBuild.transform.localScale.x * GlobalResourceManager.instance.GetBuildScale(),
                                                          m_objBuild.transform.localScale.y * GlobalResourceManager.instance.GetBuildScale(),
                                                          m_objBuild.transform.localScale.z * GlobalResourceManager.instance.GetBuildScale());
        }
        else
        {
            //ui 쪽은 다르게 scaling을 함. transform scale이 기존의 130배 정도에 위치함.
            m_objBuild.transform.localScale = new Vector3(m_objBuild.GetComponent<UISprite>().GetAtlasSprite().outer.width * GlobalResourceManager.instance.GetBuildScale(),
                                                          m_objBuild.GetComponent<UISprite>().GetAtlasSprite().outer.height * GlobalResourceManager.instance.GetBuildScale(),
                                                          1);
        }
        m_objBuild.transform.parent = transform;        

        // The hammer balloon is placed 0.5 units above the building.
        Vector3 vHammerUIPos = transform.position;
        vHammerUIPos.y += 0.5f;
        m_objHammerUI = Instantiate(BuildResourceManager.instance.r_Balloon_Default, vHammerUIPos, Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
        m_objHammerUI.transform.parent = transform;
        Transform[] objChildArray = m_objHammerUI.GetComponentsInChildren<Transform>();
        foreach (Transform objChild in objChildArray)
        {
            // The "_icon" child receives the hammer image loaded from Resources, with its local
            // transform copied from that prefab. The "_number" child is hidden, so the balloon
            // shows only the hammer.
            if (objChild.name == "_icon")
            {
                GameObject objUIImg = Resources.Load("Prefab/UI_Card_(Balloon)/(balloon)/balloon_Hammer") as GameObject;
                GameObject objImg = Instantiate(objUIImg, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
                objImg.transform.parent = objChild.gameObject.transform;
                objImg.transform.localPosition = objUIImg.gameObject.transform.localPosition;
                objImg.transform.localRotation = objUIImg.gameObject.transform.localRotation;
                objImg.transform.localScale = objUIImg.gameObject.transform.localScale;
            }
            if (objChild.name == "_number")
            {
                objChild.gameObject.SetActive(false);
            }
        }
        
        // The state is set last, after the model and balloon exist. LateUpdate then shows the
        // balloon for BUILD_STEP1 and BUILD_STEP2.
        SetBuildState(eBuildState);        
    }

    /// <summary>
    /// Confirms a placed building. It removes the confirm box, adds the type component, hides the
    /// cursor and records the client id. Then it either finishes at once or starts the two-step
    /// construction.
    /// </summary>
    public void BuildCompelete(long lClientTempId)
    {
        if (m_objBuildingUI)
        {
            Destroy(m_objBuildingUI);
        }        
        // Adds the type component. Later calls such as StartProduceOnBuildType and
        // WaittinOnBuildType call GetComponent on it and would fail without it.
        MakeObjectOnBuildType(); //이걸 불러주지 않으니 코드가 마비됬음..
        HideCorsor();  
        m_lBuildClientId = lClientTempId;    
        
        // When iBuildCompleteStep is 0, the building is complete at once: grid, completion
        // counters, then WAITING. Any other value replaces the model with step-1 scaffolding.
        if(m_stBuildTableInfo.iBuildCompleteStep ==0 )
        {
                AddBuildAnimation(m_stBuildTableInfo.iID);
                AddGrid(m_stBuildTableInfo.iSize);
                AddBuildCompleteEvent();
                SetBuildState(NormalGameManager.BUILD_STATE.WAITING);
        }
           else
            {
                m_objCorsor.SetActive(false);
                // The placement model is destroyed here, and AddBuildStep then assigns the
                // scaffolding model to m_objBuild.
                Destroy(m_objBuild);
                
                AddGrid(m_stBuildTableInfo.iSize);
                AddBuildStep(m_stBuildTableInfo.iSize, NormalGameManager.BUILD_STATE.BUILD_STEP1);
                // On the staged path, these counters are updated when construction starts. Farms
                // and circle towers are counted by AddBuildCompleteEvent when step two finishes.
                switch((NormalGameManager.BUILD_TYPE)m_stBuildTableInfo.iBuildingType)
                {
                    case NormalGameManager.BUILD_TYPE.BUSINESSBUILDING:
                        Game_Ui_Controller.instance.SetPlusBusiness();
                        Game_Ui_Controller.instance.CheckBusiness(m_stBuildTableInfo.iID);
                        break;
                    case NormalGameManager.BUILD_TYPE.POPULHOUSE:
                        Game_Ui_Controller.instance.SetPlusPopul();
                        Game_Ui_Controller.instance.CheckPopul(m_stBuildTableInfo.iID);
                        break;
                    case NormalGameManager.BUILD_TYPE.DECORATION:
                        Game_Ui_Controller.instance.CheckDeco(m_stBuildTableInfo.iID);
                        break;   
                    case NormalGameManager.BUILD_TYPE.MILITARYBUILDING:
                        Game_Ui_Controller.instance.CheckMilitary(m_stBuildTableInfo.iID);
                        break;
                }
                // For buildings limited to one copy, placement mode is left at once and the main
                // and top bars are restored.
                if (m_stBuildTableInfo.iBuildMaxCount == 1)
                {
                    BuildingManager.instance.SetBuildCancleNoCorsor();
                    Game_Ui_Controller.instance.Build_Mode_Cancel();
                    Game_Ui_Controller.instance.MainBar_Up_Button();
                    Game_Ui_Controller.instance.LMainBar_View();
                    Game_Ui_Controller.instance.TopBar_Down_Button();
                }
            }

    }
    private void AddBuildAnimation(int iStaticBuildId)
    {
    }
    public void AddBuildBrakeAnimation()
    {
        // The break animation is instantiated at the model's position, so m_objBuild must already
        // exist. LoadBuilding calls this only after creating the model.
        GameObject objImg = Instantiate(BuildResourceManager.instance.r_objAniBrake, m_objBuild.transform.position, Quaternion.Euler(new Vector3(330, 45, 0))) as GameObject;
        objImg.transform.parent = transform;
    }

    public NormalGameManager.BUILD_STATE GetBuildState()
    {
        return m_eBuildState;
    }
    public void SetBuildState(NormalGameManager.BUILD_STATE eBuildState)
    {        
        // Side effects come before the new value is stored. PRODUCE_COMPLETE stops the ID-specific
        // animation and PRODUCING starts it; for example, a business point that enters PRODUCING
        // activates its "ani_map" child. Other states are only stored.
        switch (eBuildState)
        {
            case NormalGameManager.BUILD_STATE.PRODUCE_COMPLETE: StopAnimation(); break;
            case NormalGameManager.BUILD_STATE.PRODUCING: PlayAnimation(); break;
        }
        m_eBuildState = eBuildState;
    }
	
	/// <summary>
	/// Works on any building object passed in, not necessarily this one. With flag true, each
	/// "ani_work" child is handled according to that object's build state. With flag false, every
	/// "OnOff" child is turned off.
	/// </summary>
	public void	Building_Effect_Animation(GameObject obj,bool flag)
	{			
		if(flag)
		{
			Transform[] objChildArray = obj.GetComponentsInChildren<Transform>();
			foreach(Transform objChild in objChildArray)
			{
				if(objChild.name == "ani_work")
				{
					// For PRODUCING, the parent of "ani_work" is switched on. For WAITING and
					// PRODUCE_COMPLETE, the "ani_work" object itself is switched off. Other states
					// change nothing.
					switch(obj.GetComponent<BaseBuildObject>().GetBuildState())
					{
						case NormalGameManager.BUILD_STATE.PRODUCING:
						objChild.transform.parent.gameObject.SetActive(true);
						break;
						
						case NormalGameManager.BUILD_STATE.WAITING:
						case NormalGameManager.BUILD_STATE.PRODUCE_COMPLETE:
						objChild.gameObject.SetActive(false);
					
						break;
					}
				}
			}
		}
		else
		{
			Transform[] objChildArray = obj.GetComponentsInChildren<Transform>();
			foreach(Transform objChild in objChildArray)
			{
				if(objChild.name == "OnOff")
				{
					objChild.gameObject.SetActive(false);
				}
			}
		}		
	}
	
    //건물의 고유 id retun
    public long GetClientBuildId()
    {
        return m_lBuildClientId;
    }
    //해당 건물의 테이블 정보 리턴
    public BuildTable GetBuildTableInfo()
    {
        return m_stBuildTableInfo;
    }


    //건설완료(Build1,2)
    public void BuildStep()
    {
        // Advances construction: BUILD_STEP1 goes to BUILD_STEP2 and BUILD_STEP2 goes to WAITING.
        // The state changes immediately, while the model swap waits in a coroutine; any other
        // state does nothing. Because the state has already moved on, calling again during the
        // wait advances from the new state.
        if (m_eBuildState == NormalGameManager.BUILD_STATE.BUILD_STEP1)
        {
            m_bDoProgressState = true;
            SetBuildState(NormalGameManager.BUILD_STATE.BUILD_STEP2);            
            OneBuildStep();                                            
        }
        else if(m_eBuildState == NormalGameManager.BUILD_STATE.BUILD_STEP2)
        {
            m_bDoProgressState = true;
            SetBuildState(NormalGameManager.BUILD_STATE.WAITING);            
            TwoBuildStep();                                            
        }
    }

    private void OneBuildStep()
    {
        StartCoroutine(OneBuildStepSchedule());
    }
    /// <summary>
    /// Step one finishes here. The hammer balloon is removed, and after GetBuildProcessTime seconds
    /// the model is replaced by step-2 scaffolding and a new hammer balloon is created. The
    /// progress flag is then cleared.
    /// </summary>
    IEnumerator OneBuildStepSchedule()
    {
        //Build Effect OR ETC
        m_objHammerUI.transform.parent = null; 
        Destroy(m_objHammerUI);
        yield return new WaitForSeconds(NormalGameManager.instance.GetBuildProcessTime());
        m_objBuild.transform.parent = null;
        Destroy(m_objBuild);

        Vector3 Hammer_Pos = transform.position;
        Hammer_Pos.y += 0.5f;
        m_objHammerUI = Instantiate(BuildResourceManager.instance.r_Balloon_Default, Hammer_Pos, Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
        m_objHammerUI.transform.parent = transform;
        Transform[] objChildArray = m_objHammerUI.GetComponentsInChildren<Transform>();
        foreach (Transform objChild in objChildArray)
        {
            if (objChild.name == "_icon")
            {
                GameObject objUIImg = Resources.Load("Prefab/UI_Card_(Balloon)/(balloon)/balloon_Hammer") as GameObject;
                GameObject objImg = Instantiate(objUIImg, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
                objImg.transform.parent = objChild.gameObject.transform;
                objImg.transform.localPosition = objUIImg.gameObject.transform.localPosition;
                objImg.transform.localRotation = objUIImg.gameObject.transform.localRotation;
                objImg.transform.localScale = objUIImg.gameObject.transform.localScale;
            }
            if (objChild.name == "_number")
            {
                objChild.gameObject.SetActive(false);
            }
        }

        // Sizes 2 and 3 both use r_BuildStep2_22, matching AddBuildStep.
        switch (m_stBuildTableInfo.iSize)
        {            
            case 2: m_objBuild = Instantiate(BuildResourceManager.instance.r_BuildStep2_22, transform.position, Quaternion.Euler(m_vBuildRocalRotate.x, m_vBuildRocalRotate.y, m_vBuildRocalRotate.z)) as GameObject; break;            
            case 3: m_objBuild = Instantiate(BuildResourceManager.instance.r_BuildStep2_22, transform.position, Quaternion.Euler(m_vBuildRocalRotate.x, m_vBuildRocalRotate.y, m_vBuildRocalRotate.z)) as GameObject; break;            
        }                       
        Vector3 vInitRotation = (BuildResourceManager.instance.r_BuildStep2_22.transform.localRotation).eulerAngles;         
        m_objBuild.transform.localRotation = Quaternion.Euler(vInitRotation);

        if (m_objBuild.transform.localScale.x < 5.0f)
        {
            m_objBuild.transform.localScale = new Vector3(m_objBuild.transform.localScale.x * GlobalResourceManager.instance.GetBuildScale(),
                                                          m_objBuild.transform.localScale.y * GlobalResourceManager.instance.GetBuildScale(),
                                                          m_objBuild.transform.localScale.z * GlobalResourceManager.instance.GetBuildScale());
        }
        else
        {
            //ui 쪽은 다르게 scaling을 함. transform scale이 기존의 130배 정도에 위치함.
            m_objBuild.transform.localScale = new Vector3(m_objBuild.GetComponent<UISprite>().GetAtlasSprite().outer.width * GlobalResourceManager.instance.GetBuildScale(),
                                                          m_objBuild.GetComponent<UISprite>().GetAtlasSprite().outer.height * GlobalResourceManager.instance.GetBuildScale(),
                                                          1);
        }
        m_objBuild.transform.parent = transform;
        
        // Cleared only after the new model is in place, so GetDoProgressState stays true for the
        // whole swap.
        m_bDoProgressState = false;
    }


    private void TwoBuildStep()
    {
        StartCoroutine(TwoBuildStepSchedule());
    }
    /// <summary>
    /// Step two finishes here. After the wait, the final model replaces the scaffolding and the
    /// completion actions run: army UI, counters, sound, and a finish effect that removes itself
    /// after 3.5 seconds.
    /// </summary>
    IEnumerator TwoBuildStepSchedule()
    {
        //Build Effect OR ETC
        if (m_objHammerUI)
        {
            Destroy(m_objHammerUI);
        }
        yield return new WaitForSeconds(NormalGameManager.instance.GetBuildProcessTime());
        m_objBuild.transform.parent = null;
        Destroy(m_objBuild);
		
        // The final prefab is looked up by table ID, the same lookup LoadBuilding uses for
        // completed buildings.
        m_objBuild = Instantiate(BuildResourceManager.instance.GetBuildResourceDynamic(m_stBuildTableInfo.iID), transform.position, Quaternion.Euler(m_vBuildRocalRotate.x, m_vBuildRocalRotate.y, m_vBuildRocalRotate.z)) as GameObject;
        Vector3 vInitRotation = (BuildResourceManager.instance.GetBuildResourceDynamic(m_stBuildTableInfo.iID)).transform.localRotation.eulerAngles;   
        m_objBuild.transform.localRotation = Quaternion.Euler(vInitRotation);

        if (m_objBuild.transform.localScale.x < 5.0f)
        {
            m_objBuild.transform.localScale = new Vector3(m_objBuild.transform.localScale.x * GlobalResourceManager.instance.GetBuildScale(),
                                                          m_objBuild.transform.localScale.y * GlobalResourceManager.instance.GetBuildScale(),
                                                          m_objBuild.transform.localScale.z * GlobalResourceManager.instance.GetBuildScale());
        }
        else
        {
            //ui 쪽은 다르게 scaling을 함. transform scale이 기존의 130배 정도에 위치함.
            m_objBuild.transform.localScale = new Vector3(m_objBuild.GetComponent<UISprite>().GetAtlasSprite().outer.width * GlobalResourceManager.instance.GetBuildScale(),
                                                          m_objBuild.GetComponent<UISprite>().GetAtlasSprite().outer.height * GlobalResourceManager.instance.GetBuildScale(),
                                                          1);
        }
        m_objBuild.transform.parent = transform;                
        m_bDoProgressState = false;


        if (m_stBuildTableInfo.iBuildingType == (int)NormalGameManager.BUILD_TYPE.MILITARYBUILDING)
        {
            // Military buildings show their army UI on completion, as they do when loaded in the
            // waiting status.
            gameObject.GetComponent<ArmyObject>().ViewArmyUI();
        }
        AddBuildAnimation(m_stBuildTableInfo.iID);

        // Counters and quest refresh run at the end of construction, matching the
        // instant-completion path in BuildCompelete.
        AddBuildCompleteEvent();
		
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.PLAY_BUILDCOMPLETE, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);

        //Move to Animation
        GameObject Finish_Effect = Resources.Load("Prefab/Build/Ani_effect/Build_finish") as GameObject;
        GameObject objImg = Instantiate(Finish_Effect, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
        objImg.transform.parent = transform;
        objImg.transform.localPosition = Finish_Effect.gameObject.transform.localPosition;
        objImg.transform.localRotation = Finish_Effect.gameObject.transform.localRotation;
        // The finish effect uses a fixed scale of 0.01 and is not multiplied by GetBuildScale.
        objImg.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
        // Destroy with a delay schedules removal 3.5 seconds later, so nothing has to keep the
        // effect's reference.
        Destroy(objImg, 3.5f);
    }


    //타입에 따른 컴포넌트 추가.
    private void SetBuildBusiness()
    {
        // Each call adds a new component. If the type setup ran twice, GetComponent would return
        // the first one, and the second would sit unused.
        gameObject.AddComponent("BizObject");
    }
    private void SetBuildFarm()
    {
        gameObject.AddComponent("FarmObject");
    }
    private void SetBuildArmy()
    {
        gameObject.AddComponent("ArmyObject");
    }
    private void SetCristal()
    {
        gameObject.AddComponent("CristalObject");
    }
    private void SetBuildMageTower()
    {
        gameObject.AddComponent("MageTowerObject");
        // The mage tower is also registered with NormalGameManager, and it is the only type that
        // registers.
        NormalGameManager.instance.AddMageTower(gameObject);
    }
    /// <summary>
    /// Called when production ends. Business buildings and circle towers restart at once with the
    /// new times, farms and military buildings return to WAITING, and any other type is unchanged.
    /// </summary>
    public void EndProduceOnBuildType(long lStartProduceTime, long lEndProduceTime)
    {
        switch ((NormalGameManager.BUILD_TYPE)m_stBuildTableInfo.iBuildingType)
        {
            case NormalGameManager.BUILD_TYPE.BUSINESSBUILDING:
                {
                    SetBuildState(gameObject.GetComponent<BizObject>().StartProduce(lStartProduceTime, lEndProduceTime));
                }
                break;
            case NormalGameManager.BUILD_TYPE.CIRCLETOWER:
                {
                    SetBuildState(gameObject.GetComponent<CristalObject>().StartProduce(lStartProduceTime, lEndProduceTime));
                }
                break;
            case NormalGameManager.BUILD_TYPE.FARMBUILDING:
            case NormalGameManager.BUILD_TYPE.MILITARYBUILDING:
                {
					SetBuildState(NormalGameManager.BUILD_STATE.WAITING);
                }
                break;
        }
    }
    public void AddBuildCompleteEvent()
    {
        // Completion updates the UI counters for the building type. Military buildings have no
        // case here. The quest list is refreshed only while the game is in the NORMAL state.
        switch((NormalGameManager.BUILD_TYPE)m_stBuildTableInfo.iBuildingType)
        {
            case NormalGameManager.BUILD_TYPE.POPULHOUSE:
                // Houses raise the maximum population by the table's iPH_Popul value.
                Game_Ui_Controller.instance.SetPlusMaxHuman(m_stBuildTableInfo.iPH_Popul);               
                break;
            case NormalGameManager.BUILD_TYPE.FARMBUILDING:
                Game_Ui_Controller.instance.SetPlusFarm();
                Game_Ui_Controller.instance.CheckFarm();
                break;
            case NormalGameManager.BUILD_TYPE.BUSINESSBUILDING:
                Game_Ui_Controller.instance.SetPlusBusiness();
                Game_Ui_Controller.instance.CheckBusiness(m_stBuildTableInfo.iID);
                break;
            case NormalGameManager.BUILD_TYPE.CIRCLETOWER:
                Game_Ui_Controller.instance.SetPlusCircle();
                Game_Ui_Controller.instance.CheckCircle(m_stBuildTableInfo.iID);
                break;
            case NormalGameManager.BUILD_TYPE.DECORATION:
                Game_Ui_Controller.instance.CheckDeco(m_stBuildTableInfo.iID);
                break;            
        }
        if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.NORMAL)
        {
            Game_Ui_Controller.instance.RefreshQuest();
        }

    }


    public void Playing_Wark()
    {
        // Activates every active child named "ani_work". Military buildings additionally get a new
        // working effect.
        Transform[] objChildArray = transform.gameObject.GetComponentsInChildren<Transform>();
        foreach(Transform objChild in objChildArray)
        {
            if(objChild.name == "ani_work")
            {
                objChild.gameObject.SetActive(true);
            }
        }
        if (m_stBuildTableInfo.iBuildingType == (int)NormalGameManager.BUILD_TYPE.MILITARYBUILDING)
        {
            GameObject objBuild_Work = Resources.Load("Prefab/Build/Ani_effect/Build_working") as GameObject;
            GameObject objImg = Instantiate(objBuild_Work, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f)) as GameObject;
            objImg.transform.parent = transform;
            objImg.transform.localPosition = objBuild_Work.gameObject.transform.localPosition;
            objImg.transform.localRotation = objBuild_Work.gameObject.transform.localRotation;
            objImg.transform.localScale = new Vector3(objBuild_Work.transform.localScale.x * GlobalResourceManager.instance.GetBuildScale(),
                                                        objBuild_Work.transform.localScale.y * GlobalResourceManager.instance.GetBuildScale(),
                                                        objBuild_Work.transform.localScale.z * GlobalResourceManager.instance.GetBuildScale());
            // Each call overwrites this reference. Delete_Work_Effect therefore removes only the
            // effect created most recently.
            m_objWorking_Effect = objImg;
        }
    }
    public void Delete_Work_Effect()
    {
        // Does nothing when no working effect was ever created.
        if (m_objWorking_Effect != null)
        {
            Destroy(m_objWorking_Effect.gameObject);
        }
    }

	///<summary>
	///get object file name
	///</summary>	
	public string GetBuildingFileName()
	{
		// Returns the file name stored in the building's table row, as set by Building or
		// LoadBuilding.
		return m_stBuildTableInfo.szFileName;
		
	}
	
}
