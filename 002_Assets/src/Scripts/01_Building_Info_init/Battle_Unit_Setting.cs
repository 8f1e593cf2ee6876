/*
 * Holds scene references to the story and arena tabs and to the battle slot frames, and
 * Hero_Setting hides them together in one call. The five slot case objects are assigned here but
 * nothing in this class touches them.
 */
using UnityEngine;

public class Battle_Unit_Setting : MonoBehaviour {

	public GameObject	m_Story_Hero_Tab;
	public GameObject	m_Story_Unit_Tab;
	public GameObject	m_Story_Friend_Tab;

	public GameObject	m_Arena_3_Hero_Tab;
	public GameObject	m_Arena_3_Friend_Tab;

	public GameObject	m_Arena_5_Hero_Tab;
	public GameObject	m_Arena_5_Friend_Tab;


	public GameObject	m_Slot_1_Frame;
	public GameObject	m_Slot_2_Frame;
	public GameObject	m_Slot_3_Frame;
	public GameObject	m_Slot_4_Frame;
	public GameObject	m_Slot_5_Frame;

	public GameObject	m_Slot_1_Frame_Case;
	public GameObject	m_Slot_2_Frame_Case;
	public GameObject	m_Slot_3_Frame_Case;
	public GameObject	m_Slot_4_Frame_Case;
	public GameObject	m_Slot_5_Frame_Case;

	public GameObject	m_Slot_None_1_Frame;
	public GameObject	m_Slot_None_2_Frame;

	/// <summary>
	/// Deactivates all seven story and arena tabs, the five slot frames and both empty-slot frames.
	/// Nothing is turned back on here, so a caller that needs a tab or slot visible must reactivate
	/// it after this call.
	/// </summary>
	public	void	Hero_Setting()
	{

		m_Story_Hero_Tab.gameObject.SetActive(false);
		m_Story_Unit_Tab.gameObject.SetActive(false);
		m_Story_Friend_Tab.gameObject.SetActive(false);

		m_Arena_3_Hero_Tab.gameObject.SetActive(false);
		m_Arena_3_Friend_Tab.gameObject.SetActive(false);

		m_Arena_5_Hero_Tab.gameObject.SetActive(false);
		m_Arena_5_Friend_Tab.gameObject.SetActive(false);


		m_Slot_1_Frame.gameObject.SetActive(false);
		m_Slot_2_Frame.gameObject.SetActive(false);
		m_Slot_3_Frame.gameObject.SetActive(false);
		m_Slot_4_Frame.gameObject.SetActive(false);
		m_Slot_5_Frame.gameObject.SetActive(false);

		m_Slot_None_1_Frame.gameObject.SetActive(false);
		m_Slot_None_2_Frame.gameObject.SetActive(false);

	}



}
