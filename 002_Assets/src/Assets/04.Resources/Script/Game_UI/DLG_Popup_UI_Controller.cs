/*
 * Builds popup contents and runs the countdown behind the "finish now with gems" popup.
 * Popup_Img_Setting walks a popup's child transforms and places a building, unit or item image
 * under the child whose name matches the mode. Set_Popup_UseGem instantiates the gem frame and two
 * backdrop frames, fills in the remaining time and gem price, and then sets m_UseGem. Update reads
 * m_UseGem and m_UseFinishTime every frame to count down and refresh the texts, and closes the
 * popup when time runs out. Every object created here is handed to Ui_Link.Set_Popup_Card.
 */
using UnityEngine;

public partial class Popup_UI_Controller : MonoBehaviour
{
    /// <summary>
    /// Images created by Popup_Img_Setting; objCardInfoImage keeps the last one made, and the
    /// Second slot holds the companion item sprite or rank frame.
    /// </summary>
    private GameObject objCardInfoImage, objCardInfoImage_Second, objCardInfoImage_Third;
    ArmyManager.UnitDto m_Popup_Unit_Info = new ArmyManager.UnitDto();

    private int m_Static_Number;
    private int m_Second_Static_Number;
    private long m_long_Static_Number;

    private Popup_Item_Info m_Popup_Item_Info = new Popup_Item_Info();

    private bool m_Static_Flag;
    private POPUPBACKSTYLE m_PopupBack_Style = POPUPBACKSTYLE.NONE;

    private long m_Popup_Unit_UserID;

    static Popup_UI_Controller s_Instance = null;

