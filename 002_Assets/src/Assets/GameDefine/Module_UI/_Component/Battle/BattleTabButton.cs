/*
 * Switches the battle lobby between the PVP and arena tabs when clicked. The inspector field
 * m_BattleTab picks which tab this button selects. The click sets BattleManager's battle type and
 * tab, shows the matching tab button and dims the other tab's label. It then walks every child of
 * the in-main menu and relabels the text objects by name: arena keys on the arena tab, and
 * otherwise PVP keys plus the player's birth stone name and a jewel icon.
 */
using UnityEngine;


public class BattleTabButton : MonoBehaviour {

	public BattleManager.BATTLE_TAB		m_BattleTab;
	public GameObject m_PVP_TabButton;
	public GameObject m_PVP_TextButton;
	public GameObject m_PVP_HERO_TabButton;
	public GameObject m_PVP_HERO_TextButton;
	
	
	private void OnClick()
	{
		Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_OBJECT, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
		
		Ui_Link.instance.Destroy_Popup_Card();
		Game_Ui_Controller.instance.In_ScrollReset();
		
		// A tab value other than PVP_BATTLE or ARNEA_BATTLE changes no state here, and the relabel
		// below then follows whatever tab BattleManager already holds.
		if(m_BattleTab == BattleManager.BATTLE_TAB.PVP_BATTLE)
		{
			BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_PVP;
			BattleManager.instance.SetBattleTab(BattleManager.BATTLE_TAB.PVP_BATTLE);
			m_PVP_TabButton.SetActive(true);
			m_PVP_HERO_TabButton.SetActive(false);
			// The label keeps its RGB and only its alpha changes: 1 for the selected tab and 0.15
			// for the other one.
			m_PVP_TextButton.GetComponent<UILabel>().color = new Color(m_PVP_TextButton.GetComponent<UILabel>().color.r, m_PVP_TextButton.GetComponent<UILabel>().color.g, m_PVP_TextButton.GetComponent<UILabel>().color.b, 1);
			m_PVP_HERO_TextButton.GetComponent<UILabel>().color = new Color(m_PVP_HERO_TextButton.GetComponent<UILabel>().color.r, m_PVP_HERO_TextButton.GetComponent<UILabel>().color.g, m_PVP_HERO_TextButton.GetComponent<UILabel>().color.b, 0.15f);
		}
		else if(m_BattleTab == BattleManager.BATTLE_TAB.ARNEA_BATTLE)
		{
			BattleManager.instance.BattleTypeValue = BattleManager.BATTLE_TYPE.BATTLE_TYPE_ARENA;
			BattleManager.instance.SetBattleTab(BattleManager.BATTLE_TAB.ARNEA_BATTLE);
			m_PVP_TabButton.SetActive(false);
			m_PVP_HERO_TabButton.SetActive(true);
			m_PVP_TextButton.GetComponent<UILabel>().color = new Color(m_PVP_TextButton.GetComponent<UILabel>().color.r, m_PVP_TextButton.GetComponent<UILabel>().color.g, m_PVP_TextButton.GetComponent<UILabel>().color.b, 0.15f);
			m_PVP_HERO_TextButton.GetComponent<UILabel>().color = new Color(m_PVP_HERO_TextButton.GetComponent<UILabel>().color.r, m_PVP_HERO_TextButton.GetComponent<UILabel>().color.g, m_PVP_HERO_TextButton.GetComponent<UILabel>().color.b, 1);
		}

		
		////	전체 라벨 리셋
		
		GameObject ObjText = Game_Ui_Controller.instance.m_N_In_Main_Menu;
		// GetComponentsInChildren includes the root transform and all descendants, and each one is
		// matched by its exact GameObject name.
		Transform[] Trans = ObjText.GetComponentsInChildren<Transform>() ;
		
		foreach (Transform trans in Trans)
		{
			// The tab is read back from BattleManager, so it reflects the value set just above.
			if(BattleManager.instance.GetBattleTab() == BattleManager.BATTLE_TAB.ARNEA_BATTLE)
			{
			if(trans.name == "_Text_(grade)")
			{
			LocalizeManager.instance.SetLocalTextKey(trans.gameObject,String_Define.T_String.TB_USER_BATTLE_CLASS);
			}
			
			if(trans.name == "_Text_(WinPoint)")
			{
			LocalizeManager.instance.SetLocalTextKey(trans.gameObject,String_Define.T_String.TB_ARENAPOINT);
			}
			
			if(trans.name == "_Text_(Rank)")
			{
			LocalizeManager.instance.SetLocalTextKey(trans.gameObject,String_Define.T_String.TB_WORLD_RANK);
			}
			
			if(trans.name == "_Text_(point)")
			{
			LocalizeManager.instance.SetLocalTextKey(trans.gameObject,String_Define.T_String.TB_HONOR_POINT);
			}
			}
			else
			{
			if(trans.name == "_Text_(grade)")
			{
			LocalizeManager.instance.SetLocalTextKey(trans.gameObject, String_Define.T_String.TB_ARMY_ATTACK);
			}
			
			if(trans.name == "_Text_(WinPoint)")
			{
			LocalizeManager.instance.SetLocalTextKey(trans.gameObject, String_Define.T_String.TB_ITEM_OPTION_HP);
			}
			
			if(trans.name == "_Text_(Rank)")
			{
			LocalizeManager.instance.SetLocalTextKey(trans.gameObject, String_Define.T_String.TB_BATTLE_WIN_LOSE_COUNT);
			}
			
			if(trans.name == "_Text_(point)")
			{
			// The label shows the name of the birth stone table row whose iMonth equals the user's
			// birth stone month. If several rows match, the last one wins.
			for( int i = 0 ; i < TableManager.instance.GetBirthStoneTableMap().Count ; i++ )
			{
				BirthStoneTable Table = TableManager.instance.GetBirthStoneTableMap()[i];
				if(Table.iMonth == UserManager.instance.GetUserBattleInfo().iBirthStoneMonth)
				{
					trans.GetComponent<UILabel>().text = Table.szName;
					LocalizeManager.instance.SetLaocalizeFont(trans.gameObject);
				}
			}
			}
			
			
			if(trans.name == "jewel")
			{
			// Each matching "jewel" object gets a new Icon_jewel instance parented under it, with
			// the prefab's local transform values copied.
			GameObject OriginalPrefab = Resources.Load("Prefab/UI/Icon_jewel") as GameObject;
			GameObject clone = Instantiate(OriginalPrefab, new Vector3(0f,0f,0.0001f), Quaternion.Euler( 0f,0f,0.0001f)) as GameObject;
			clone.transform.parent = trans.transform;
			clone.transform.localPosition = OriginalPrefab.transform.localPosition;
			clone.transform.localRotation = OriginalPrefab.transform.localRotation;
			clone.transform.localScale = OriginalPrefab.transform.localScale;
			
			// For each i from 0 to 11, the child "jewel_" plus i+1 padded to two digits is hidden
			// unless it is the user's month. For example, month 3 leaves only jewel_03 active.
			for(int i = 0 ; i < 12; i++)
			{
				Transform[] Trans1 = clone.GetComponentsInChildren<Transform>() ;
			
				foreach(Transform trans2 in Trans1)
				{
					if(trans2.name == "jewel_" + (i + 1).ToString("d2"))
					{
						if(i+1 != UserManager.instance.GetUserBattleInfo().iBirthStoneMonth)
							trans2.gameObject.SetActive(false);
					}
				}
			}

			// The clone is handed to Ui_Link as the popup card, which Destroy_Popup_Card at the
			// start of OnClick removes.
			Ui_Link.instance.Set_Popup_Card(clone);
			}
			}
			
			
		}
	}
}
