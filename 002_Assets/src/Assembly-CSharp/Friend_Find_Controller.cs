/*
 * Holds inspector references to three recommended-friend slot objects and has no behavior.
 */
using UnityEngine;

public class Friend_Find_Controller : MonoBehaviour {
	public GameObject m_Recom_Friend_Slot1;
	public GameObject m_Recom_Friend_Slot2;
	public GameObject m_Recom_Friend_Slot3;
}
