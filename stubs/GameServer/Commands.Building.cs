// Stands in for the game server's town building and production commands. A plain stand-in written for this
// project from the client's packet classes (each handler names the packet it answers), not from any real server.
// The building commands travel inside "pack" (one param_list in, one result_list entry {iErrorCode, building, unit}
// out): build, next_build_step, move_building, sell_building, begin_produce, end_produce, accelerate_produce;
// expansion_field is a command of its own. Each changes the account's buildings, coins, gems, energy, exp and
// units as the request says, at the request's iCommandTime (the client's building clock: iServerTime plus the
// seconds since login). What a building, crop, unit or land costs and brings is read from the game's own tables
// (copied beside the server by its build), as the client reads them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class Server
    {
        // SysComManager.SYSTEM_ERROR values these commands answer with (named as there)
        const int SERVER_LACK_COIN = 10000, SERVER_LACK_TURN = 10001, SERVER_LACK_GEM = 10002, SERVER_NOT_EXIST_BUILDING = 10101,
            SERVER_NOT_EXIST_STATIC_MAP_COST = 10201, SERVER_NOT_EXIST_STATIC_BUILDING = 10202, SERVER_NOT_EXIST_STATIC_GRAIN = 10203, SERVER_NOT_EXIST_STATIC_UNIT = 10204;
        // the columns read: tb_building (BuildTable), tb_grain (GrainTable), tb_unit (UnitTable), tb_mapcost (MapCostTable)
        const int BuildType = 6, BuildCompleteStep = 10, BuildCoin = 11, BuildGem = 12, BuildSellCost = 19, BuildGetCoin = 20, BuildGetMana = 21,
            BuildProduceTime = 22, BuildGenUnits = 25, BuildPopul = 26, BuildDecoExp = 29, BuildEvent = 31, BuildSaleCost = 32;
        const int GrainProduceTime = 5, GrainInvestCoin = 6, GrainGetCoin = 7, UnitPopulPower = 24, UnitProduceCoin = 26, UnitProduceTime = 27;
        const int MapExpansion = 1, MapCoinCost = 3, MapGemCost = 4;
        // BuildingManager.BUILDSERVERSTATE; NormalGameManager.BUILD_TYPE
        const int BUILDING_WAIT = 0, BUILDING_BUILD = 1, BUILDING_PRODUCTION = 3;
        const int TYPE_POPULHOUSE = 2, TYPE_BUSINESS = 3, TYPE_FARM = 4, TYPE_MILITARY = 6, TYPE_CIRCLETOWER = 7;

        partial void RegisterBuilding()
        {
            // BuildPacket.SendPacket {iClientBuildingId, iStaticBuildingId, iStaticMapId, iPosX, iPosY}: paid in gems
            // (the sale price while on sale) or coins; done at once or after its build steps; a business or a
            // crystal tower that is done starts producing, as the client starts it
            m_packCommands["build"] = (acc, p) => PackStep(acc, p, (u, time, r) =>
            {
                string[] row = TableRow("tb_building_csv_ENG", IntOf(p, "iStaticBuildingId"));
                if (row == null) return SERVER_NOT_EXIST_STATIC_BUILDING;
                int gem = Cell(row, BuildEvent) == 1 && Cell(row, BuildSaleCost) > 0 ? Cell(row, BuildSaleCost) : Cell(row, BuildGem), coin = Cell(row, BuildCoin);
                if (gem > 0 ? u.iUserGem < gem : u.iUserCoin < coin) return gem > 0 ? SERVER_LACK_GEM : SERVER_LACK_COIN;
                if (gem > 0) u.iUserGem -= gem;
                else u.iUserCoin -= coin;
                u.iUserExp += Cell(row, BuildDecoExp);
                BuildingDto b = new BuildingDto
                {
                    iClientBuildingId = Long(p, "iClientBuildingId"), iStaticBuildingId = Cell(row, 0), iStaticMapId = IntOf(p, "iStaticMapId"),
                    iPosX = IntOf(p, "iPosX"), iPosY = IntOf(p, "iPosY"), iBuildingStatus = BUILDING_BUILD,
                };
                acc.State.building_list.Add(b);
                u.iLastClientBuildingId = (int)Math.Max(u.iLastClientBuildingId, b.iClientBuildingId);
                CountBuilding(u, Cell(row, BuildType), 1);
                if (Cell(row, BuildCompleteStep) == 0) BuildingDone(u, b, row, time);
                r["building"] = Node(b);
                return SUCCESS;
            });

            // NextBuildStepPacket.SendPacket {iClientBuildingId, iBuildStep}: a tap on the building site, one energy
            // for one exp; iBuildStep 2 is the last step, and the building is done
            m_packCommands["next_build_step"] = (acc, p) => OnBuilding(acc, p, (u, b, row, time, r) =>
            {
                if (u.iUserEnergy <= 0) return SERVER_LACK_TURN;
                u.iUserEnergy--;
                u.iUserExp++;
                b.iBuildStep = IntOf(p, "iBuildStep");
                if (b.iBuildStep >= 2) BuildingDone(u, b, row, time);
                return SUCCESS;
            });

            // MoveBuildingPacket.SendPacket {iClientBuildingId, iStaticMapId, iPosX, iPosY}
            m_packCommands["move_building"] = (acc, p) => OnBuilding(acc, p, (u, b, row, time, r) =>
            {
                b.iStaticMapId = IntOf(p, "iStaticMapId");
                b.iPosX = IntOf(p, "iPosX");
                b.iPosY = IntOf(p, "iPosY");
                return SUCCESS;
            });

            // SellBuildingPacket.SendPacket {iClientBuildingId}: its sell price back
            m_packCommands["sell_building"] = (acc, p) => OnBuilding(acc, p, (u, b, row, time, r) =>
            {
                acc.State.building_list.Remove(b);
                u.iUserCoin += Cell(row, BuildSellCost);
                CountBuilding(u, Cell(row, BuildType), -1);
                if (Cell(row, BuildType) == TYPE_POPULHOUSE && b.bBuildComplete) u.iMaxUnitsNumber -= Cell(row, BuildPopul);
                return SUCCESS;
            });

            // BeginProducePacket.SendPacket {iClientBuildingId, iProductionId}: a farm's crop (tb_grain) or a barracks'
            // unit batch (tb_unit, as many as the barracks makes of it: tb_building's listGenUnitInfo), paid in coins
            m_packCommands["begin_produce"] = (acc, p) => OnBuilding(acc, p, (u, b, row, time, r) =>
            {
                int id = IntOf(p, "iProductionId"), cost, seconds;
                if (Cell(row, BuildType) == TYPE_MILITARY)
                {
                    string[] unit = TableRow("tb_unit_csv_ENG", id);
                    if (unit == null) return SERVER_NOT_EXIST_STATIC_UNIT;
                    int count = UnitBatch(row, id);
                    cost = Cell(unit, UnitProduceCoin) * count;
                    seconds = Cell(unit, UnitProduceTime) * count;
                }
                else
                {
                    string[] grain = TableRow("tb_grain_csv_ENG", id);
                    if (grain == null) return SERVER_NOT_EXIST_STATIC_GRAIN;
                    cost = Cell(grain, GrainInvestCoin);
                    seconds = Cell(grain, GrainProduceTime);
                }
                if (u.iUserCoin < cost) return SERVER_LACK_COIN;
                u.iUserCoin -= cost;
                Producing(b, id, time, time + seconds);
                return SUCCESS;
            });

            // EndProducePacket.SendPacket {iClientBuildingId, bUseGem}: the harvest. A farm's crop brings its coins, a
            // business its coins (each for one energy and one exp), a crystal tower its mana, a barracks its units;
            // a business and a crystal tower start again, a farm and a barracks wait for the next order
            m_packCommands["end_produce"] = (acc, p) => OnBuilding(acc, p, (u, b, row, time, r) =>
            {
                int type = Cell(row, BuildType);
                if (type == TYPE_FARM || type == TYPE_BUSINESS)
                {
                    if (u.iUserEnergy <= 0) return SERVER_LACK_TURN;
                    u.iUserEnergy--;
                    u.iUserExp++;
                    u.iUserCoin += type == TYPE_FARM ? Cell(TableRow("tb_grain_csv_ENG", b.iBuildingProductId), GrainGetCoin) : Cell(row, BuildGetCoin);
                }
                else if (type == TYPE_CIRCLETOWER) u.iUserEnergy += Cell(row, BuildGetMana);
                else if (type == TYPE_MILITARY)
                {
                    int count = UnitBatch(row, b.iBuildingProductId);
                    UnitDto unit = acc.State.unitInventory.unit_list.Find(x => x.iStaticUnitId == b.iBuildingProductId);
                    if (unit == null)
                    {
                        long id = acc.State.unitInventory.unit_list.Select(x => x.iUnitId).DefaultIfEmpty(0).Max() + 1;
                        acc.State.unitInventory.unit_list.Add(unit = new UnitDto { iUnitId = id, iStaticUnitId = b.iBuildingProductId });
                    }
                    unit.iUnitNumber += count;
                    u.iTotalUnitsNumber += Cell(TableRow("tb_unit_csv_ENG", unit.iStaticUnitId), UnitPopulPower) * count;
                    r["unit"] = Node(unit);
                }
                if (type == TYPE_BUSINESS || type == TYPE_CIRCLETOWER) Producing(b, 0, time, time + Cell(row, BuildProduceTime));
                else Producing(b, 0, 0, 0);
                return SUCCESS;
            });

            // AccelProducePacket.SendPacket {iClientBuildingId}: done now, for a gem a minute of what was left
            m_packCommands["accelerate_produce"] = (acc, p) => OnBuilding(acc, p, (u, b, row, time, r) =>
            {
                int gem = (int)Math.Ceiling(Math.Max(0, b.iBuildingEndTime - time) / 60.0);
                if (u.iUserGem < gem) return SERVER_LACK_GEM;
                u.iUserGem -= gem;
                b.iBuildingEndTime = (int)Math.Min(b.iBuildingEndTime, time);
                return SUCCESS;
            });

            // ExpansionFieldPacket.SendPacket {iNextExpansion, bUseGem} -> {user, quest_list}: the next land, bought
            // with its coins or gems (tb_mapcost)
            m_commands["expansion_field"] = (req, acc, r) =>
            {
                UserDto u = acc.State.user;
                string[] land = TableRow("tb_mapcost_csv", IntOf(req.Data, "iNextExpansion"), MapExpansion);
                if (land == null || Cell(land, MapExpansion) != u.iUserExpansionCount + 1) { r["iErrorCode"] = SERVER_NOT_EXIST_STATIC_MAP_COST; return; }
                bool gem = Bool(req.Data, "bUseGem");
                int cost = Cell(land, gem ? MapGemCost : MapCoinCost);
                if ((gem ? u.iUserGem : u.iUserCoin) < cost) { r["iErrorCode"] = gem ? SERVER_LACK_GEM : SERVER_LACK_COIN; return; }
                if (gem) u.iUserGem -= cost;
                else u.iUserCoin -= cost;
                u.iUserExpansionCount++;
                r["user"] = Node(u);
                r["quest_list"] = Node(acc.State.quest_list);
            };
        }

        delegate int PackStepHandler(UserDto u, long time, JsonObject result);
        delegate int BuildingStepHandler(UserDto u, BuildingDto b, string[] row, long time, JsonObject result);

        // One pack command's result entry: iErrorCode, and what the step adds; a refused step changes nothing.
        JsonObject PackStep(Account acc, JsonObject p, PackStepHandler step)
        {
            JsonObject result = new JsonObject();
            long time = Long(p, "iCommandTime");
            int error = step(acc.State.user, time > 0 ? time : Now(), result);
            result["iErrorCode"] = error;
            return result;
        }

        // A pack command on one of the account's buildings (iClientBuildingId); the reply carries it as it is now.
        JsonObject OnBuilding(Account acc, JsonObject p, BuildingStepHandler step)
        {
            return PackStep(acc, p, (u, time, r) =>
            {
                BuildingDto b = acc.State.building_list.Find(x => x.iClientBuildingId == Long(p, "iClientBuildingId"));
                if (b == null) return SERVER_NOT_EXIST_BUILDING;
                string[] row = TableRow("tb_building_csv_ENG", b.iStaticBuildingId);
                if (row == null) return SERVER_NOT_EXIST_STATIC_BUILDING;
                int error = step(u, b, row, time, r);
                if (error == SUCCESS && acc.State.building_list.Contains(b)) r["building"] = Node(b);
                return error;
            });
        }

        // A building done: a house raises the population limit; a business or a crystal tower starts producing.
        static void BuildingDone(UserDto u, BuildingDto b, string[] row, long time)
        {
            b.bBuildComplete = true;
            b.iBuildStep = 2;
            b.iBuildingStatus = BUILDING_WAIT;
            int type = Cell(row, BuildType);
            if (type == TYPE_POPULHOUSE) u.iMaxUnitsNumber += Cell(row, BuildPopul);
            if (type == TYPE_BUSINESS || type == TYPE_CIRCLETOWER) Producing(b, 0, time, time + Cell(row, BuildProduceTime));
        }

        static void Producing(BuildingDto b, int product, long begin, long end)
        {
            b.iBuildingStatus = end > 0 ? BUILDING_PRODUCTION : BUILDING_WAIT;
            b.iBuildingProductId = product;
            b.iBuildingBeginTime = (int)begin;
            b.iBuildingEndTime = (int)end;
        }

        // The user's count of farms, businesses, crystal towers and houses (each limited by level in the client).
        static void CountBuilding(UserDto u, int type, int n)
        {
            if (type == TYPE_FARM) u.iFarmBuildingCount += n;
            if (type == TYPE_BUSINESS) u.iBusinessBuildingCount += n;
            if (type == TYPE_CIRCLETOWER) u.iManaCrystalBuildingCount += n;
            if (type == TYPE_POPULHOUSE) u.iPopulBuildingCount += n;
        }

        // How many of that unit a barracks makes at a time: tb_building's "unitId;count/unitId;count" column.
        static int UnitBatch(string[] building, int unitId)
        {
            foreach (string pair in building[BuildGenUnits].Split('/'))
            {
                string[] kv = pair.Split(';');
                if (kv.Length == 2 && kv[0].Trim() == unitId.ToString()) return int.Parse(kv[1]);
            }
            return 0;
        }

        static int IntOf(JsonObject o, string key) { return (int)Long(o, key); }

        // A row of one of the game's tables (Rows: those the server's build copies), by the id in its key column.
        static string[] TableRow(string table, int id, int keyColumn = 0)
        {
            string[] row;
            return Rows(table, keyColumn).TryGetValue(id, out row) ? row : null;
        }

        static int Cell(string[] row, int column) { return row == null ? 0 : int.Parse(row[column]); }
    }
}
