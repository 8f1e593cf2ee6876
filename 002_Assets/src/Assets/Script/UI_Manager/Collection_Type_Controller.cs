/*
 * Fills one collection entry from its table row and opens its detail on click. SetCollectionID
 * picks the icon style, counts how many listed units the army owns and how many are new, and shows
 * the completion percentage plus a complete or new marker; OnClick then clears the current cards
 * and unit images and builds the reward and unit views for the stored ID.
 */
using UnityEngine;

public class Collection_Type_Controller : MonoBehaviour
{
    /// <summary>
    /// Zero until SetCollectionID is called; OnClick passes it on as is.
    /// </summary>
    private int m_CollectionID = 0;

    public GameObject m_Complete;
    public GameObject m_New;
    public GameObject m_Icon_01;
    public GameObject m_Icon_01_Name;
    public GameObject m_Icon_02;
    public GameObject m_Icon_02_Name;
    public GameObject m_Icon_03;
    public GameObject m_Icon_03_Name;
    public GameObject m_Icon_Persent_Text;
    public GameObject m_Icon_Select;

	void OnClick ()
    {
        HeroCollectionManager.instance.Destroy_Card();
        ArmyManager.instance.ClearUnitImage();

        HeroCollectionManager.instance.ResetCollectionScroll();
        HeroCollectionManager.instance.Create_Collection_Reward(m_CollectionID);
        HeroCollectionManager.instance.CollectionUnitSetting(m_CollectionID);
    }

    public void SetCollectionID(int StaticID)
    {
        m_CollectionID = StaticID;

        CollectionTable table = TableManager.instance.GetCollectionTableMap()[m_CollectionID];

        // iMenu chooses which of the three icon and label pairs is shown; any other value leaves
        // all three as they were.
        if (table.iMenu == 1)
        {
            m_Icon_01.gameObject.SetActive(true);
            m_Icon_02.gameObject.SetActive(false);
            m_Icon_03.gameObject.SetActive(false);
            m_Icon_01_Name.GetComponent<UILabel>().text = table.szType;
        }
        else if (table.iMenu == 2)
        {
            m_Icon_01.gameObject.SetActive(false);
            m_Icon_02.gameObject.SetActive(true);
            m_Icon_03.gameObject.SetActive(false);
            m_Icon_02_Name.GetComponent<UILabel>().text = table.szType;
        }
        else if (table.iMenu == 3)
        {
            m_Icon_01.gameObject.SetActive(false);
            m_Icon_02.gameObject.SetActive(false);
            m_Icon_03.gameObject.SetActive(true);
            m_Icon_03_Name.GetComponent<UILabel>().text = table.szType;
        }

        // iUnitID holds unit IDs separated by semicolons; each piece must parse as an integer,
        // since Convert.ToInt32 throws a FormatException otherwise.
        string UStr = table.iUnitID;
        string[] dataResult = UStr.Split(';');

        int HaveCount = 0;
        int NewCount = 0;

        for (int i = 0; i < dataResult.Length; i++)
        {
            int UnitID = System.Convert.ToInt32(dataResult[i].ToString());

            bool HaveFlag = ArmyManager.instance.GetCollectionUnitHaveCheck(UnitID);
            bool NewFlag = ArmyManager.instance.GetCollectionUnitNewCheck(UnitID);

            if (HaveFlag == true)
            {
                HaveCount++;
            }


            if (NewFlag == true)
            {
                NewCount++;
            }
        }

        // Example: 3 units with 2 owned gives 66.66..., shown as 66% after the int cast; owning
        // all gives exactly 100.
        float Persent = ((float)HaveCount / (float)dataResult.Length) * 100;

        // None owned shows white, all owned shows a green MAX, anything between shows yellow.
        if (Persent == 0)
        {
            m_Icon_Persent_Text.GetComponent<UILabel>().text = "[FFFFFF]" + ((int)Persent).ToString() + "%[-]";
        }
        else if (Persent == 100)
        {
            m_Icon_Persent_Text.GetComponent<UILabel>().text = "[00B700]MAX[-]";
        }
        else
        {
            m_Icon_Persent_Text.GetComponent<UILabel>().text = "[FFE400]" + ((int)Persent).ToString() + "%[-]";
        }
        

        // When every unit is owned, the complete marker follows the collection status (1 shows it)
        // and the new marker is left untouched; otherwise the complete marker is only hidden when
        // no unit is new.
        if (HaveCount == dataResult.Length)
        {
            int Reward = ArmyManager.instance.GetCollectionStatusCheck(StaticID);

            if (Reward == 1)
            {
                m_Complete.gameObject.SetActive(true);
            }
            else
            {
                m_Complete.gameObject.SetActive(false);
            }
        }
        else
        {
            if (NewCount > 0)
            {
                m_New.gameObject.SetActive(true);
            }
            else
            {
                m_Complete.gameObject.SetActive(false);
                m_New.gameObject.SetActive(false);
            }
        }
    }

    public int GetCollectionID()
    {
        return m_CollectionID;
    }
}
