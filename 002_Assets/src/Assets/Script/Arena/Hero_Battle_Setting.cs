/*
 * Fills the arena hero-battle panel with the user's avatar, flag, nickname and the win, trophy and
 * streak counts, then runs a countdown for the ranking shop. Set_Hero_Battle binds the shared
 * TimerManager display to the reward-time label, starts a limit timer and picks the ranking shop
 * state from which event-time checks pass. LateUpdate then advances that timer every frame. When
 * the timer check reports true, LateUpdate lets RankingShopManager update its state; otherwise it
 * refreshes the timer display.
 */
using UnityEngine;

public class Hero_Battle_Setting : MonoBehaviour {
	
	public GameObject m_User_Img;
	public GameObject m_User_Flag;
	public GameObject m_User_Name;
	public GameObject m_Battle_Season_WinLose;
	public GameObject m_Battle_Trophy;
	public GameObject m_Battle_Winning;
	public GameObject m_Reward_Time;
	
	private bool RankShopOpen = false;

	private int m_iRankingDateTo = 0;

	public void Set_Hero_Battle(int WinCount, int StraightVictoriesCount) {
		// Each call builds new materials, so the avatar and the flag each get their own material
		// carrying their own _MainTex texture.
		Material UserImgMaterial = new Material( Shader.Find ("Unlit/Transparent Colored") ); 
		
		UserImgMaterial.SetTexture( "_MainTex", UserManager.instance.GetAvataImage() );
		m_User_Img.GetComponent<UITexture>().material = UserImgMaterial;
		
		Material UserFlagMaterial = new Material( Shader.Find ("Unlit/Transparent Colored") ); 
		
		UserFlagMaterial.SetTexture( "_MainTex", UserManager.instance.GetFlagIamage() );
		m_User_Flag.GetComponent<UITexture>().material = UserFlagMaterial;
		
		m_User_Name.GetComponent<UILabel>().text = UserManager.instance.UserInfoValue.szNickname;
        LocalizeManager.instance.SetLaocalizeFont(m_User_Name.gameObject);

		LocalizeManager.instance.SetLocalTextKey(m_Battle_Season_WinLose.gameObject, String_Define.T_String.TB_ARENA_RANK_WIN, WinCount.ToString());
        LocalizeManager.instance.SetLocalTextKey(m_Battle_Trophy.gameObject, String_Define.T_String.TB_ARENA_RANK_TROPHY, UserManager.instance.UserInfoValue.iTrophy.ToString());
        LocalizeManager.instance.SetLocalTextKey(m_Battle_Winning.gameObject, String_Define.T_String.TB_ARENA_STRAIGHT_WIN, StraightVictoriesCount.ToString());		

        // Drops any earlier temporary timer object before this panel's reward-time label becomes
        // the timer display.
        TimerManager.instance.DestroyTempTimerObj();
		TimerManager.instance.SetTimerDisplayObj(m_Reward_Time.gameObject);

		TimerManager.RankingTimerDto RankShopTimeSetting = RankingShopManager.instance.GetRankShopTime();

		// Counts down toward the sale start first; the second check below can retarget the timer
		// to the ranking end time.
		TimerManager.instance.InitLimitTimer(RankShopTimeSetting.iSaleDateFrom);

		// The checks run in sequence, so a later match overrides an earlier one: SEARCHING when
		// the ranking-start check is false and the sale-start check true, BUYITEM when the
		// sale-start check is false and the ranking-end check true. If no check matches, the shop
		// state is left unchanged.
		if (!TimerManager.instance.CheckEventTimer(RankShopTimeSetting.iRankingDateFrom) && TimerManager.instance.CheckEventTimer(RankShopTimeSetting.iSaleDateFrom)) {
			RankingShopManager.instance.SetRankShopState(RankingShopManager.RANKSHOPSTATE.SEARCHING);
		} // if

		if (!TimerManager.instance.CheckEventTimer(RankShopTimeSetting.iSaleDateFrom) && TimerManager.instance.CheckEventTimer(RankShopTimeSetting.iRankingDateTo)) {
			TimerManager.instance.InitLimitTimer(RankShopTimeSetting.iRankingDateTo);
			RankingShopManager.instance.SetRankShopState(RankingShopManager.RANKSHOPSTATE.BUYITEM);
		} // if
		
		// Evaluated last, so a false ranking-end check forces NOTSEARCH even when an earlier
		// branch already set SEARCHING or BUYITEM.
		if (!TimerManager.instance.CheckEventTimer(RankShopTimeSetting.iRankingDateTo)) {

			RankingShopManager.instance.SetRankShopState(RankingShopManager.RANKSHOPSTATE.NOTSEARCH);

		} // if
	}
	
	/// <summary>
	/// Runs after every Update with this frame's delta, so the countdown advances once per frame.
	/// </summary>
	void LateUpdate() {
		if (TimerManager.instance.UpdateTimerChecking(Time.deltaTime) == true) {
			RankingShopManager.instance.RankingShopUpdateState();
		} else {
            TimerManager.instance.DisplayTempTimerObj();
		}
	}
}
