/*
 * On OK, hides the optional download alert and turns off CDNManager's download prompt.
 */
using UnityEngine;
public class PopupOK_CDN : MonoBehaviour
{
	public GameObject m_objDownEnableUI;
	
	void OnClick()
	{
		if( m_objDownEnableUI )
		{
			//DLアラート非表示
			m_objDownEnableUI.SetActive(false);
		}
		CDNManager.instance.SetViewAskDownloadUI(false);
	}
	
}
