/*
 * Reports the outcome of a finished battle to the server and applies the reward reply.
 * BattleResultPacketSendMessage builds a request from BattleManager's win flag and damage list, or
 * a forced win with no damage. It keeps the win in m_bUserWin and queues the request either as a
 * JSON string or as an object, depending on SettingManager's post setting. ReceiveMessage parses
 * the JSON reply; on error code 0 it raises the success flag, sends the friend-battle push only if
 * the stored send was a win, and hands rewards and unsealed units to WinLose_Controller. Callers
 * poll GetReceiveSuccessFlag, which each send resets to false.
 */
using UnityEngine;
using JsonFx.Json;
using System.Collections.Generic;

/*
    パケットオブジェクトとして利用するクラスのため、
    プロパティは他クラスで使用されずとも変数名は失わないこと。
*/

public class BattleResultPacket : MonoBehaviour
{
    #region Private, protected properties
    //レシーブデータを受けたか
    bool m_bReceiveSuccessFlag;
    //バトルの結果フラグ
    bool m_bUserWin;
    #endregion

    #region Public methods

    //インスタンス
    static BattleResultPacket s_Instance = null;
    /// <summary>
    /// Returns the cached component, else the first one found in the loaded scenes, else a new
    /// GameObject carrying one; AddComponent runs Awake at once, so a created instance is already
    /// kept across loads and has a false flag before it is returned.
    /// </summary>
    public static BattleResultPacket instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(BattleResultPacket)) as BattleResultPacket;
                if (s_Instance == null)
                {
                    //シングルトンゲームオブジェクトの作成
			        GameObject singletonObj = new GameObject("BattleResultPacket");
			        s_Instance = singletonObj.AddComponent(typeof(BattleResultPacket)) as BattleResultPacket;	
                }
            }
            return s_Instance;
        }
    }

    void OnApplicationQuit()
    {
        // After quit the getter no longer holds a cached reference, so a later call searches again
        // and, finding none, builds a new object.
        s_Instance = null;
    }
    //初めだけ。Startだとネストの関係で他の奴のStartが先に呼ばれてしまうので
    //特別処理を。
    void Awake()
    {
        DontDestroyOnLoad(this);
        m_bReceiveSuccessFlag = false;
    }

    //バトルリザルト送信指令
    public void BattleResultPacketSendMessage(bool bDefaultWin = false)
    {
        SendPacket sendData = new SendPacket();
        sendData.iCommandTime = UserManager.instance.GetCommandTime();
        // A default win skips BattleManager entirely: the result goes out as a win with an empty
        // damage list.
        if (bDefaultWin)
        {
            sendData.bWin = true;
            sendData.userDamage_list = new List<BattleManager.ResultDamageInfo>();
        }
        else
        {
            sendData.bWin = BattleManager.instance.GetBattleWin();
            sendData.userDamage_list = BattleManager.instance.GetResultDamageList();
        }
        // ReceiveMessage decides on the push from this stored value rather than from the reply, so
        // a reply is only meaningful after this send.
        m_bUserWin = sendData.bWin;

        //条件分け
        if (!SettingManager.instance.GetPostUse())
        {
            //JSON形式にしてプロトコルへ
            string jsonText = JsonWriter.Serialize(sendData);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.BATTLERESULT,
                                                       jsonText);

        }
        else
        {
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.BATTLERESULT,
                                                           sendData);

        }
        // Reset after queuing, so GetReceiveSuccessFlag reads false until a reply with error code
        // 0 arrives.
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
            // On success the order is: flag, push after a win, reward settings, then the unseal
            // list. That list keeps only battle rewards whose iRewardType is REWARD_UNIT and takes
            // their unit; rewards of types unit, item, unit yield two units, and an empty
            // battleReward_list yields an empty list.
            m_bReceiveSuccessFlag = true;

            //勝利した場合は決闘のプッシュ通知を送る
            if (m_bUserWin)
            {
                ValrefenPushManager.instance.CallDRATADEXServerPushFriendBattle();
            }
            
            //報酬の情報を設定
            WinLose_Controller.instance.Set_Reward_Setting(receiveData.battleReward_list,
                                                           receiveData.resultReward_list,
                                                           receiveData.iRewardRankPoint,
                                                           receiveData.iStraightVictoriesInArena,
                                                           receiveData.iCntOfAddBonusStraightVictories);

            //獲得したユニットの封印解除演出
            WinLose_Controller.instance.Set_Battle_UnSeal(receiveData.battleReward_list.FindAll(r => r.iRewardType == (int)TreasureManager.REWARDTYPE.REWARD_UNIT).ConvertAll(r => r.unit));

        }
        else
        {
            //エラー表示
            SysComManager.instance.ViewErrorCheck(receiveData.iErrorCode);
            // Any nonzero code is shown through SysComManager and the reward controller is not
            // touched.
            m_bReceiveSuccessFlag = false;
        }

    }

    //リザルト送信の確認メソッド
    public bool GetReceiveSuccessFlag()
    {
        return m_bReceiveSuccessFlag;
    }
    #endregion

    #region SendPacket
    private class SendPacket
    {
        public long iCommandTime;

        public bool bWin;

        public List<BattleManager.ResultDamageInfo> userDamage_list = new List<BattleManager.ResultDamageInfo>();
    }

    public class BattleGroundInfo
    {
        //ステージの魔鉱石の設置数
        public int iBirthstoneNumber;
    }

    #endregion

    #region ReceivePacket
    /// <summary>
    /// Filled by JsonReader from the reply; the lists start as empty instances, so code reading
    /// them after a parse does not begin from null.
    /// </summary>
    private class ReceivePacket
    {
        public int iErrorCode;
        public string szErrorMsg = string.Empty;

        public int iRewardRankPoint;

        public int iStraightVictoriesInArena;
        public int iCntOfAddBonusStraightVictories;

        //マス目リスト
        public List<TreasureManager.RewardDto> battleReward_list = new List<TreasureManager.RewardDto>();

        //最後に貰えるボーナス
        public List<TreasureManager.RewardDto> resultReward_list = new List<TreasureManager.RewardDto>();

        //アドベンチャー専属武将ユーザID一覧リスト
        public List<long> adventurerUserId_list = new List<long>();
    }
    #endregion

}
