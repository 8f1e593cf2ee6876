/*
 * Each click moves to the next language index, saves it through the module manager, then reloads
 * fonts and localized assets.
 */
using UnityEngine;

public class Language_Button : MonoBehaviour {

	public GameObject m_Language_Text;
	public GameObject m_Language_Text_BG;
	
	private int m_Language_Number;
			
	void OnClick(){
		
		m_Language_Number++;
		
		// Stepping from 2 jumps to 5, and stepping past 6 wraps to 0, so clicks cycle 0, 1, 2, 5,
		// 6.
		if(m_Language_Number == 3){
			m_Language_Number = 5;
		}
		
		if(m_Language_Number >= 7){
			m_Language_Number = 0;
		}
		
		ValrefenModuleManager.instance.CallC2SSaveLanguageCode(m_Language_Number);
		LocalizeManager.instance.LoadFontResource();
		LocalizeManager.instance.LoadLoacalAssetChange();
	}
	
	public void SetLanguageIdx(int iLanguage){
		m_Language_Number = iLanguage;
	}
}
