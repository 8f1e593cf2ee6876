/*
 * Loads the user's state and arena rankings when a battle menu is entered and applies the reply.
 * The send method carries only the command time but stores whether this is a revenge battle and
 * which arena it targets; ReceiveMessage reads both back. On error code 0 it replaces the user
 * info and updates the ranking timer and rank shop reward. Then, only while the game state is
 * VIEW_BATTLE_ARENA, it either opens the pre-battle arena menu or, for a revenge battle, reloads
 * the given arena lobby and searches it. Errors clear the success flag and show an error view.
 */
using UnityEngine;
using JsonFx.Json;
using System.Collections.Generic;

/*
    パケットオブジェクトとして利用するクラスのため、
    プロパティは他クラスで使用されずとも変数名は失わないこと。
*/

public class ComeInBattlePacket : MonoBehaviour
{
    #region Private, protected properties

    //レシーブデータを受けたか
    bool m_bReceiveSuccessFlag;
    //リベンジバトルなのかどうか
    bool ReBattleFlag;
    //リベンジバトルする剣神祭のID
    int ReArenaID;
    #endregion

    #region Public methods

    //インスタンス
    static ComeInBattlePacket s_Instance = null;
    /// <summary>
    /// Same cached-lookup-or-create singleton pattern as the other packet classes.
    /// </summary>
    public static ComeInBattlePacket instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(ComeInBattlePacket)) as ComeInBattlePacket;
                if (s_Instance == null)
                {
                    //シングルトンゲームオブジェクトの作成
			        GameObject singletonObj = new GameObject("ComeInBattlePacket");
			        s_Instance = singletonObj.AddComponent(typeof(ComeInBattlePacket)) as ComeInBattlePacket;	
                }
            }
            return s_Instance;
        }
    }
    
    void OnApplicationQuit()
    {
        s_Instance = null;
    }
    //初めだけ。Startだとネストの関係で他の奴のStartが先に呼ばれてしまうので
    //特別処理を。
    void Awake()
    {
        DontDestroyOnLoad(this);
        m_bReceiveSuccessFlag = false;
    }

    //手番パケット送信指令
    public void ComeInBattlePacketSendMessage(int ArenaID = 0, bool ReBattle = false)
    {
        SendPacket sendData = new SendPacket();
        //戦闘開始指令
        sendData.iCommandTime = UserManager.instance.GetCommandTime();

        // Stored for ReceiveMessage. With the defaults (0, false) a reply in the arena view opens
        // the normal pre-battle menu instead of reloading an arena.
        ReBattleFlag = ReBattle;
        ReArenaID = ArenaID;
        //条件分け
        if (!SettingManager.instance.GetPostUse())
        {
            //JSON形式にしてプロトコルへ
            string jsonText = JsonWriter.Serialize(sendData);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.COME_IN_BATTLE,
                                                       jsonText);

        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.COME_IN_BATTLE,
                                                           sendData);

        }
        // Reset after queuing, so callers polling the flag wait for this request's reply.
        m_bReceiveSuccessFlag = false;
    }
    
    //メッセージを受け取り
    public void ReceiveMessage(string strMessage)
    {
        //解析
        ReceivePacket receiveData = JsonReader.Deserialize<ReceivePacket>(strMessage);

        //エラー判定
        if (receiveData.iErrorCode == 0)
        {
            // The user info is replaced by the reply's user object outright, and the timer and
            // reward flag are updated in any game state before the arena checks run.
            m_bReceiveSuccessFlag = true;
            //ユーザー情報を差し替える
            UserManager.instance.UserInfoValue = receiveData.user;

            //応援ランキングボタンの点滅設定
            ValrefenPushManager.instance.SetHeroBattleRankingTimer(receiveData.rankingTimer.iRankingDateTo);

            RankingShopManager.instance.SetRankShopReward(receiveData.bExistRankReward);

            //Open_In_Menu_Barをした直接的な記述
            if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BATTLE_ARENA
                && ReBattleFlag == false)
            {
                //戦前のメニューを開く
                RankingManager.instance.SetComeInBattleUserRankList(receiveData.userRanking_list);

                RankingManager.instance.SetComeInBattleArenaInfo(receiveData.iAtt,
                                                                 receiveData.iHp,
                                                                 receiveData.iStraightVictoriesInArena,
                                                                 receiveData.iFreeBattleCoupon);

                //ランキング情報を作成
                Total_Scroll_Manager.instance.Create_Battle_Arena_Scroll_Frame();

                //戦前メニューを開く
                Game_Ui_Controller.instance.Set_Open_In_Menu_Bar(21);

                // Total wins add iWinCount over every ranking entry. Entries with 4, 2 and 0 wins
                // give 6, and an empty list gives 0; this total and the win streak go to the hero
                // battle settings.
                int totalWin = 0;

                for (int i = 0; i < receiveData.userRanking_list.Count; i++)
                {
                    totalWin += receiveData.userRanking_list[i].iWinCount;
                    
                }

                RankingShopManager.instance.RankShopTimer(receiveData.rankingTimer);

                //応援ランキングのレベル、連勝のマークを出す
                Game_Ui_Controller.instance.m_N_In_PVP_Menu.GetComponent<Hero_Battle_Setting>().Set_Hero_Battle(totalWin,
                                                                                                                receiveData.iStraightVictoriesInArena);
            }
            else if (GameStateManager.instance.GetGameState() == GameStateManager.GAME_STATE.VIEW_BATTLE_ARENA
                && ReBattleFlag == true)
            {
                //戦前のメニューを開く
                RankingManager.instance.SetComeInBattleUserRankList(receiveData.userRanking_list);

                RankingManager.instance.SetComeInBattleArenaInfo(receiveData.iAtt,
                                                                 receiveData.iHp,
                                                                 receiveData.iStraightVictoriesInArena,
                                                                 receiveData.iFreeBattleCoupon);

                // An arena id of 0 skips the lobby reload and search. Any other id is looked up in
                // the arena table, recorded as the viewed arena, shown, and then sent to
                // SearchGroundPacket.
                if (ReArenaID != 0)
                {
                    ArenaTable ViewArena = TableManager.instance.GetArenaTableOnStaticID(ReArenaID);
                    //OldArenaIDを設定しておく
                    RankingManager.instance.SetViewArenaID(ReArenaID);

                    //闘技場の情報を見せます
                    ViewArenaLobby_Manager.instance.ShowViewArenaLobby(ViewArena);

                    //包んだ情報を渡して、出現させる
                    SearchGroundPacket.instance.SearchGroundPacketSendMessage(ReArenaID);
                }
            }
        }
        else
        {
            // The flag is cleared before the error is shown, and the user info stays unchanged.
            m_bReceiveSuccessFlag = false;
            //エラー表示
            SysComManager.instance.ViewErrorCheck(receiveData.iErrorCode);
        }

    }

    //戦闘開始指令成功可否情報
    public bool GetReceiveSuccessFlag()
    {
        return m_bReceiveSuccessFlag;
    }
    #endregion

    #region SendPacket
    /// <summary>
    /// Only the command time is sent; the revenge flag and arena id stay on the client.
    /// </summary>
    private class SendPacket
    {
        //指令要求時がわかるように指定
        public long iCommandTime;
    }
    #endregion

    #region ReceivePacket
    private class ReceivePacket
    {
        public int iErrorCode;
        public string szErrorMsg = string.Empty;

        //連勝数数
        public int iStraightVictoriesInArena;

        //剣聖祭のボーナス値及び自分自分の値
        public int iAtt;

        /// <summary>
        /// Passed to RankingManager together with iAtt, the win streak and the free battle coupon
        /// count.
        /// </summary>
        public int iHp;

        //baseに付与する「剣解放」の機会数をこのPacketで受け取る。（「DailyDataManager」に管理させる）
        public int iFreeBattleCoupon;  

        //最終更新時から順位報酬時間が過ぎている場合、trueをセット（ランキング報酬が存在する = 受領可能）
        public bool bExistRankReward;

        //上位ランキングを表示させる分
        public List<RankingManager.UserArenaRanking> userRanking_list = new List<RankingManager.UserArenaRanking>();

        //ユーザ情報
        public UserManager.UserDto user = new UserManager.UserDto();
        
        //ランキング時間の最終情報
        public TimerManager.RankingTimerDto rankingTimer = new TimerManager.RankingTimerDto();
    }
    #endregion
}
