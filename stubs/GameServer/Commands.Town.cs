// Stands in for the game server's town commands (the account's user, energy, level, mail count and the
// info the town screens refetch). A plain stand-in written for this project from the client's packet
// classes (each handler names the ReceivePacket it answers), not from any real server; it answers from the
// request and the account and keeps no game rule beyond what the reply must carry.
using System;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Server
    {
        // SettingManager.m_iRecoveryEnergyTime: seconds until the next energy point
        public const int RecoveryEnergyTime = 300;

        partial void RegisterTown()
        {
            // AddTurnPacket: an energy point comes back when its recovery time has come and energy is below its maximum
            // (EnergyTimer); user (lNextToAddEnergyTime), iMailCount, mailCount_list
            m_commands["add_turn"] = (req, acc, r) =>
            {
                UserDto u = acc.State.user;
                EnergyTimer(u);
                r["iMailCount"] = acc.State.iMailCount;
                r["user"] = Node(u);
                r["mailCount_list"] = new JsonArray();
            };

            // LevelUpPacket: user, quest_list. The account reaches the level sent, with each level's rewards as the
            // client gives them (LevelUp): the exp of the level left goes, energy is refilled to that level's
            // maximum, the new level's gift gems are added.
            m_commands["level_up"] = (req, acc, r) =>
            {
                UserDto u = acc.State.user;
                for (int level = (int)Long(req.Data, "iUserLevel"); u.iUserLevel < level; u.iUserLevel++)
                {
                    u.iUserExp = Math.Max(0, u.iUserExp - LevelInt(u.iUserLevel, LevelNeedExp));
                    u.iUserEnergy = Math.Max(u.iUserEnergy, u.iUserAddMaxEnergy + LevelInt(u.iUserLevel, LevelMaxEnergy));
                    u.iUserGem += LevelInt(u.iUserLevel + 1, LevelGiftGem);
                }
                r["user"] = Node(u);
                r["quest_list"] = Node(acc.State.quest_list);
            };

            // UserInfoPacket: user
            m_commands["user_info"] = (req, acc, r) => r["user"] = Node(acc.State.user);

            // InfoPackPacket: what infoType_bitSet asks for (1 user, 2 items, 4 units), bCompleteCollection, bNewCollectionUnit
            m_commands["info_pack"] = (req, acc, r) =>
            {
                long bits = Long(req.Data, "infoType_bitSet");
                r["bCompleteCollection"] = acc.State.bCompleteCollection;
                r["bNewCollectionUnit"] = acc.State.bNewCollectionUnit;
                if ((bits & 1) != 0) r["user"] = Node(acc.State.user);
                if ((bits & 2) != 0) r["itemInventory"] = Node(acc.State.itemInventory);
                if ((bits & 4) != 0) r["unitInventory"] = Node(acc.State.unitInventory);
            };

            // MailCountPacket: iMailCount
            m_commands["mail_count"] = (req, acc, r) => r["iMailCount"] = acc.State.iMailCount;
        }

        // tb_levelup_csv_ENG.txt (the game's level table): a level's row, by level
        const int LevelNeedExp = 1, LevelGiftGem = 2, LevelMaxEnergy = 3;

        static int LevelInt(int level, int column) { return int.Parse(Rows("tb_levelup_csv_ENG")[level][column]); }

        // UserManager.GetUserMaxEnergy: the level's maximum and what was added to it
        static int MaxEnergy(UserDto u) { return u.iUserAddMaxEnergy + LevelInt(u.iUserLevel, LevelMaxEnergy); }

        // The recovery time runs while energy is below its maximum (for a new account, and before and after each command):
        // from now when it starts; each point whose time has come is the account's, the next one's time follows; none
        // at the maximum. (The town's timer, Game_Ui_Controller.Start, waits a whole recovery time when the time sent
        // has passed, so the points that came meanwhile must be counted here.)
        void EnergyTimer(UserDto u)
        {
            if (u.iUserEnergy < MaxEnergy(u) && u.lNextToAddEnergyTime == 0) u.lNextToAddEnergyTime = Now() + RecoveryEnergyTime;
            for (; u.iUserEnergy < MaxEnergy(u) && u.lNextToAddEnergyTime <= Now(); u.lNextToAddEnergyTime += RecoveryEnergyTime) u.iUserEnergy++;
            if (u.iUserEnergy >= MaxEnergy(u)) u.lNextToAddEnergyTime = 0;
        }
    }
}
