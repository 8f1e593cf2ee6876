/*
 * Shows floating reward numbers at a touch point and removes them after a fixed time.
 * Field_Number_Setting configures the child icons and labels of the m_objFieldNumber template from
 * the reward amounts, bounces the matching top-bar icons, then clones the template at the touch
 * position. Each clone is tracked in m_Field_Number_Frame, with its elapsed time at the same index
 * in m_Field_Number_Time. Update advances those times and destroys clones older than 4.3 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FieldNumberManager : MonoBehaviour {

	

	public GameObject m_objFieldNumber;

	float m_Drop_Time;

	GameObject Number_Frame;

	/// <summary>
	/// Parallel to m_Field_Number_Time: index i in both lists describes the same spawned clone, so
	/// entries are added and removed in pairs.
	/// </summary>
	ArrayList m_Field_Number_Frame = new ArrayList ();
	ArrayList m_Field_Number_Time = new ArrayList ();
	
	static FieldNumberManager s_Instance = null;
	/// <summary>
	/// Returns the first FieldNumberManager found in the scene. If none exists it creates a new
	/// GameObject carrying one, and it caches the result in s_Instance.
	/// </summary>
	public static FieldNumberManager instance
	{
		get
		{
			if( s_Instance == null )
			{
				s_Instance = FindObjectOfType(typeof(FieldNumberManager)) as FieldNumberManager;
				if( s_Instance == null )
				{
					GameObject sTopObject = new GameObject("FieldNumberManager");
					s_Instance = sTopObject.AddComponent(typeof(FieldNumberManager)) as FieldNumberManager;
				}
			}
			
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		s_Instance = null;
	}

	void Awake()
	{

	}

	void Update()
	{
		// Each timer grows by the frame's delta time. Once it passes 4.3 seconds, its entry is
		// zeroed and removed by value, and the clone at the same index is destroyed and taken out
		// of m_Field_Number_Frame.
		for(int i=0; i < m_Field_Number_Time.Count; i++)
		{
			m_Field_Number_Time[i] = ((float)m_Field_Number_Time[i])+Time.deltaTime;

			if((float)m_Field_Number_Time[i] > 4.3f)
			{
				m_Field_Number_Time[i] = 0.0f;
				m_Field_Number_Time.Remove((float)m_Field_Number_Time[i]);

				Destroy(((GameObject)m_Field_Number_Frame[i]).gameObject);
				m_Field_Number_Frame.Remove((GameObject)m_Field_Number_Frame[i]);
			}
		}
	}

	public enum FieldNumber_Mode
	{
		EXP_MODE=0,
		MONEY_MODE	
	};

	public void Field_Number_Setting(Vector3 TouchPos, int Coin, int Exp, int Mana, int Unit, FieldNumber_Mode Field_Mode)
	{		
		transform.rotation = Quaternion.Euler(330,45,180);
		
		// The timer is appended here and the clone is appended at the end of the method, so both
		// land at the same index.
		m_Field_Number_Time.Add(m_Drop_Time);
		
		// These settings go onto the template itself, not onto a clone. Instantiate below copies
		// whatever state they leave, so earlier clones keep their own copies and a later call only
		// shapes the next clone.
		Transform[] sChildTransform = m_objFieldNumber.GetComponentsInChildren<Transform>(true);
		foreach(Transform transform in sChildTransform)
		{
			if(transform.name == "Coin")
			{
				if(Coin > 0)
				{
					transform.gameObject.SetActive(true);
				}
				else
				{
					transform.gameObject.SetActive(false);
				}
			}
			if(transform.name == "EXP")
			{
				if(Exp > 0)
				{
					transform.gameObject.SetActive(true);
				}
				else
				{
					transform.gameObject.SetActive(false);
				}
			}
			if(transform.name == "Mana")
			{
				if(Mana > 0)
				{
					transform.gameObject.SetActive(true);
				}
				else
				{
					transform.gameObject.SetActive(false);
				}
			}			
			if(transform.name == "unit")
			{
				if(Unit > 0)
				{
					transform.gameObject.SetActive(true);
				}
				else
				{
					transform.gameObject.SetActive(false);
				}
			}
			
			if(transform.name == "_coin")
			{
				transform.GetComponent<UILabel>().text = "+"+Coin.ToString();
			}
			if(transform.name == "_mana")
			{
				transform.GetComponent<UILabel>().text = "+"+Mana.ToString();
			}
			if(transform.name == "_unit")
			{
				transform.GetComponent<UILabel>().text = "+"+Unit.ToString();
			}
			// Shifts the unit icon to x = -0.25 when the count has two or more digits, e.g. Unit
			// 12. Smaller counts leave the position as it already is on the template.
			if(transform.name == "unit")
			{
				if(Unit >= 10)
				{
					transform.transform.localPosition = new Vector3(-0.25f,transform.transform.localPosition.y,transform.transform.localPosition.z);
				}
			}
		}

		GameObject m_Top_Object = Ui_Link.instance.m_Top_Frame;
		Transform[] m_Icon_Ani_Play = m_Top_Object.GetComponentsInChildren<Transform>(true);
		// Bounces the top-bar icon for each reward kind above zero: Icon2_ani for coins, Icon1_ani
		// for units and Icon4_ani for mana.
		foreach(Transform transform in m_Icon_Ani_Play)
		{
			if(transform.name == "Icon2_ani" && Coin > 0)
			{
				transform.animation.Play("Top_icon_bounce");
			}
			if(transform.name == "Icon1_ani" && Unit > 0)
			{
				transform.animation.Play("Top_icon_bounce");
			}
			if(transform.name == "Icon4_ani" && Mana > 0)
			{
				transform.animation.Play("Top_icon_bounce");
			}
		}
		

		// The clone is placed at TouchPos with a fixed rotation and recorded so Update can expire
		// it.
		Number_Frame = (GameObject)Instantiate(m_objFieldNumber, TouchPos, Quaternion.Euler(30,225,0));
		m_Field_Number_Frame.Add(Number_Frame);
	}
}
