/*
 * Fills one unit card in the settings screen from a unit record. SetSettingUnitInfo looks up the
 * unit's table row by static id and caches it, then runs the private setup, which reads that
 * cached row. The setup shows the unit image and name, lights the attribute icon that matches the
 * species type, and shows either the sell button or the equip marker. It also passes the record to
 * the sell button's delete handler and the info controller, and writes the count label. The equip
 * flag is separate state, written only by SetUnitEquipSetting and read back by GetEquipFlag.
 */
using UnityEngine;

public class Setting_Unit_Card : MonoBehaviour
{
    public GameObject m_Unit_Attribute;
    public GameObject m_Unit_Img;
    public GameObject m_Unit_Sell;
    public GameObject m_Unit_Info;
    public GameObject m_Unit_Name;
    public GameObject m_Unit_Count;
    public GameObject m_Unit_Equip;

    /// <summary>
    /// Table row cached by SetSettingUnitInfo; every read in the setup depends on it being set
    /// first.
    /// </summary>
    UnitTable m_findUnitInfo;

    /// <summary>
    /// Setting up a card with EquipFlag true shows the equip marker but leaves this field
    /// unchanged, so GetEquipFlag reports the last SetUnitEquipSetting call only.
    /// </summary>
    bool m_Unit_Equip_Flag;

    GameObject m_Inven_Card_Case;

    //병사의 정보를 직접 넘겨주자고.~~
    public void SetSettingUnitInfo(ArmyManager.UnitDto UnitInfo, bool EquipFlag)
    {
        // This lookup has to run before the setup call, because the setup reads m_findUnitInfo
        // throughout.
        m_findUnitInfo = TableManager.instance.GetUnitTableOnStaticId(UnitInfo.iStaticUnitId, null);

        Setting_Unti_Card_Setting(UnitInfo, EquipFlag);
    }

    void Setting_Unti_Card_Setting(ArmyManager.UnitDto UnitInfo, bool EquipFlag)
    {
        ArmyManager.instance.SetUnitImage(m_Unit_Img.transform, m_findUnitInfo.iID, false);
        //유닛 이름.
        m_Unit_Name.GetComponent<UILabel>().text = m_findUnitInfo.szName;
        LocalizeManager.instance.SetLaocalizeFont(m_Unit_Name.gameObject);

        //속성.
        Transform[] Att_Array = m_Unit_Attribute.GetComponentsInChildren<Transform>(true);
        // The true argument includes inactive children. Species types 1 to 5 map to
        // icon_attribute0 to icon_attribute4; for example, type 3 turns icon_attribute2 on and the
        // other four off. Any other type, and any child with a different name, is left as it was.
        foreach (Transform tr_Att in Att_Array)
        {
            if (m_findUnitInfo.iSpeciesType == 1)
            {
                if (tr_Att.name == "icon_attribute0") { tr_Att.gameObject.SetActive(true); }
                if (tr_Att.name == "icon_attribute1") { tr_Att.gameObject.SetActive(false); }
                if (tr_Att.name == "icon_attribute2") { tr_Att.gameObject.SetActive(false); }
                if (tr_Att.name == "icon_attribute3") { tr_Att.gameObject.SetActive(false); }
                if (tr_Att.name == "icon_attribute4") { tr_Att.gameObject.SetActive(false); }
            }
            else if (m_findUnitInfo.iSpeciesType == 2)
            {
                if (tr_Att.name == "icon_attribute0") { tr_Att.gameObject.SetActive(false); }
                if (tr_Att.name == "icon_attribute1") { tr_Att.gameObject.SetActive(true); }
                if (tr_Att.name == "icon_attribute2") { tr_Att.gameObject.SetActive(false); }
                if (tr_Att.name == "icon_attribute3") { tr_Att.gameObject.SetActive(false); }
                if (tr_Att.name == "icon_attribute4") { tr_Att.gameObject.SetActive(false); }
            }
            else if (m_findUnitInfo.iSpeciesType == 3)
            {
                if (tr_Att.name == "icon_attribute0") { tr_Att.gameObject.SetActive(false); }
                if (tr_Att.name == "icon_attribute1") { tr_Att.gameObject.SetActive(false); }
                if (tr_Att.name == "icon_attribute2") { tr_Att.gameObject.SetActive(true); }
                if (tr_Att.name == "icon_attribute3") { tr_Att.gameObject.SetActive(false); }
                if (tr_Att.name == "icon_attribute4") { tr_Att.gameObject.SetActive(false); }
            }
            else if (m_findUnitInfo.iSpeciesType == 4)
            {
                if (tr_Att.name == "icon_attribute0") { tr_Att.gameObject.SetActive(false); }
                if (tr_Att.name == "icon_attribute1") { tr_Att.gameObject.SetActive(false); }
                if (tr_Att.name == "icon_attribute2") { tr_Att.gameObject.SetActive(false); }
                if (tr_Att.name == "icon_attribute3") { tr_Att.gameObject.SetActive(true); }
                if (tr_Att.name == "icon_attribute4") { tr_Att.gameObject.SetActive(false); }
            }
            else if (m_findUnitInfo.iSpeciesType == 5)
            {
                if (tr_Att.name == "icon_attribute0") { tr_Att.gameObject.SetActive(false); }
                if (tr_Att.name == "icon_attribute1") { tr_Att.gameObject.SetActive(false); }
                if (tr_Att.name == "icon_attribute2") { tr_Att.gameObject.SetActive(false); }
                if (tr_Att.name == "icon_attribute3") { tr_Att.gameObject.SetActive(false); }
                if (tr_Att.name == "icon_attribute4") { tr_Att.gameObject.SetActive(true); }
            }
        }

        //배치 하기
        if (EquipFlag)
        {
            m_Unit_Sell.gameObject.SetActive(false);
            m_Unit_Equip.gameObject.SetActive(true);
        }
        else
        {
            m_Unit_Sell.gameObject.SetActive(true);
            m_Unit_Sell.gameObject.GetComponent<Soldier_Delete_Button>().Set_Unit_Delete_Info(UnitInfo);
            m_Unit_Equip.gameObject.SetActive(false);
        }

        m_Unit_Info.gameObject.GetComponent<Unit_Inven_Info_Controller>().Setting_UnitInfo(UnitInfo);

        int max_unit_count;
        // The maximum is iPowerMaxCount divided by iPower, with iPower cast to int and integer
        // division. For example, 100 and 30 give 3. A zero maximum gives 0 without dividing.
        if (m_findUnitInfo.iPowerMaxCount == 0)
        {
            max_unit_count = 0;
        }
        else
        {
            max_unit_count = (m_findUnitInfo.iPowerMaxCount / (int)m_findUnitInfo.iPower);
        }

 		// The label reads as the localized word, a space, the unit number, " / ", and the maximum,
 		// for example "word 2 / 3".
 		m_Unit_Count.GetComponent<UILabel>().text = LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_ARMY_UNIT) + " " + UnitInfo.iUnitNumber.ToString() + " / " + max_unit_count.ToString();
        LocalizeManager.instance.SetLaocalizeFont(m_Unit_Count.gameObject);
    }

    /// <summary>
    /// Shows or hides the equip marker and records the same value so that GetEquipFlag can return
    /// it.
    /// </summary>
    public void SetUnitEquipSetting(bool flag)
    {        
        if (!flag)
        {
            m_Unit_Equip.gameObject.SetActive(false);
        }
        else
        {
            m_Unit_Equip.gameObject.SetActive(true);
        }

        m_Unit_Equip_Flag = flag;
    }

    public bool GetEquipFlag()
    {
        return m_Unit_Equip_Flag;
    }
}
