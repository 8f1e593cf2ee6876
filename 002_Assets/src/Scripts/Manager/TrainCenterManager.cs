/*
 * Animates the experience bar of the training popup and then commits the trained unit to
 * ArmyManager. Set_Train_Link caches popup objects by name, and Set_Train_Up_Event stores the unit
 * and starts the animation. Each frame while m_fTime is below m_fFinish_Time, Update advances it
 * and rewrites the slider, effect position, experience label and stat labels, finding them by name
 * among the popup's children. When the bar finishes, Update hides the effects and passes the
 * stored unit to Set_Train_Up_Finish_Event. Set_Train_Up_UnSeal separately adds unsealed units.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TrainCenterManager : MonoBehaviour
{
    #region - Train Center Manager -

    // Link화면 Parent
    private GameObject m_Popup_Train_Center_Box;

    // Exp 수치 Text
    private GameObject m_Popup_Train_Center_EXP_Text;

    // Exp Star Effect
    private GameObject m_Popup_Train_Center_EXP_Effect;

    // ProgressBar Effect
    private GameObject m_Popup_Train_Center_ProgressBar_Effect;

    // EXP ProgressBar
    private GameObject m_Popup_Train_Center_EXP_ProgressBar;

    // ProgressBar Flash Effect
    private GameObject m_Popup_Train_Center_EXP_Bar_Flash;

    // Card 이동 위치 평균 지점
    private GameObject m_Popup_Train_Center_Card;

    // Master Up Effect
    private GameObject m_Popup_Train_Center_Master;

    // Exp Up Effect
    private GameObject m_Popup_Train_Center_Training;

    // Unit Card
    private GameObject m_Popup_Train_Center_Unit;

    private GameObject m_Popup_Train_Center_LowLevel;

    private GameObject m_Popup_Train_Center_MiddleLevel;

    private GameObject m_Popup_Train_Center_HighLevel;

    // 유닛 리스트 인덱스
    int m_Unit_Pos;

    // 트레이닝 바 이펙트 컨트롤
    bool m_bUpdateFlag;

    // 마스터 레벨 업
    bool m_bMasteryUpFlag;

    // Progress Bar 시간체크
    float m_fTime;

    // Progress Bar Effect 끝나는 시간 체크
    float m_fFinish_Time;

    // Progress Bar Ex 마스터 레벨 업 후
    float m_fUp_Time;

    // Max EXP Check
    float m_fMaxEXP;

    // 마스터 하나 레벨업
    float m_fUpMaxExp;

    // Progress Bar에서만 사용
    ArmyManager.UnitDto m_UnitInfo;

    // 봉인해제 정보
    public List<ArmyManager.UnitDto> m_UnsealUnitInfo = new List<ArmyManager.UnitDto>();

    //싱글톤
    private static TrainCenterManager s_Instance = null;

    /// <summary>
    /// TrainCenterManager 인스턴스를 반환합니다.
    /// void Awake() { print(TrainCenterManager.instance.GetType()); }
    /// </summary>
    public static TrainCenterManager instance
    {
        get
        {
            if (s_Instance == null)
            {
                // Resolves the instance from the cache, then from the scene, then by creating a
                // GameObject with the component.
                s_Instance = FindObjectOfType(typeof(TrainCenterManager)) as TrainCenterManager;

                if (s_Instance == null)
                {
                    GameObject container = new GameObject("TrainCenterManager");
                    s_Instance = container.AddComponent(typeof(TrainCenterManager)) as TrainCenterManager;
                }
            }
            return s_Instance;
        }
    }

    void OnApplicationQuit()
    {
        s_Instance = null;
    }

    void Update()
    {
        // The animation runs only while this flag is set. Set_Train_Up_Event raises it and the
        // finish branch lowers it, so the finish work runs once per start.
        if (m_bUpdateFlag)
        {
            // Finish_Time: Progress Bar 이펙트 애니메이션 Limit
            if (m_fTime < m_fFinish_Time)
            {
                // Dividing deltaTime by 8 makes the bar take 8 seconds to go from 0 to 1; at 60
                // frames per second each frame adds about 0.0021.
                m_fTime += (Time.deltaTime / 8);
                // Find Children
                Transform[] Temp_Train_Center_Change_Array_Child = m_Popup_Train_Center_Box.GetComponentsInChildren<Transform>();
                // Children are fetched again every frame, only active ones are returned, and each
                // name below must match exactly.
                foreach (Transform child in Temp_Train_Center_Change_Array_Child)
                {
                    // The slider follows m_fTime directly, and on the same pass the effect named
                    // ef_EXP_ProgressBar moves to x = m_fTime * 100, so at 0.5 it sits at 50.
                    if (child.name == "_Exp_ProgressBar")
                    {
                        // Progress Bar
                        child.GetComponent<UISlider>().sliderValue = m_fTime;

                        //애니메이션 진행율이 99이상면 다른 동작
                        if (child.GetComponent<UISlider>().sliderValue >= 0.99f && child.GetComponent<UISlider>().sliderValue <= 1.0f)
                        {
                            // Master Up
                            if (m_bMasteryUpFlag)
                            {
                                // With a mastery level-up pending, the bar restarts at 0, its end
                                // becomes m_fUp_Time and the label maximum switches to
                                // m_fUpMaxExp, so a second pass animates the next level.
                                m_fTime = 0.0f;

                                // Progress Bar Time Finish
                                m_fFinish_Time = m_fUp_Time;

                                m_fMaxEXP = m_fUpMaxExp;
                            }
                            // Master Max
                            else
                            {
                                // With no level-up, the bar is pinned at 1 and its end set to 1.
                                // On the next frame m_fTime is no longer below m_fFinish_Time, so
                                // the finish branch runs.
                                m_fTime = 1.0f;
                                m_fFinish_Time = 1.0f;
                                child.GetComponent<UISlider>().sliderValue = 1.0f;
                            }
                        }
                    }
                    //경험치 바 이펙트
                    if (child.name == "ef_EXP_ProgressBar")
                    {
                        // Progress Bar
                        child.gameObject.transform.localPosition = new Vector3(m_fTime * 100.0f, child.gameObject.transform.localPosition.y, child.gameObject.transform.localPosition.z);
                    }
                    //exp수치
                    if (child.name == "Label(exp2)")
                    {
                        // Shows current experience as the truncated share of the maximum: m_fTime
                        // 0.5 with m_fMaxEXP 200 gives "100/200".
                        child.GetComponent<UILabel>().text = ((int)(m_fTime * m_fMaxEXP)).ToString() + "/" + m_fMaxEXP.ToString();
                    }
                    //강화 능력치
                    if (child.name == "[Info]_Label_(Option_01)")
                    {
                        // Stats come from the unit at m_Unit_Pos in ArmyManager's list, not from
                        // the stored m_UnitInfo, so m_Unit_Pos must be a valid index into that
                        // list.
                        List<ArmyManager.UnitDto> s_ArmyUnitDto = ArmyManager.instance.GetArmyUnitList();
                        ArmyManager.UnitDto s_UnitDto = s_ArmyUnitDto[m_Unit_Pos];

                        // Option_01 shows current stats, with each base value from the unit table
                        // growing 10% per mastery level. Example: attack 100 at mastery 2 is 100 *
                        // (1 + 0.1 * 2) = 120.
                        UnitTable s_UnitTable = TableManager.instance.GetUnitTableOnStaticId(s_UnitDto.iStaticUnitId);

                        // (기본 능력치 * (마스터 레벨 10% 증가 * 마스터 증가치))
                        float att = (float)s_UnitTable.iAttack * (1.0f + ((.1f) * ((float)s_UnitDto.iUnitMastery )));
                        float hp  = (float)s_UnitTable.iHP * (1.0f + ((.1f) * ((float)s_UnitDto.iUnitMastery )));
                        float fs  = (float)s_UnitTable.iFirstStrike * (1.0f + ((.1f) * ((float)s_UnitDto.iUnitMastery )));

                        child.GetComponent<UILabel>().text =
                                    LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ARMY_ATTACK) + "   " + att + "\n" +
                                    LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ARMY_HP) + "   " + hp + "\n" +
                                    LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ARMY_FIRSTSTRIKE) + "   " + fs;
                        // The font is reapplied after each text change, since this label is
                        // rebuilt every frame while the bar runs.
                        LocalizeManager.instance.SetLaocalizeFont(child.gameObject);
                    }
                    //강화 능력치
                    if (child.name == "[Info]_Label_(Option_02)")
                    {
                        List<ArmyManager.UnitDto> s_ArmyUnitDto = ArmyManager.instance.GetArmyUnitList();
                        ArmyManager.UnitDto s_UnitDto = s_ArmyUnitDto[m_Unit_Pos];

                        // Option_02 uses mastery + 1 to preview the next level, so the same attack
                        // 100 at mastery 2 shows 130.
                        UnitTable s_UnitTable = TableManager.instance.GetUnitTableOnStaticId(s_UnitDto.iStaticUnitId);
                        
                        // (기본 능력치 * (마스터 레벨 10% 증가 * 마스터 증가치))
                        float att = (float)s_UnitTable.iAttack * (1.0f + ((.1f) * ((float)s_UnitDto.iUnitMastery + 1.0f)));
                        float hp = (float)s_UnitTable.iHP * (1.0f + ((.1f) * ((float)s_UnitDto.iUnitMastery + 1.0f)));
                        float fs = (float)s_UnitTable.iFirstStrike * (1.0f + ((.1f) * ((float)s_UnitDto.iUnitMastery + 1.0f)));

                        child.GetComponent<UILabel>().text =
                                    LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ARMY_ATTACK) + "   " + att + "\n" +
                                    LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ARMY_HP) + "   " + hp + "\n" +
                                    LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ARMY_FIRSTSTRIKE) + "   " + fs;
                        LocalizeManager.instance.SetLaocalizeFont(child.gameObject);
                    }
                }
            }
            else
            {
                // Lowering the flag first keeps this block to one run. The flash is scaled on x to
                // m_fTime * 100, so a full bar gives 100.
                m_bUpdateFlag = false;
                // Bar Flash
                m_Popup_Train_Center_EXP_Bar_Flash.gameObject.transform.localScale = new Vector3(m_fTime * 100.0f, m_Popup_Train_Center_EXP_Bar_Flash.gameObject.transform.localScale.y, m_Popup_Train_Center_EXP_Bar_Flash.gameObject.transform.localScale.z);

                // ProgressBar Effect
                m_Popup_Train_Center_ProgressBar_Effect.gameObject.SetActiveRecursively(false);

                // Find Children
                Transform[] Temp_Train_Center_Change_Array_Child = m_Popup_Train_Center_Box.GetComponentsInChildren<Transform>();
                // Sets the slider to the final m_fTime, hides the bar effect and moves the star
                // effect to x = m_fTime * 100; the search again returns only active children.
                foreach (Transform child in Temp_Train_Center_Change_Array_Child)
                {
                    if (child.name == "_Exp_ProgressBar")
                    {
                        child.GetComponent<UISlider>().sliderValue = m_fTime;
                    }
                    if (child.name == "ef_EXP_ProgressBar")
                    {
                        // Effect
                        child.gameObject.SetActiveRecursively(false);
                    }
                    if (child.name == "ef_EXP_ProgressBar_star")
                    {
                        // Progress Bar
                        child.gameObject.transform.localPosition = new Vector3(m_fTime * 100.0f, child.gameObject.gameObject.transform.localPosition.y, child.gameObject.gameObject.transform.localPosition.z);
                    }
                }

                // ServerInfo Setting
                Set_Train_Up_Finish_Event(m_UnitInfo);

            }
        }
    }

    /// <summary>
    /// Must run before Set_Train_Up_Event, because Update dereferences the box and flash objects
    /// cached here. The card target is searched three parents above obj, so obj needs at least that
    /// depth. GetComponentsInChildren includes obj itself, and when several objects share a name
    /// the last one found is kept.
    /// </summary>
    public void Set_Train_Link(GameObject obj)
    {
        // PopUp 연결
        m_Popup_Train_Center_Box = obj;

        // GameObject Local
        Transform[] Temp_Train_Center_Change_Array_Local = m_Popup_Train_Center_Box.transform.parent.parent.parent.gameObject.GetComponentsInChildren<Transform>();
        foreach (Transform local in Temp_Train_Center_Change_Array_Local)
        {
            // Card 이동 목표 위치
            if (local.name == "Temp_Card")
            {
                m_Popup_Train_Center_Card = local.gameObject;
            }
        }

        // TrainCenter PopUp Local
        Transform[] Temp_Train_Center_Change_Array_Child = m_Popup_Train_Center_Box.GetComponentsInChildren<Transform>();
        foreach (Transform child in Temp_Train_Center_Change_Array_Child)
        {
            // Card
            if (child.name == "_Card")
            {
                m_Popup_Train_Center_Unit = child.gameObject;
            }
            // EXP Change
            if (child.name == "_EXP_effect")
            {
                m_Popup_Train_Center_EXP_Effect = child.gameObject;
            }
            // Master Level Up
            if (child.name == "_master")
            {
                m_Popup_Train_Center_Master = child.gameObject;
            }
            //Progress Bar Effect
            if (child.name == "_EXP_ProgressBar_effect")
            {
                m_Popup_Train_Center_ProgressBar_Effect = child.gameObject;
            }
            // Training Level Up
            if (child.name == "training")
            {
                m_Popup_Train_Center_Training = child.gameObject;
            }
            // EXP Text
            if (child.name == "_EXP")
            {
                m_Popup_Train_Center_EXP_Text = child.gameObject;
            }
            // EXP ProgressBar
            if (child.name == "_Exp_ProgressBar")
            {
                m_Popup_Train_Center_EXP_ProgressBar = child.gameObject;
            }

            // EXP ProgressBar_Flash
            if (child.name == "ef_EXP_Bar_Flash")
            {
                m_Popup_Train_Center_EXP_Bar_Flash = child.gameObject;
            }
        }
    }

    /// <summary>
    /// Not Used
    /// </summary>
    /// <param name="UnitID"></param>
    /// <param name="UnitMastery"></param>
    /// <param name="iUnitExp"></param>
    public void Set_Train_Event(int UnitID, int UnitMastery, int iUnitExp)
    {
    }

    /// <summary>
    /// 훈련소 셋팅
    /// </summary>
    /// <param name="UnitInfo"></param>
    public void Set_Train_Up_Event(ArmyManager.UnitDto UnitInfo)
    {
        // m_fTime and m_fFinish_Time are not touched here, so the bar continues from whatever
        // values they hold.
        m_UnitInfo = UnitInfo;

        m_bUpdateFlag = true;
    }

    /// <summary>
    /// 훈련소 이펙트 끝 갱신 설정
    /// </summary>
    /// <param name="UnitInfo"></param>
    public void Set_Train_Up_Finish_Event(ArmyManager.UnitDto UnitInfo)
    {
        // Passes the unit given to Set_Train_Up_Event to ArmyManager.SetArmyUnit once the
        // animation ends.
        ArmyManager.instance.SetArmyUnit(UnitInfo);
    }

    /// <summary>
    /// Runs only through StartCoroutine. After 3 seconds it hides the training and mastery effects
    /// cached by Set_Train_Link and calls SetPushSetting_Move(true).
    /// </summary>
    IEnumerator SeedingProduceSchedule(ArmyManager.UnitDto UnitInfo)
    {
        // 확율이 되서 같이 끝내야 됨
        yield return new WaitForSeconds(3.0f);

        m_Popup_Train_Center_Training.gameObject.SetActiveRecursively(false);

        m_Popup_Train_Center_Master.gameObject.SetActiveRecursively(false);

        Popup_UI_Controller.instance.SetPushSetting_Move(true);
    }

    /// <summary>
    /// 봉인해제 설정 
    /// </summary>
    /// <param name="UnitInfo"></param>
    public void Set_Train_Up_UnSeal(List<ArmyManager.UnitDto> UnitInfo)
    {
        // An empty list leaves the previous m_UnsealUnitInfo in place. Otherwise the field holds
        // the caller's list itself, and each unit is passed to ArmyManager.SetArmyUnit_Add.
        if (UnitInfo.Count > 0)
        {
            m_UnsealUnitInfo = UnitInfo;

            foreach (ArmyManager.UnitDto army in UnitInfo)
            {
                ArmyManager.instance.SetArmyUnit_Add(army);
            }
        }
    }

    #endregion - End
}
