/*
 * Shows floating damage numbers that expire on their own. Battle_Number_Setting spawns a damage
 * label prefab at the touch point and records it with a timer, and Update ages each timer every
 * frame and destroys its label once the timer passes 2.5 seconds. The two lists are appended
 * together and read by the same index. Access goes through the lazily created singleton instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleNumberManager : MonoBehaviour
{
    private float m_Drop_Time;
    private GameObject m_objBattleNumber;

    private GameObject Number_Frame;

    private ArrayList m_Battle_Number_Frame = new ArrayList();
    private ArrayList m_Battle_Number_Time = new ArrayList();


    private static BattleNumberManager s_Instance = null;
    public static BattleNumberManager instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(BattleNumberManager)) as BattleNumberManager;
                if (s_Instance == null)
                {
                    GameObject obj = new GameObject("BattleNumberManager");
                    s_Instance = obj.AddComponent(typeof(BattleNumberManager)) as BattleNumberManager;
                }
            }
            return s_Instance;
        }
    }


    void OnApplicationQuit()
    {
        s_Instance = null;
    }

    /// <summary>
    /// Timers grow by Time.deltaTime each frame. Starting from zero, a label is removed on the
    /// first frame its timer exceeds 2.5, which is roughly 150 frames at 60 fps.
    /// </summary>
    void Update()
    {
        for (int i = 0; i < m_Battle_Number_Time.Count; i++)
        {
            m_Battle_Number_Time[i] = (float)m_Battle_Number_Time[i] + Time.deltaTime;

            if ((float)m_Battle_Number_Time[i] > 2.5f)
            {
                m_Battle_Number_Time[i] = 0.0f;
                m_Battle_Number_Time.Remove((float)m_Battle_Number_Time[i]);

                Destroy(((GameObject)m_Battle_Number_Frame[i]).gameObject);
                m_Battle_Number_Frame.Remove((GameObject)m_Battle_Number_Frame[i]);
            }
        }
    }

    public void Battle_Number_Setting(Vector3 TouchPos, int Number)
    {
        transform.rotation = Quaternion.Euler(330, 45, 180);

        m_Battle_Number_Time.Add(m_Drop_Time);

        // A fixed z of -0.5 replaces the caller's depth.
        TouchPos.z = -0.5f;

        GameObject Number_Img = Resources.Load("Prefab/UI/number_Damage") as GameObject;

        m_objBattleNumber = Instantiate(Number_Img, TouchPos, Quaternion.Euler(0, 0, 0.0001f)) as GameObject;

        Transform[] DamageNumber_Set;


        // The true argument includes inactive children, so the Normal and Critical labels are set
        // even while hidden.
        DamageNumber_Set = m_objBattleNumber.GetComponentsInChildren<Transform>(true);
        foreach (Transform itr_Transform in DamageNumber_Set)
        {
            if(itr_Transform.name == "Normal")
            {
                // Normal shows the number after a minus sign, so 30 becomes -30, while Critical is
                // blanked.
                itr_Transform.GetComponent<UILabel>().text = "-" + Number.ToString();
            }
            if(itr_Transform.name == "Critical")
            {
                itr_Transform.GetComponent<UILabel>().text = string.Empty;
            }
            
        }
        m_objBattleNumber.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);

        m_Battle_Number_Frame.Add(m_objBattleNumber);
    }

}
