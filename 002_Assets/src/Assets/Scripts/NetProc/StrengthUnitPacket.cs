/*
 * Sends a STRENGTHEN_UNIT request: the target unit id, the list of material units and a coin cost.
 * It then applies the server's full result. On success, the user record, the unit inventory list
 * and the item inventory are replaced from the reply, in that order. The integer result type is
 * then cast to UnitUpgradeManager.STRENGTH_TYPE for the upgrade follow-up. The returned quests are
 * saved only while quest tracking runs. As in the other packets, a persistent singleton holds a
 * success flag that each send clears and each reply sets.
 */
using UnityEngine;
using System.Collections.Generic;

using JsonFx.Json;

//병사 강화 패킷
public class StrengthUnitPacket : MonoBehaviour
{
    private class SendPacket
    {
        public long                                     iCommandTime;
        public long                                     iTargetUnitId;  //메인 재료 유닛 고유 번호
        /// <summary>
        /// Created empty by the constructor, but the send method replaces it with the caller's
        /// list.
        /// </summary>
        public List<UnitUpgradeManager.MaterialDto>     material_list;
        public int                                      iCoinCost;      //사용행동력 2014-12-02 강화 비용

        public SendPacket()
        {
            material_list = new List<UnitUpgradeManager.MaterialDto>();
        }
    }

    private class ReceivePacket
    {
        public int                          iErrorCode;
        /// <summary>
        /// Cast to UnitUpgradeManager.STRENGTH_TYPE on success. A C# enum cast accepts any integer,
        /// including one with no named member.
        /// </summary>
        public int                          iStrengthenResultType;
        public int                          iAddExp;
        public string                       szErrorMsg              = string.Empty;
        public UserManager.UserDto          user    = new UserManager.UserDto();
        public ArmyManager.UnitInventoryDto        unitInventory       = new ArmyManager.UnitInventoryDto();
        public ItemManager.ItemInventoryDto itemInventory   = new ItemManager.ItemInventoryDto();
        public List<QuestManager.QuestDto>          quest_list = new List<QuestManager.QuestDto>();
    }

    private        static StrengthUnitPacket       s_Instance              = null;

    public         static StrengthUnitPacket       instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance  = FindObjectOfType(typeof(StrengthUnitPacket)) as StrengthUnitPacket;

                if (s_Instance == null)
                {
                    GameObject obj  = new GameObject("StrengthUnitPacket");
                    s_Instance      = obj.AddComponent(typeof(StrengthUnitPacket)) as StrengthUnitPacket;
                }
            }

            return s_Instance;
        }
    }


    private bool    m_bReceiveSuccessFlag;


    private void    OnApplicationQuit()
    {
        s_Instance  = null;
    }

    void    Awake()
    {
        DontDestroyOnLoad(this);

        m_bReceiveSuccessFlag   = false;
    }

    /// <summary>
    /// All three arguments go into the request unchanged; no check on the material count or the
    /// cost is made here.
    /// </summary>
    public void        StrengthUnitPacketSendMessage(long lTargetUnitId, List<UnitUpgradeManager.MaterialDto> listMaterial, int iCoinCost)
    {
        SendPacket  request = new SendPacket();

        request.iCommandTime    = UserManager.instance.GetCommandTime();    //커맨드실행After시간구하기
        request.iTargetUnitId   = lTargetUnitId;
        // The caller's list is assigned by reference, not copied.
        request.material_list   = listMaterial;
        request.iCoinCost       = iCoinCost;                              //행동력강화미사용비용2014-12-02(전체전투중사용한액션포인트차감)


        ////////////////////////////////////////////////////////
        if (SettingManager.instance.GetPostUse() == false)  //Get송신
        {
            // GET path: serialized to JSON now. POST path: the request object is handed over.
            string strSendMessage = JsonWriter.Serialize(request);
            NetProcManager.instance.addInterruptPacket(NetProcManager.NetMessageType.STRENGTHEN_UNIT, strSendMessage);
        }
        else
        {
            //Post송신
            NetProcManager.instance.addInterruptPostPacket(NetProcManager.NetMessageType.STRENGTHEN_UNIT, request);
        }
        ///////////////////////////////////////////////////////
        m_bReceiveSuccessFlag   = false;
    }

    public  void  ReceiveMessage(string strMessage)
    {
        ReceivePacket   response = JsonReader.Deserialize<ReceivePacket>(strMessage);

        if (response.iErrorCode != (int)SysComManager.SYSTEM_ERROR.SERVER_SUCCESS)
        {
            SysComManager.instance.ViewErrorCheck(response.iErrorCode);
            m_bReceiveSuccessFlag = false;
        }
        else
        {
            // Set before the state updates, and it stays true even if a later call in this branch
            // throws.
            m_bReceiveSuccessFlag   = true;

            // 갱신 : dto정보만 보내고 vo데이터만 갱신
            UserManager.instance.UserInfoValue = response.user;

            // Only the unit list is passed, not the whole inventory DTO. These updates run before
            // the result handling below, so reads of unit or item state there see the server's
            // data.
            ArmyManager.instance.SetArmyUnitInfoReceiveOnServer(response.unitInventory.unit_list);
            ItemManager.instance.SetItemInfoReceiveOnServer(response.itemInventory);


            // Receives the result type from the reply, converted to the enum.
            UnitUpgradeManager.instance.Hero_UpGrade_After_Setting((UnitUpgradeManager.STRENGTH_TYPE)response.iStrengthenResultType);

            if (NetProcManager.instance.QuestRunStateValue)
            {
                List<QuestManager.QuestDto> getquest_list = response.quest_list;
                // Uses Setting_Quest_Save instead of Setting_AllQuest, and no quest UI refresh
                // follows here.
                QuestManager.instance.Setting_Quest_Save(getquest_list);
            }
        }
    }

    public bool         GetReceiveSuccessFlag()
    {
        return m_bReceiveSuccessFlag;
    }
}
