/*
 * Shows one of eight drop box objects, chosen by index, with the box fade layer.
 */
using UnityEngine;

public class Battle_Drop_Box : MonoBehaviour
{
	public GameObject m_Box_fade;
	public GameObject m_Icon_fade;
    
	public GameObject m_Box_1;
	public GameObject m_Box_2;
	public GameObject m_Box_3;
	public GameObject m_Box_4;
	public GameObject m_Box_5;
	public GameObject m_Box_6;
	public GameObject m_Box_7;
	public GameObject m_Box_8;
	
	public void SetViewBox(int index)
	{
		// The box fade is always shown and the icon fade hidden, whatever the index.
		m_Box_fade.gameObject.SetActive(true);
		m_Icon_fade.gameObject.SetActive(false);
		
		// Every box is hidden first, so at most one stays visible. An index outside 1–8 leaves
		// them all hidden. For example, index 3 shows only m_Box_3.
		m_Box_1.gameObject.SetActive(false);
		m_Box_2.gameObject.SetActive(false);
		m_Box_3.gameObject.SetActive(false);
		m_Box_4.gameObject.SetActive(false);
		m_Box_5.gameObject.SetActive(false);
		m_Box_6.gameObject.SetActive(false);
		m_Box_7.gameObject.SetActive(false);
		m_Box_8.gameObject.SetActive(false);
		
		if(index == 1)
		{
			m_Box_1.gameObject.SetActive(true);
		}
		
		if(index == 2)
		{
			m_Box_2.gameObject.SetActive(true);
		}
		
		if(index == 3)
		{
			m_Box_3.gameObject.SetActive(true);
		}
		
		if(index == 4)
		{
			m_Box_4.gameObject.SetActive(true);
		}
		
		if(index == 5)
		{
			m_Box_5.gameObject.SetActive(true);
		}
		
		if(index == 6)
		{
			m_Box_6.gameObject.SetActive(true);
		}
		
		if(index == 7)
		{
			m_Box_7.gameObject.SetActive(true);
		}
		
		if(index == 8)
		{
			m_Box_8.gameObject.SetActive(true);
		}
	}
}
