/*
 * In Awake, activates one of five logo objects based on the language code from the module manager
 * and deactivates the other four.
 */
using UnityEngine;

public class Main_Title_Logo : MonoBehaviour {

	public GameObject m_objLogoJP;
	public GameObject m_objLogoKR;
	public GameObject m_objLogoUS;
	public GameObject m_objLogoCN_A;
	public GameObject m_objLogoCN_B;

	void Awake(){
		// KOR, ENG, JPN, ZHO and CHI each select their own logo. Any other code falls back to the
		// US logo, the same one ENG shows.
		switch(ValrefenModuleManager.instance.CallC2SGetLanguage()){
			// Placing default first does not change matching; it runs only when no case label
			// equals the code.
			default :
				m_objLogoJP.SetActive(false);
				m_objLogoKR.SetActive(false);
				m_objLogoUS.SetActive(true);
				m_objLogoCN_A.SetActive(false);
				m_objLogoCN_B.SetActive(false);
			break;
			case "KOR" :  
				m_objLogoJP.SetActive(false);
				m_objLogoKR.SetActive(true);
				m_objLogoUS.SetActive(false);
				m_objLogoCN_A.SetActive(false);
				m_objLogoCN_B.SetActive(false);
			break;
			case "ENG":
				m_objLogoJP.SetActive(false);
				m_objLogoKR.SetActive(false);
				m_objLogoUS.SetActive(true);
				m_objLogoCN_A.SetActive(false);
				m_objLogoCN_B.SetActive(false);
			break;
			case "JPN":
				m_objLogoJP.SetActive(true);
				m_objLogoKR.SetActive(false);
				m_objLogoUS.SetActive(false);
				m_objLogoCN_A.SetActive(false);
				m_objLogoCN_B.SetActive(false);
			break;
			case "ZHO":
				m_objLogoJP.SetActive(false);
				m_objLogoKR.SetActive(false);
				m_objLogoUS.SetActive(false);
				m_objLogoCN_A.SetActive(true);
				m_objLogoCN_B.SetActive(false);
			break;
			case "CHI":
				m_objLogoJP.SetActive(false);
				m_objLogoKR.SetActive(false);
				m_objLogoUS.SetActive(false);
				m_objLogoCN_A.SetActive(false);
				m_objLogoCN_B.SetActive(true);
			break;
		}
	}
}
