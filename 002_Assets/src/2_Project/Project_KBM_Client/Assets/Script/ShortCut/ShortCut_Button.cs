using UnityEngine;

// The "Go" button of the level-up popup (PopLevelUpInfo.m_ObjShortCutBtn): to the new contents of the level
public class ShortCut_Button : MonoBehaviour 
{
	public void OnClick()
	{
		ShortCut_Controller.instance.CallShortCutLevelUp();
	}
}
