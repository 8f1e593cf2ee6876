/*
 * Holds inspector-set references to one skill slot's image, equip and master objects; no
 * behaviour.
 */
using UnityEngine;

public class Skill_case : MonoBehaviour
{
    public GameObject m_Skill_Img;
	public GameObject m_Skill_Equip_Frame;
	public GameObject m_Skill_Equip_1;
	public GameObject m_Skill_Equip_2;

	public GameObject m_Skill_Master_Button;
	public GameObject m_Skill_Master_Case;
}
