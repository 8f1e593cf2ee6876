/*
 * On click, runs SysComManager's error handling if an error frame is assigned.
 */
using UnityEngine;

public class ErrorOKButton : MonoBehaviour
{

	public GameObject m_ErrorFrame;
	
	void OnClick()
	{
		if(!m_ErrorFrame) return;		
	 
		SysComManager.instance.ErrorProcess();
	}
}