    /// <summary>
    /// Lazy singleton: uses the component already in the scene if there is one, otherwise adds one
    /// to a new GameObject, so the getter does not return null.
    /// </summary>
    public static Popup_UI_Controller instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(Popup_UI_Controller)) as Popup_UI_Controller;
                if (s_Instance == null)
                {
                    GameObject container = new GameObject("Popup_UI_Controller");
                    s_Instance = container.AddComponent(typeof(Popup_UI_Controller)) as Popup_UI_Controller;
                }
            }

            return s_Instance;
        }
    }

    /// <summary>
    /// Dropping the cached reference on quit makes any later access search or create again instead
    /// of reusing the stored object.
    /// </summary>
    void OnApplicationQuit()
    {
        s_Instance = null;
    }

    /// <summary>
    /// m_UseGem gates the countdown in Update, and m_UseFinishTime holds the remaining seconds as a
    /// float that Update decrements.
    /// </summary>
    private bool m_UseGem;
    private float m_UseFinishTime;
    private GameObject m_UseGemObject;

    /// <summary>
    /// Static_Number is a building, unit or drop-item id depending on Popup_Mode. Every child that
    /// carries the mode's anchor name gets its own image, and objCardInfoImage is overwritten each
    /// time.
    /// </summary>
    public void Popup_Img_Setting(GameObject obj, Popup_Mode_Style Popup_Mode, int Static_Number)
    {
        //건물 정보
        if (Popup_Mode == Popup_Mode_Style.BUILDING_INFO)
        {
            // GetComponentsInChildren also returns obj's own transform and, by default, skips
            // inactive children, so an anchor on an inactive child is not found.
            Transform[] Transform_list = obj.GetComponentsInChildren<Transform>();
            foreach (Transform tran in Transform_list)
            {
                if (tran.name == "_Building_Icon")
                {
                    GameObject LoadResource = BuildResourceManager.instance.GetBuildResourceDynamic(Static_Number);
                    // The copy is created at world space first, then re-parented and zeroed to
                    // local position so it sits exactly on the anchor.
                    objCardInfoImage = (GameObject)MonoBehaviour.Instantiate(LoadResource, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f));
                    objCardInfoImage.transform.parent = tran.gameObject.transform;
                    objCardInfoImage.transform.localPosition = new Vector3(0, 0, 0);
                    // A prefab x scale below 5 is copied as it is. From 5 up, the scale is
                    // replaced by the atlas sprite's outer width and height with z of 1. For
                    // example, a prefab scale of 1 is kept, and a prefab scale of 64 becomes the
                    // sprite's pixel size.
                    if (LoadResource.transform.localScale.x < 5.0f)
                        objCardInfoImage.transform.localScale = new Vector3(LoadResource.transform.localScale.x, LoadResource.transform.localScale.y, LoadResource.transform.localScale.z);
                    else
                        objCardInfoImage.transform.localScale = new Vector3(LoadResource.GetComponent<UISprite>().GetAtlasSprite().outer.width, LoadResource.GetComponent<UISprite>().GetAtlasSprite().outer.height, 1);
                    Transform[] tTransform = objCardInfoImage.GetComponentsInChildren<Transform>();

                    // Destroy is deferred to the end of the frame, so later entries in tTransform
                    // are still valid while the loop continues. Children named ani_1 through ani_9
                    // only have their animation stopped, which leaves a still image.
                    for (int i = 0; i < tTransform.Length; i++)
                    {
                        if(tTransform[i].name == "ani_map")
                            Destroy(tTransform[i].gameObject);
                        if (tTransform[i].name == "ani_work")
                            Destroy(tTransform[i].gameObject);
                        for(int k = 1 ; k < 10 ; k++)
                        {
                            if (tTransform[i].name == "ani_" + k)
                                tTransform[i].gameObject.animation.Stop();

                        }
                       
                    }
            

                    Ui_Link.instance.Set_Popup_Card(objCardInfoImage);
                }
            }

        }

        //병과
        if (Popup_Mode == Popup_Mode_Style.UNIT_INFO || Popup_Mode == Popup_Mode_Style.UNIT_INVEN_INFO)
        {
            Transform[] Transform_list = obj.GetComponentsInChildren<Transform>();
            foreach (Transform tran in Transform_list)
            {
                if (tran.name == "_Unit_Icon")
                {
                    // A dummy prefab is attached under the anchor first so SetUnitImage has a
                    // transform to draw unit Static_Number on.
                    objCardInfoImage = ArmyManager.instance.AddDummyPrefab(tran);
                    ArmyManager.instance.SetUnitImage(objCardInfoImage.transform, Static_Number, false);
                    Ui_Link.instance.Set_Popup_Card(objCardInfoImage.gameObject);
                }
            }
        }

        //NEW 병과
        if (Popup_Mode == Popup_Mode_Style.NEW_HERO_CHAR)
        {
            Transform[] Transform_list = obj.GetComponentsInChildren<Transform>();
            foreach (Transform tran in Transform_list)
            {
                if (tran.name == "_New_Army_Icon")
                {
                    objCardInfoImage = ArmyManager.instance.AddDummyPrefab(tran);
                    ArmyManager.instance.SetUnitImage(objCardInfoImage.transform, Static_Number, false);
                    Ui_Link.instance.Set_Popup_Card(objCardInfoImage.gameObject);
                }
            }
        }

        //아이템 정보 (선택된 아이템 이미지만)
        if (Popup_Mode == Popup_Mode_Style.ITEM_INFO)
        {
            Transform[] Transform_list = obj.GetComponentsInChildren<Transform>();
            foreach (Transform tran in Transform_list)
            {
                if (tran.name == "_Item_Icon")
                {
                    // Here Static_Number is the drop-table key. The table's rank picks the frame
                    // prefab path, so rank 3 loads "Prefab/UI/ItemRank/3_Item_case". The item
                    // sprite is then drawn from the table's iID.
                    ItemManager.DropItemTable tDropTableInfo = ItemManager.instance.FindDropItemCacheInfo(Static_Number);
                    GameObject LoadResource = (GameObject)Resources.Load("Prefab/UI/ItemRank/" + tDropTableInfo.iItemRank.ToString() + "_Item_case");
                    objCardInfoImage = (GameObject)MonoBehaviour.Instantiate(LoadResource, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f));
                    objCardInfoImage.transform.parent = tran.gameObject.transform;
                    // The rank frame keeps the prefab's own local position and scale instead of
                    // being zeroed like the building icon.
                    objCardInfoImage.transform.localPosition = LoadResource.gameObject.transform.localPosition;
                    objCardInfoImage.transform.localScale = LoadResource.gameObject.transform.localScale;

                	objCardInfoImage_Second = ItemManager.instance.SetDropItemImage(tran, tDropTableInfo.iID, -15);

                    Ui_Link.instance.Set_Popup_Card(objCardInfoImage);
                    Ui_Link.instance.Set_Popup_Card(objCardInfoImage_Second);
                }
            }
        }
        if (Popup_Mode == Popup_Mode_Style.UNIT_DELETE || Popup_Mode == Popup_Mode_Style.UNIT_UNCHECK)
        {
            Transform[] Transform_list = obj.GetComponentsInChildren<Transform>();
            foreach (Transform tran in Transform_list)
            {
                if (tran.name == "_icon_image")
                {
                    // The unit image is drawn straight onto the existing _icon_image transform; no
                    // new object is created in this branch.
                    ArmyManager.instance.SetUnitImage(tran.gameObject.transform, Static_Number, false);
                    Ui_Link.instance.Set_Popup_Card(objCardInfoImage);
                }
            }
        }
        //판매 정보
        if (Popup_Mode == Popup_Mode_Style.ITEM_SELL)
        {
            // The rank is looked up once before the loop. Unlike ITEM_INFO, Static_Number goes
            // straight to SetDropItemImage, and the slots are swapped: objCardInfoImage is the
            // item sprite and objCardInfoImage_Second is the rank frame.
            ItemManager.DropItemTable tDropTableInfo = ItemManager.instance.FindDropItemCacheInfo(Static_Number);
            int rank = tDropTableInfo.iItemRank;
            Transform[] Transform_list = obj.GetComponentsInChildren<Transform>();
            foreach (Transform tran in Transform_list)
            {
                if (tran.name == "_Item")
                {
                    objCardInfoImage = ItemManager.instance.SetDropItemImage(tran, Static_Number, -15);


                    GameObject LoadResource = (GameObject)Resources.Load("Prefab/UI/ItemRank/" + rank.ToString() + "_Item_case");
                    objCardInfoImage_Second = (GameObject)MonoBehaviour.Instantiate(LoadResource, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f));
                    objCardInfoImage_Second.transform.parent = tran.gameObject.transform;
                    objCardInfoImage_Second.transform.localPosition = LoadResource.gameObject.transform.localPosition;
                    objCardInfoImage_Second.transform.localScale = LoadResource.gameObject.transform.localScale;

                    Ui_Link.instance.Set_Popup_Card(objCardInfoImage);
                    Ui_Link.instance.Set_Popup_Card(objCardInfoImage_Second);

                }
            }
        }
        if (Popup_Mode == Popup_Mode_Style.GACHA_POPUP_OPEN)
        {
            Transform[] Transform_list = obj.GetComponentsInChildren<Transform>();
            foreach (Transform tran in Transform_list)
            {
                if (tran.name == "Box_Icon")
                {

                }
            }

        }


    }

    private GameObject m_objRankImg;

    /// <summary>
    /// Stacks three prefabs under m_Popup_Frame in this order: gem frame, dark outer back, main
    /// back. Each copies its prefab's local position and scale. Only the gem frame's texts are
    /// filled in here.
    /// </summary>
    public void Set_Popup_UseGem(Popup_Mode_Style Popup_Mode, GameObject obj)
    {

		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.POPUP_NORAMLOPEN, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
        GameObject Popup_list = Ui_Link.instance.m_Popup_Frame;

        //팝업 프레임 설치    
        GameObject use_Gem = Ui_Link.instance.m_Popup_UseGem_Frame;
        GameObject Use_Gem_Frame = (GameObject)MonoBehaviour.Instantiate(use_Gem, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f));
        Use_Gem_Frame.transform.parent = Popup_list.transform;
        Use_Gem_Frame.transform.localPosition = use_Gem.gameObject.transform.localPosition;
        Use_Gem_Frame.transform.localScale = use_Gem.gameObject.transform.localScale;

        //팝업 제일 바깥쪽 우선은 어둡게 처리
        GameObject gPopup_Back = Ui_Link.instance.m_Popup_Back_Frame;
        GameObject Use_Back_Frame = (GameObject)MonoBehaviour.Instantiate(gPopup_Back, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f));
        Use_Back_Frame.transform.parent = Popup_list.transform;
        Use_Back_Frame.transform.localPosition = gPopup_Back.gameObject.transform.localPosition;
        Use_Back_Frame.transform.localScale = gPopup_Back.gameObject.transform.localScale;

        GameObject gPopup_Main = Ui_Link.instance.m_Popup_Main_Back_Frame;
        GameObject Main_Back_Frame = (GameObject)MonoBehaviour.Instantiate(gPopup_Main, new Vector3(0, 0, 0.0001f), Quaternion.Euler(0, 0, 0.0001f));
        Main_Back_Frame.transform.parent = Popup_list.transform;
        Main_Back_Frame.transform.localPosition = gPopup_Main.gameObject.transform.localPosition;
        Main_Back_Frame.transform.localScale = gPopup_Main.gameObject.transform.localScale;


        Ui_Link.instance.Set_Popup_Card(Use_Gem_Frame);
        Ui_Link.instance.Set_Popup_Card(Use_Back_Frame);
        Ui_Link.instance.Set_Popup_Card(Main_Back_Frame);
        // m_UseGemObject keeps the object whose build or production timer the popup refers to.
        SetModeStyle(Popup_Mode);
        m_UseGemObject = obj;
        //남은 시간
        int Remain_Time = 0;

        // Remaining time is total minus passed time on the component that matches the mode, and
        // the int cast truncates. For example, 600 total and 150.7 passed gives 449. Any other
        // mode leaves it at 0.
        if (Popup_Mode == Popup_Mode_Style.USE_GEM_ARMY)
        {
            Remain_Time = (int)(obj.GetComponent<ArmyObject>().GetTotalTime() - obj.GetComponent<ArmyObject>().GetPassTime());
        }
        else if (Popup_Mode == Popup_Mode_Style.USE_GEM_CORP)
        {
            Remain_Time = (int)(obj.GetComponent<FarmObject>().GetTotalTime() - obj.GetComponent<FarmObject>().GetPassTime());
        }
        else if (Popup_Mode == Popup_Mode_Style.USE_GEM_BUSINESS)
        {
            Remain_Time = (int)(obj.GetComponent<BizObject>().GetTotalTime() - obj.GetComponent<BizObject>().GetPassTime());
        }

        // The price and the countdown seed use the same truncated seconds, so the first price
        // Update computes matches the one shown here.
        int i_Use_Gem_Price = Total_Scroll_Manager.instance.QuickGemCount(Remain_Time);
        m_UseFinishTime = Remain_Time;

        Transform[] Transform_list = Use_Gem_Frame.GetComponentsInChildren<Transform>();
        foreach (Transform tran in Transform_list)
        {
            if (tran.name == "_Title")
            {
                LocalizeManager.instance.SetLocalTextKey(tran.gameObject
                    , String_Define.T_String.TB_POPUP_COMPLETED_IMMEDIATELY_SUBJECT
                    , new object[0]);
            }

            // The contents string takes the formatted remaining time as its only argument; Update
            // rewrites it every frame afterwards.
            if (tran.name == "_Contents")
            {
                LocalizeManager.instance.SetLocalTextKey(tran.gameObject
                    , String_Define.T_String.TB_POPUP_COMPLETED_IMMEDIATELY_CONTENTS
                    , new object[] { Total_Scroll_Manager.instance.SetTime_String_Setting(Remain_Time) });
            }


            if (tran.name == "text_Gem")
            {
                tran.GetComponent<UILabel>().text = i_Use_Gem_Price.ToString();
            }
        }

        // The flag is set last so Update only starts ticking once the frame, texts and buttons are
        // in place.
        SetViewButtonMode(Button_Mode.TWO_BUTTON_OK_CANCEL);
        SetPopupBackStyle(POPUPBACKSTYLE.TWOBUTTON);
        Set_UseGem_Flag(true);
    }
    /// <summary>
    /// Turning the flag off also zeroes the remaining time, so a later popup cannot resume an old
    /// countdown.
    /// </summary>
    public void Set_UseGem_Flag(bool flag)
    {
        m_UseGem = flag;
        if (!flag)
        {
            m_UseFinishTime = 0;
        }
    }
    /// <summary>
    /// While m_UseGem is set, each frame subtracts deltaTime and recomputes the price from whole
    /// seconds, so 449.0 minus 0.016 shows 448. The search covers the whole m_Popup_Frame
    /// hierarchy, so every _Contents and text_Gem under it is rewritten, not only those in the gem
    /// frame.
    /// </summary>
    void Update()
    {
        if (m_UseGem)
        {
            GameObject Popup_list_F = Ui_Link.instance.m_Popup_Frame;
            m_UseFinishTime -= Time.deltaTime;
            int i_Use_Gem_Price = Total_Scroll_Manager.instance.QuickGemCount((int)m_UseFinishTime);

            Transform[] Transform_list_F = Popup_list_F.GetComponentsInChildren<Transform>();
            foreach (Transform tran in Transform_list_F)
            {
                if (tran.name == "_Contents")
                {
                    LocalizeManager.instance.SetLocalTextKey(tran.gameObject
                        , String_Define.T_String.TB_POPUP_COMPLETED_IMMEDIATELY_CONTENTS
                        , new object[] { Total_Scroll_Manager.instance.SetTime_String_Setting((int)m_UseFinishTime) });
                }
                if (tran.name == "text_Gem")
                {
                    tran.GetComponent<UILabel>().text = i_Use_Gem_Price.ToString();
                }

            }
            // 시간 종료
            if (m_UseFinishTime <= 0f)
            {
                m_UseGem = false;
                m_UseFinishTime = 0f;

                if(GameStateManager.instance.GetGameState() != GameStateManager.GAME_STATE.VIEW_GOODS_PRODUCE_SELECT)
                {
                    Ui_Link.instance.Destroy_Popup_Card();
                    GameStateManager.instance.SetGameState(GameStateManager.GAME_STATE.NORMAL);
                }             
            }
        }

        // 명예 상점
        if (m_Mode_Style == Popup_Mode_Style.HONOR_SHOP)
        {
            if (TimerManager.instance.UpdateTimerChecking(Time.deltaTime))
            {
                RankingShopManager.instance.RankingShopUpdateState();
            }
            else
            {
                TimerManager.instance.DisplayTempTimerObj();
            }
        }
    }

    /// <summary>
    /// Read by Update to decide whether the honor shop timer is polled.
    /// </summary>
    private Popup_Mode_Style m_Mode_Style;

    public GameObject m_Story_Frame;
    public GameObject m_Story_Left_Frame;
    public GameObject m_Story_Center_Frame;
    public GameObject m_Story_Right_Frame;
   
    bool m_bHubWebClick = false;

}
