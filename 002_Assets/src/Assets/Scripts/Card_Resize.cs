/*
 * Holds a card's scale frame, set in the Inspector, and a card frame assigned at runtime through
 * SetCardFrame.
 */
using UnityEngine;

public class Card_Resize : MonoBehaviour {


	public GameObject m_Scale_Frame;
	private GameObject m_Card_Frame;

	public GameObject GetScaleFrame()
	{
		return m_Scale_Frame;
	}

	public void SetCardFrame(GameObject obj)
	{
		m_Card_Frame = obj;
	}

	public GameObject GetCardFrame()
	{
		return m_Card_Frame;
	}

}; // class Card_Resize : MonoBehaviour
