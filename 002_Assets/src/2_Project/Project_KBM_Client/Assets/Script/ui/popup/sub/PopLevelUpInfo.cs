/*
 * Shows the new-content section of the level-up popup that ShortCut_Controller fills. Awake
 * localizes the shortcut button label once. ShowNewContents sets the summary text and its font,
 * turns on one icon chosen by name and shows or hides the button. HideNewContents hides the whole
 * section.
 */
using UnityEngine;

public class PopLevelUpInfo : MonoBehaviour {
	
	public GameObject 		m_ObjNewContents;
	public GameObject 		m_ObjIcon;
	public GameObject 		m_LabelNewContentsInfo;
	
	public GameObject 		m_ObjShortCutBtn;
	public GameObject 		m_LabelShortCut;
	
	void Awake()
	{
		LocalizeManager.instance.SetLocalTextKey(m_LabelShortCut,String_Define.T_String.TB_POWERUP_GO);
	}
	
	public void ShowNewContents(string _NewContentsSummary, string _IconName, bool _ShorCutVisible)
	{		
		m_ObjNewContents.SetActive(true);	
		
		m_LabelNewContentsInfo.GetComponent<UILabel>().text = _NewContentsSummary;
		LocalizeManager.instance.SetLaocalizeFont(m_LabelNewContentsInfo);
		
		m_ObjIcon.SetActive(true);
		// Includes inactive children and m_ObjIcon itself. The child named _IconName is turned on,
		// the root stays on and every other child is turned off, so when no child matches, no icon
		// shows.
		Transform[] objTemp = m_ObjIcon.GetComponentsInChildren<Transform>(true);
		foreach(Transform Child in objTemp)
		{
				if(Child.name == _IconName)
				{
					Child.gameObject.SetActive(true);
				}
				else if(Child.name != m_ObjIcon.name)
				{
					Child.gameObject.SetActive(false);
				}
				else
				{
					Child.gameObject.SetActive(true);
				}	
			
		}
		
		m_ObjShortCutBtn.gameObject.SetActive(_ShorCutVisible);
	}
	
	public void HideNewContents()
	{
		m_ObjNewContents.SetActive(false);		
	}
}
