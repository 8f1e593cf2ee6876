/*
 * Tracks whether a placement marker overlaps an object tagged "Grid", tinting its material
 * translucent red while blocked and green otherwise; callers read the flag with GetEnableBuild or
 * override it with SetEnableBuild.
 */
using UnityEngine;

public class BuildGridObject : MonoBehaviour {

	public float m_fMoveGrid;

	Color m_vGreenColor = new Color(0.0f, 1.0f, 0.0f, 0.3f);
	Color m_vRedColor = new Color(1.0f, 0.0f, 0.0f, 0.3f);

	bool m_bEnableBuild = true;

	void Awake()
	{
		m_bEnableBuild = true;

		gameObject.renderer.material.color = m_vGreenColor;
	}
	
	void OnTriggerEnter(Collider otherObj)
	{
		if(otherObj.gameObject.tag == "Grid")
		{
			m_bEnableBuild = false;
			gameObject.renderer.material.color = m_vRedColor;
		}
	}

	void OnTriggerStay(Collider otherObj)
	{
		if(otherObj.gameObject.tag == "Grid")
		{
			m_bEnableBuild = false;
			gameObject.renderer.material.color = m_vRedColor;
		}
	}

	void OnTriggerExit(Collider otherObj)
	{
		// Any collider leaving, whatever its tag, marks the spot buildable again.
		m_bEnableBuild = true;
		gameObject.renderer.material.color = m_vGreenColor;
	}

	public void SetEnableBuild(bool bFlag)
	{
		m_bEnableBuild = bFlag;
	}

	public bool GetEnableBuild()
	{
		return m_bEnableBuild;
	}

	public float GetMoveGrid()
	{
		return m_fMoveGrid;
	}
}
