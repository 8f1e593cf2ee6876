using UnityEngine;

public class CopyRightSetting : MonoBehaviour {


	public GameObject m_CopyRight_Text;

	void Awake()
	{
		// Built once in Awake, so later changes to m_szQAVersion are not shown.
		m_CopyRight_Text.GetComponent<UILabel>().text = "$ 2014 Northwind Studio Corp. V." + SettingManager.instance.m_szQAVersion;
	}

}; // class CopyRightSetting : MonoBehaviour
