/*
 * Holds inspector-assigned references for the battle-start display: icon, name and level for the
 * player and the enemy, plus five item slots for each side. Nothing in this class reads or fills
 * them, so other code must reach these fields to use them.
 */
using UnityEngine;

public class BattleStart : MonoBehaviour {

    public GameObject m_objMeIcon;
    public GameObject m_objMeName;
    public GameObject m_objMeLevel;
    public GameObject m_EnemyIcon;
    public GameObject m_objEnemyName;
    public GameObject m_objEnemyLevel;
    public GameObject m_objMeItem1;
    public GameObject m_objMeItem2;
    public GameObject m_objMeItem3;
    public GameObject m_objMeItem4;
    public GameObject m_objMeItem5;
    public GameObject m_objEnemyItem1;  
    public GameObject m_objEnemyItem2;
    public GameObject m_objEnemyItem3;
    public GameObject m_objEnemyItem4;
    public GameObject m_objEnemyItem5;

}
