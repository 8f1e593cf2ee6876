/*
 * Lazily found or created singleton that survives scene loads and fills the arena lobby panel for
 * one arena table entry. ShowViewArenaLobby walks every child transform of the in-battle arena
 * panel, inactive ones included, and sets each child by its object name. It shows the title image
 * for arena IDs 1 to 3 and fills the war-type and arena-name labels. It also sets the rank icon
 * and rank text, and picks which cost box (coupon or mana) is shown.
 */
using UnityEngine;

public class ViewArenaLobby_Manager : MonoBehaviour {

	private static ViewArenaLobby_Manager s_Instance = null; 	
	
	/// <summary>
	/// Returns the cached instance if there is one. Otherwise it uses the first one found in the
	/// scene, or else adds the component to a new GameObject, so callers get a component even when
	/// none was placed in the scene.
	/// </summary>
	public static ViewArenaLobby_Manager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(ViewArenaLobby_Manager)) as ViewArenaLobby_Manager;
				if (s_Instance == null)
				{		
					GameObject go = new GameObject("ViewArenaLobby_Manager");
					s_Instance = go.AddComponent(typeof(ViewArenaLobby_Manager)) as ViewArenaLobby_Manager;
				}
			}
			return s_Instance;
		}
	}
	
	void OnApplicationQuit()
	{
		// Clears the cached reference on quit, so a later access looks up or creates the instance
		// again.
		s_Instance = null;
	}
	
	void Awake() 
	{
		// Keeps this component's GameObject alive across scene loads, so the cached singleton
		// stays valid.
		DontDestroyOnLoad(this);
	}
	
	public void ShowViewArenaLobby(ArenaTable m_ArenaTable) {
		// 랭킹 정보입니다
		int myRank = RankingManager.instance.GetMyArenaRank(m_ArenaTable.iID);
				
		// Passing true includes inactive children, so hidden titles and cost boxes are still found
		// and can be switched on. The array also holds the panel's own transform.
		Transform[] allChildren = Game_Ui_Controller.instance.m_N_In_Battle_Arena.GetComponentsInChildren<Transform>(true);
		
		foreach (Transform child in allChildren)
		{
			// 일반전
			if (child.name == "pvp_title_01") {
				// With ID 1, 2 or 3, exactly one of the three title objects ends up active; any
				// other ID hides all three.
				if (m_ArenaTable.iID == 1) {
					child.gameObject.SetActive(true);	
				} else {
					child.gameObject.SetActive(false);
				} // else
			} // if
				
			// 챔피언쉽
			if( child.name == "pvp_title_02" )
			{
				if (m_ArenaTable.iID == 2) {
					child.gameObject.SetActive(true);	
				} else {
					child.gameObject.SetActive(false);
				} // else
			}

			// 히어로 챔피언쉽
			if( child.name == "pvp_title_03" )
			{
				if (m_ArenaTable.iID == 3) {
					child.gameObject.SetActive(true);	
				} else {
					child.gameObject.SetActive(false);
				} // else
			}
						
			if( child.name == "_title" )
			{
				child.GetComponent<UILabel>().text = m_ArenaTable.szWarType;
                LocalizeManager.instance.SetLaocalizeFont(child.gameObject);
			}
					
			if( child.name == "_title2" )
			{
				child.GetComponent<UILabel>().text = m_ArenaTable.szArenaName;
                LocalizeManager.instance.SetLaocalizeFont(child.gameObject);
			}
			
			if (child.name == "icon_rank") {
				RankingManager.instance.ViewArenaClass(child.gameObject, RankingManager.instance.GetMyArenaRank(m_ArenaTable.iID), RankingManager.instance.GetArenaTotalRanker(m_ArenaTable.iID));
			}
			
			if (child.name == "_rank") {
				// A rank above the cut shows the cut number, and a rank of zero or less shows a
				// dash. With a cut of 100, rank 250 shows 100, rank 0 shows -, and rank 7 shows 7.
				if (myRank > RankingManager.instance.RankingMaxCutNumber) {
					child.GetComponent<UILabel>().text = RankingManager.instance.RankingMaxCutNumber.ToString();	
				} else if (myRank <= 0) {
					child.GetComponent<UILabel>().text = "-";			
				} else {
					child.GetComponent<UILabel>().text = RankingManager.instance.GetMyArenaRank(m_ArenaTable.iID).ToString();
				} // else
			}
			
			if (child.name == "_rank2") {
				// Shown with its localized text whenever the TB_RANK_BACK lookup returns anything
				// but "0"; otherwise hidden, whatever the rank.
				if (LocalizeManager.instance.GetLocalTextLanguage(String_Define.T_String.TB_RANK_BACK) != "0") {
					child.gameObject.SetActive(true);
					LocalizeManager.instance.SetLocalTextKey(child.gameObject, String_Define.T_String.TB_RANK_BACK);
				} else if (myRank <= 0) {
					child.gameObject.SetActive(false);
				} else {
					child.gameObject.SetActive(false);
				} // else
			}
			
			if( child.name == "cost1" )
			{
				// cost1 and cost2 are opposites: with at least one coupon the coupon box shows,
				// otherwise the mana cost box shows.
				if(RankingManager.instance.GetArenaInfo().iCoupon > 0)
				{
					child.gameObject.SetActive(false);
				}
				else
				{
					child.gameObject.SetActive(true);
				}
			} // if
			
			if( child.name == "cost2" )
			{		
				if(RankingManager.instance.GetArenaInfo().iCoupon > 0)
				{
					child.gameObject.SetActive(true);
				}
				else
				{
					child.gameObject.SetActive(false);
				}		
			} // if
			
			if( child.name == "_cost2" )
			{
				// The coupon count is prefixed with an asterisk, so 3 coupons shows *3.
				child.GetComponent<UILabel>().text = "*" + RankingManager.instance.GetArenaInfo().iCoupon;
			}
			
			if( child.name == "_cost1" )
			{
				child.GetComponent<UILabel>().text = "*" + m_ArenaTable.iManaCost.ToString();
			} // if
		}
	}
}
