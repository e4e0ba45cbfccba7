// Stand-in for the game server's base rules: construction, upgrades, resources, slots, unit
// repairs, defense buildings and layout, items, and the outcome of saga map (PvE) battles.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Base;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Defense;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Unit;
using Gen.Com.Elroria.Rts.Commands.Requests;
using Gen.Com.Elroria.Rts.Commands.Requests.Base;
using Gen.Com.Elroria.Rts.Commands.Requests.Defense;
using Gen.Com.Elroria.Rts.Commands.Requests.Unit;
using Gen.Com.Elroria.Rts.Commands.Response.Unit;
using Gen.Com.Elroria.Rts.Commands.Responses.Mailbox;
using Gen.Com.Elroria.Rts.Entities;
using Gen.Com.Elroria.Rts.Entities.Sagamap;
using Gen.Com.Elroria.Rts.Xml.Object;
using BuffData = Gen.Com.Elroria.Warlands.Protocol.Data.Buff.DataBuffSynchronisationDataNetwork;
using SilentOrbit.ProtocolBuffers;
using Cmd = Gen.Com.Elroria.Rts.Commands.Data.DataNetworkCommandNetwork.DataNetworkCommandType;
using Code = Gen.Com.Elroria.Rts.Commands.Data.DataStatusCodeNetwork.DataStatusCodeType;

namespace Stubs.GameServer
{
    public partial class GameServer
    {
        private bool DispatchBase(Call c, PlayerState p)
        {
            switch ((Cmd)c.Command)
            {
                case Cmd.StartBuildingConstruction: StartConstruction(c, p); return true;
                case Cmd.FinishBuildingConstruction: FinishConstruction(c, p); return true;
                case Cmd.StartBuildingUpgrade: StartUpgrade(c, p); return true;
                case Cmd.CollectResources: Collect(c, p); return true;
                case Cmd.UnlockSlot: UnlockSlot(c, p); return true;
                case Cmd.BuyMissingResources: BuyResources(c, p); return true;
                case Cmd.DemolishBuilding: Demolish(c, p); return true;
                case Cmd.StartRepairUnit: StartRepair(c, p); return true;
                case Cmd.FinishRepairUnit: FinishRepair(c, p); return true;
                case Cmd.RepairAllUnits: RepairAll(c, p); return true;
                case Cmd.StartDefenseBuildingUpgrade: StartDefenseUpgrade(c, p); return true;
                case Cmd.FinishDefenseBuildingUpgrade: FinishDefenseUpgrade(c, p); return true;
                case Cmd.DefenseSaveMapping: SaveDefenseMapping(c, p); return true;
                case Cmd.ExecutePveBattle: ExecutePveBattle(c, p); return true;
                case Cmd.BuyPackage: BuyPackage(c, p); return true;
                case Cmd.DeleteItem: DeleteItem(c, p); return true;
                case Cmd.SetUnitConsumable: SetUnitConsumable(c, p); return true;
                case Cmd.ApplyItemToUnit: ApplyItemToUnit(c, p); return true;
            }
            return false;
        }

        /// <summary>Replies, then pushes a level up and quest changes the action caused.</summary>
        private void ReplyAndPushProgress(Call c, PlayerState p, IProtoBuf reply, int newLevel)
        {
            c.Reply(reply);
            if (newLevel > 0)
            {
                c.Push(p.Id, Cmd.PlayerLevelUp, new ResponsePlayerLevelUpNetwork { StatusCode = Status(Code.OK), NewPlayerLevel = newLevel });
                List<BuildingState> granted = GrantDefenseBuildings(p);
                if (granted.Count > 0)
                {
                    ResponseNewDefenseBuildingsNetwork news = new ResponseNewDefenseBuildingsNetwork { StatusCode = Status(Code.OK) };
                    foreach (BuildingState b in granted) news.DefenseBuildings.Add(DefenseView(p, b));
                    c.Push(p.Id, Cmd.NewDefenseBuildings, news);
                }
            }
            List<QuestState> changed = UpdateQuests(p);
            if (changed.Count > 0)
            {
                var update = new Gen.Com.Elroria.Rts.Commands.Messages.Responses.Quest.ResponseQuestUpdateNetwork { StatusCode = Status(Code.OK) };
                foreach (QuestState q in changed) update.QuestInfos.Add(QuestView(q));
                c.Push(p.Id, Cmd.QuestUpdate, update);
            }
        }

        /// <summary>
        /// Gives one more of each defense building the player has fewer of than its maxCount,
        /// once the player level its first level needs is reached.
        /// </summary>
        private List<BuildingState> GrantDefenseBuildings(PlayerState p)
        {
            List<BuildingState> granted = new List<BuildingState>();
            foreach (XElement building in catalog.All("building").Where(b => GameCatalog.Str(b, "defenseType") != null))
            {
                int id = GameCatalog.Int(building, "id");
                XElement first = catalog.FirstLevelOfBuilding(id);
                int max = GameCatalog.Int(building, "maxCount");
                int count = p.DefenseBuildings.Count(b => GameCatalog.Int(catalog.Get(b.LevelId), "buildingId") == id);
                if (first == null || max <= count || RequiredLevel(first) > p.SyncedLevel) continue;
                BuildingState added = new BuildingState { Id = p.DefenseBuildings.Select(b => b.Id).DefaultIfEmpty(0).Max() + 1, LevelId = GameCatalog.Int(first, "id") };
                p.DefenseBuildings.Add(added);
                granted.Add(added);
            }
            return granted;
        }

        private int RequiredLevel(XElement item)
        {
            return catalog.LevelNumber(GameCatalog.Int(item, "requiredPlayerLevelId"));
        }

        private static List<KeyValuePair<int, double>> With(List<KeyValuePair<int, double>> costs, int hardCurrency)
        {
            List<KeyValuePair<int, double>> all = new List<KeyValuePair<int, double>>(costs);
            if (hardCurrency > 0) all.Add(new KeyValuePair<int, double>(HardCurrency, hardCurrency));
            return all;
        }

        private void StartConstruction(Call c, PlayerState p)
        {
            RequestStartBuildingConstructionNetwork req = c.Read<RequestStartBuildingConstructionNetwork>();
            ResponseStartBuildingConstructionNetwork res = Reply<ResponseStartBuildingConstructionNetwork>(req.RequestId);
            XElement slot = catalog.Get(req.SlotId), building = catalog.Get(req.BuildingXmlId);
            XElement level = building == null ? null : catalog.FirstLevelOfBuilding(req.BuildingXmlId);
            Code code = Code.OK;
            if (slot == null || slot.Name != "playerbaseslot" || !p.UnlockedSlots.Contains(req.SlotId) || p.Buildings.Any(b => b.Id == req.SlotId))
                code = Code.INVALID_SLOT;
            else if (building == null || building.Name != "building" || level == null)
                code = Code.INVALID_BUILDING;
            else if (GameCatalog.Str(building, "slotType") != GameCatalog.Str(slot, "type"))
                code = Code.INVALID_SLOT;
            else if (RequiredLevel(level) > p.SyncedLevel)
                code = Code.SLOT_REQUIREMENT_NOT_SATISFIED;
            else if (GameCatalog.Int(building, "maxCount") > 0 && p.Buildings.Count(b => GameCatalog.Int(catalog.Get(b.LevelId), "buildingId") == req.BuildingXmlId) >= GameCatalog.Int(building, "maxCount"))
                code = Code.INVALID_BUILDING;
            else if (p.Buildings.Any(b => b.Construction != null))
                code = Code.BUILDING_UNDER_CONSTRUCTION;
            int levelId = GameCatalog.Int(level, "id");
            int time = GameCatalog.Int(level, "buildingTime");
            if (code == Code.OK)
                code = TryPay(p, With(catalog.Costs(levelId, "build"), req.Instant ? SkipCost(time) : 0));
            if (code != Code.OK)
            {
                res.StatusCode = Status(code);
                c.Reply(res);
                return;
            }
            List<BuffData> before = BaseBuffs(p);
            BuildingState built = new BuildingState { Id = req.SlotId, LevelId = levelId, LastCollectTs = Now };
            p.Buildings.Add(built);
            UnitState unit = null;
            int newLevel = 0;
            if (time > 0 && !req.Instant)
                built.Construction = new ConstructionState { NextLevelId = levelId, FinishTs = Now + time };
            else
            {
                Give(p, catalog.Rewards(level));
                unit = AddUnitOfBuilding(p, built);
                newLevel = CheckLevelUp(p);
            }
            res.Building = BuildingView(p, built);
            res.BuildingInventoryAndBuffs = BuildingUpdate(p, built);
            res.EntityUpdates.Add(PlayerUpdate(p, false));
            res.EntityUpdates.AddRange(BaseChange(p, before));
            if (unit != null)
            {
                res.Unit = UnitView(p, unit);
                res.EntityUpdates.Add(UnitUpdate(p, unit, true));
            }
            ReplyAndPushProgress(c, p, res, newLevel);
        }

        private void FinishConstruction(Call c, PlayerState p)
        {
            RequestFinishBuildingConstructionNetwork req = c.Read<RequestFinishBuildingConstructionNetwork>();
            ResponseFinishBuildingConstructionNetwork res = Reply<ResponseFinishBuildingConstructionNetwork>(req.RequestId);
            BuildingState b = p.Buildings.FirstOrDefault(x => x.Id == req.SlotId);
            Code code = b == null ? Code.INVALID_SLOT : b.Construction == null ? Code.BUILDING_NOT_UNDER_CONSTRUCTION : Code.OK;
            if (code == Code.OK)
                code = PayForWait(p, b.Construction.FinishTs - Now, req.Instant);
            if (code != Code.OK)
            {
                res.StatusCode = Status(code);
                if (b != null) res.Building = BuildingView(p, b);
                c.Reply(res);
                return;
            }
            List<BuffData> before = BaseBuffs(p);
            CompleteConstruction(p, b);
            UnitState unit = AddUnitOfBuilding(p, b);
            int newLevel = CheckLevelUp(p);
            res.Building = BuildingView(p, b);
            res.EntityUpdates.Add(PlayerUpdate(p, false));
            res.EntityUpdates.AddRange(BaseChange(p, before));
            if (unit != null)
            {
                res.Unit = UnitView(p, unit);
                res.EntityUpdates.Add(UnitUpdate(p, unit, true));
            }
            ReplyAndPushProgress(c, p, res, newLevel);
        }

        /// <summary>
        /// A wait that has not run out is refused, unless skipped for hard currency. Waits up to
        /// the free seconds end at once.
        /// </summary>
        private Code PayForWait(PlayerState p, int remaining, bool instant)
        {
            if (remaining <= catalog.Constant(FreeSkipSeconds, 0)) return Code.OK;
            if (!instant) return Code.CONSTRUCTION_NOT_FINISHED;
            return TryPay(p, With(new List<KeyValuePair<int, double>>(), SkipCost(remaining)));
        }

        private void CompleteConstruction(PlayerState p, BuildingState b)
        {
            b.LevelId = b.Construction.NextLevelId;
            b.Construction = null;
            b.Amount = 0;
            b.LastCollectTs = Now;
            Give(p, catalog.Rewards(catalog.Get(b.LevelId)));
        }

        private void StartUpgrade(Call c, PlayerState p)
        {
            RequestStartBuildingUpgradeNetwork req = c.Read<RequestStartBuildingUpgradeNetwork>();
            ResponseStartBuildingUpgradeNetwork res = Reply<ResponseStartBuildingUpgradeNetwork>(req.RequestId);
            BuildingState b = p.Buildings.FirstOrDefault(x => x.Id == req.SlotId);
            List<BuffData> before = BaseBuffs(p);
            Code code = StartUpgradeOf(p, b, p.Buildings, req.Instant, out int newLevel);
            res.StatusCode = Status(code);
            if (b != null) res.Building = BuildingView(p, b);
            res.EntityUpdates.Add(PlayerUpdate(p, false));
            res.EntityUpdates.AddRange(BaseChange(p, before));
            if (code == Code.OK) ReplyAndPushProgress(c, p, res, newLevel);
            else c.Reply(res);
        }

        /// <summary>Starts (or, when instant or without a building time, completes) the upgrade to the next level.</summary>
        private Code StartUpgradeOf(PlayerState p, BuildingState b, List<BuildingState> group, bool instant, out int newLevel)
        {
            newLevel = 0;
            if (b == null) return Code.INVALID_BUILDING;
            if (b.Construction != null || group.Any(x => x.Construction != null)) return Code.BUILDING_UNDER_CONSTRUCTION;
            XElement next = GameCatalog.Flag(catalog.Get(b.LevelId), "isMaxLevel") ? null : catalog.NextLevel(b.LevelId);
            if (next == null) return Code.BUILDING_NOT_UPGRADEABLE;
            if (RequiredLevel(next) > p.SyncedLevel) return Code.BUILDING_NOT_UPGRADEABLE;
            int nextId = GameCatalog.Int(next, "id");
            int time = GameCatalog.Int(next, "buildingTime");
            Code code = TryPay(p, With(catalog.Costs(nextId, "build"), instant ? SkipCost(time) : 0));
            if (code != Code.OK) return code;
            b.Construction = new ConstructionState { IsUpgrade = true, NextLevelId = nextId, FinishTs = Now + time };
            if (time <= 0 || instant)
            {
                CompleteConstruction(p, b);
                newLevel = CheckLevelUp(p);
            }
            return Code.OK;
        }

        private void Collect(Call c, PlayerState p)
        {
            var req = c.Read<RequestCollectResourcesNetwork>();
            BuildingState b = p.Buildings.FirstOrDefault(x => x.Id == req.SlotId);
            XElement building = b == null ? null : catalog.Get(GameCatalog.Int(catalog.Get(b.LevelId), "buildingId"));
            Code code = Code.OK;
            if (b == null || GameCatalog.Str(building, "slotType") != "resourceProduction") code = Code.INVALID_BUILDING;
            else if (b.Construction != null && !b.Construction.IsUpgrade) code = Code.BUILDING_UNDER_CONSTRUCTION;
            else
            {
                // What the building made goes to the player up to the storage's capacity; the rest stays in it.
                int resource = GameCatalog.Int(building, "resourceId");
                double made = ProducerInventory(p, b)[resource], before = Value(p.BaseInventory, resource);
                Give(p, new[] { new KeyValuePair<int, double>(resource, made) });
                b.Amount = made - (Value(p.BaseInventory, resource) - before);
                b.LastCollectTs = Now;
            }
            ResponseCollectResourcesNetwork res = Reply<ResponseCollectResourcesNetwork>(req.RequestId, code);
            res.EntityUpdates.Add(BaseUpdate(p, false));
            res.EntityUpdates.AddRange(ProducerUpdates(p));
            c.Reply(res);
        }

        private void UnlockSlot(Call c, PlayerState p)
        {
            RequestUnlockSlotNetwork req = c.Read<RequestUnlockSlotNetwork>();
            XElement slot = catalog.Get(req.SlotId);
            Code code = Code.OK;
            if (slot == null || slot.Name != "playerbaseslot" || GameCatalog.Flag(slot, "isLocked")) code = Code.INVALID_SLOT;
            else if (p.UnlockedSlots.Contains(req.SlotId)) code = Code.SLOT_IS_ALREADY_UNLOCKED;
            else if (RequiredLevel(slot) > p.SyncedLevel) code = Code.SLOT_REQUIREMENT_NOT_SATISFIED;
            else
            {
                List<KeyValuePair<int, double>> costs = catalog.Costs(req.SlotId, "unlock");
                if (req.UnlockForHC)
                    costs = With(costs.Where(x => x.Key == HardCurrency).ToList(), costs.Where(x => x.Key != HardCurrency).Sum(x => ReplaceCost(x.Key, x.Value)));
                code = TryPay(p, costs);
            }
            if (code == Code.OK) p.UnlockedSlots.Add(req.SlotId);
            ResponseUnlockSlotNetwork res = Reply<ResponseUnlockSlotNetwork>(req.RequestId, code);
            res.SlotId = req.SlotId;
            res.EntityUpdates.Add(PlayerUpdate(p, false));
            res.EntityUpdates.Add(BaseUpdate(p, false));
            c.Reply(res);
        }

        private void BuyResources(Call c, PlayerState p)
        {
            RequestBuyMissingResourcesNetwork req = c.Read<RequestBuyMissingResourcesNetwork>();
            Code code = req.SteelAmount < 0 || req.FuelAmount < 0 ? Code.INVALID_INPUT
                : TryPay(p, With(new List<KeyValuePair<int, double>>(), ReplaceCost(Steel, req.SteelAmount) + ReplaceCost(Fuel, req.FuelAmount)));
            if (code == Code.OK)
                Give(p, new[] { new KeyValuePair<int, double>(Steel, req.SteelAmount), new KeyValuePair<int, double>(Fuel, req.FuelAmount) });
            c.Reply(Reply<ResponseBuyMissingResourcesNetwork>(req.RequestId, code));
        }

        private void Demolish(Call c, PlayerState p)
        {
            RequestDemolishBuildingNetwork req = c.Read<RequestDemolishBuildingNetwork>();
            BuildingState b = p.Buildings.FirstOrDefault(x => x.Id == req.SlotId);
            Func<BuildingState, string> slotType = x => GameCatalog.Str(catalog.Get(GameCatalog.Int(catalog.Get(x.LevelId), "buildingId")), "slotType");
            Code code = Code.OK;
            List<BuffData> before = BaseBuffs(p);
            if (b == null || slotType(b) == "headquarter") code = Code.INVALID_BUILDING;
            else if (slotType(b) == "resourceProduction" && p.Buildings.Count(x => slotType(x) == "resourceProduction") == 1) code = Code.LAST_RESOURCE_BUILDING;
            else
            {
                p.Buildings.Remove(b);
                p.Units.RemoveAll(u => u.BuildingSlotId == b.Id);
            }
            ResponseDemolishBuildingNetwork res = Reply<ResponseDemolishBuildingNetwork>(req.RequestId, code);
            res.EntityUpdates.AddRange(BaseChange(p, before));
            c.Reply(res);
        }

        // ---- units

        /// <summary>Share of the unit's health that is missing (0..1).</summary>
        private double Damage(UnitState u)
        {
            double max = UnitMaxHealth(u);
            return max <= 0 ? 0 : Math.Max(0, (max - UnitHealth(u)) / max);
        }

        private void StartRepair(Call c, PlayerState p)
        {
            RequestStartRepairUnitNetwork req = c.Read<RequestStartRepairUnitNetwork>();
            UnitState u = p.Units.FirstOrDefault(x => x.UnitId == req.UnitId);
            Code code = u == null || u.RepairFinishTs != 0 || Damage(u) <= 0 ? Code.INVALID_INPUT : Code.OK;
            if (code == Code.OK)
            {
                XElement level = UnitLevel(u);
                int levelId = GameCatalog.Int(level, "id");
                List<KeyValuePair<int, double>> costs = catalog.Costs(levelId, "repair")
                    .Select(x => new KeyValuePair<int, double>(x.Key, Math.Ceiling(x.Value * Damage(u)))).ToList();
                code = TryPay(p, costs);
                if (code == Code.OK) u.RepairFinishTs = Now + Math.Max(1, (int)Math.Ceiling(GameCatalog.Num(level, "repairTime") * Damage(u)));
            }
            ResponseStartRepairUnitNetwork res = Reply<ResponseStartRepairUnitNetwork>(req.RequestId, code);
            if (u != null) res.UnitEntity = UnitView(p, u);
            res.EntityUpdates.Add(BaseUpdate(p, false));
            c.Reply(res);
        }

        private void FinishRepair(Call c, PlayerState p)
        {
            RequestFinishRepairUnitNetwork req = c.Read<RequestFinishRepairUnitNetwork>();
            UnitState u = p.Units.FirstOrDefault(x => x.UnitId == req.UnitId);
            Code code = u == null || u.RepairFinishTs == 0 ? Code.INVALID_INPUT : PayForWait(p, u.RepairFinishTs - Now, req.Instant);
            if (code == Code.OK)
            {
                u.Health = -1;
                u.RepairFinishTs = 0;
            }
            ResponseFinishRepairUnitNetwork res = Reply<ResponseFinishRepairUnitNetwork>(req.RequestId, code);
            if (u != null) res.UnitEntity = UnitView(p, u);
            res.EntityUpdates.Add(PlayerUpdate(p, false));
            if (u != null) res.EntityUpdates.Add(UnitUpdate(p, u, false));
            c.Reply(res);
        }

        /// <summary>
        /// Repairs every damaged unit at once for hard currency (the steel replaced plus the
        /// skipped time), as the client prices it. Nothing is repaired when it cannot be paid.
        /// </summary>
        private void RepairAll(Call c, PlayerState p)
        {
            List<UnitState> damaged = p.Units.Where(u => Damage(u) > 0).ToList();
            int total = 0;
            foreach (UnitState u in damaged)
            {
                if (u.RepairFinishTs != 0)
                    total += SkipCost(u.RepairFinishTs - Now);
                else
                {
                    XElement level = UnitLevel(u);
                    int levelId = GameCatalog.Int(level, "id");
                    total += catalog.Costs(levelId, "repair").Sum(x => ReplaceCost(x.Key, Math.Ceiling(x.Value * Damage(u))));
                    total += SkipCost((int)Math.Ceiling(GameCatalog.Num(level, "repairTime") * Damage(u)));
                }
            }
            ResponseRepairAllUnitsNetwork res = Reply<ResponseRepairAllUnitsNetwork>(c.RequestId);
            if (damaged.Count > 0 && TryPay(p, With(new List<KeyValuePair<int, double>>(), total)) == Code.OK)
                foreach (UnitState u in damaged)
                {
                    u.Health = -1;
                    u.RepairFinishTs = 0;
                    res.UnitEntities.Add(UnitView(p, u));
                    res.EntityUpdates.Add(UnitUpdate(p, u, false));
                }
            res.EntityUpdates.Add(PlayerUpdate(p, false));
            c.Reply(res);
        }

        // ---- defense

        private void StartDefenseUpgrade(Call c, PlayerState p)
        {
            RequestStartDefenseBuildingUpgradeNetwork req = c.Read<RequestStartDefenseBuildingUpgradeNetwork>();
            BuildingState b = p.DefenseBuildings.FirstOrDefault(x => x.Id == req.BuildingId);
            int newLevel = 0;
            Code code = b == null ? Code.INVALID_DEFENSE_BUILDING : StartUpgradeOf(p, b, p.DefenseBuildings, req.Instant, out newLevel);
            ResponseStartDefenseBuildingUpgradeNetwork res = Reply<ResponseStartDefenseBuildingUpgradeNetwork>(req.RequestId, code);
            if (b != null) res.DefenseBuilding = DefenseView(p, b);
            if (code == Code.OK) ReplyAndPushProgress(c, p, res, newLevel);
            else c.Reply(res);
        }

        private void FinishDefenseUpgrade(Call c, PlayerState p)
        {
            RequestFinishDefenseBuildingUpgradeNetwork req = c.Read<RequestFinishDefenseBuildingUpgradeNetwork>();
            BuildingState b = p.DefenseBuildings.FirstOrDefault(x => x.Id == req.BuildingId);
            Code code = b == null ? Code.INVALID_DEFENSE_BUILDING : b.Construction == null ? Code.BUILDING_NOT_UNDER_CONSTRUCTION
                : PayForWait(p, b.Construction.FinishTs - Now, req.Instant);
            int newLevel = 0;
            if (code == Code.OK)
            {
                CompleteConstruction(p, b);
                newLevel = CheckLevelUp(p);
            }
            ResponseFinishDefenseBuildingUpgradeNetwork res = Reply<ResponseFinishDefenseBuildingUpgradeNetwork>(req.RequestId, code);
            if (b != null) res.Building = DefenseView(p, b);
            ReplyAndPushProgress(c, p, res, newLevel);
        }

        private void SaveDefenseMapping(Call c, PlayerState p)
        {
            RequestDefenseSaveMappingNetwork req = c.Read<RequestDefenseSaveMappingNetwork>();
            var mapping = req.DefenseMapping;
            Code code = Code.OK;
            XElement map = mapping == null ? null : catalog.All("defensemap").FirstOrDefault(m => GameCatalog.Int(m, "mapId") == mapping.DefenseMapXmlId);
            if (map == null) code = Code.INVALID_DEFENSE_MAPPING;
            else
            {
                HashSet<int> used = new HashSet<int>(), slots = new HashSet<int>();
                foreach (var entry in mapping.SlotMappings)
                {
                    if (entry.BuildingId != -1 && !p.DefenseBuildings.Any(b => b.Id == entry.BuildingId)) code = Code.INVALID_DEFENSE_BUILDING;
                    else if (entry.BuildingId != -1 && !used.Add(entry.BuildingId)) code = Code.BUILDING_DUBLICATE;
                    else if (!slots.Add(entry.SlotId)) code = Code.INVALID_SLOT;
                    else if (entry.Rotation < 0 || entry.Rotation >= 360) code = Code.INVALID_ROTATION;
                    if (code != Code.OK) break;
                }
            }
            if (code == Code.OK)
            {
                p.DefenseMapId = mapping.DefenseMapXmlId;
                p.DefenseSlots = mapping.SlotMappings.Select(e => new DefenseSlotState { SlotId = e.SlotId, BuildingId = e.BuildingId, Rotation = e.Rotation }).ToList();
            }
            c.Reply(Reply<ResponseDefenseSaveMappingNetwork>(req.RequestId, code));
        }

        // ---- cheats: "sagamap" unlockall | lockall | unlock levelId difficulty stars, "quest"
        // RUNNING | REWARDING | FINISHED questId, "adddefense" buildingLevelId amount,
        // "upgradedefense" level (for the defense building of the token)

        /// <summary>The cheats of this file; false for any other cheat name.</summary>
        private bool BaseCheat(Call c, PlayerState p, RequestCheatNetwork req, string name, List<string> a, Func<int, double> number, ResponseCheatNetwork res)
        {
            bool ok;
            if (name == "sagamap" && a.Count >= 2)
            {
                ok = SagaMapCheat(p, a, number);
                // The client keeps the stars it is told of (SagaMapInfo push); a level it is not told of keeps its own.
                if (ok) c.Push(p.Id, Cmd.SagaMapInfo, SagaMapInfo(p, 0));
            }
            else if (name == "quest" && a.Count >= 3)
            {
                QuestState q = QuestCheat(p, a[1], number(2));
                ok = q != null;
                if (ok)
                {
                    List<QuestState> changed = UpdateQuests(p);
                    changed.Remove(q);
                    changed.Insert(0, q);
                    var update = new Gen.Com.Elroria.Rts.Commands.Messages.Responses.Quest.ResponseQuestUpdateNetwork { StatusCode = Status(Code.OK) };
                    foreach (QuestState x in changed) update.QuestInfos.Add(QuestView(x));
                    c.Push(p.Id, Cmd.QuestUpdate, update);
                }
            }
            else if (name == "adddefense" && a.Count >= 3)
            {
                // Any defense building level but the gate's (the gate stands in a base slot); no limit to the count.
                XElement level = double.IsNaN(number(1)) ? null : catalog.Get((int)number(1));
                string defenseType = level == null || level.Name != "buildinglevel" ? null : GameCatalog.Str(catalog.Get(GameCatalog.Int(level, "buildingId")), "defenseType");
                ok = defenseType != null && defenseType != "gate" && number(2) >= 1;
                int next = p.DefenseBuildings.Select(b => b.Id).DefaultIfEmpty(0).Max() + 1;
                for (int i = 0; ok && i < (int)number(2); i++)
                    p.DefenseBuildings.Add(new BuildingState { Id = next + i, LevelId = GameCatalog.Int(level, "id") });
            }
            else if (name == "upgradedefense" && a.Count >= 2)
            {
                // Sets the level (up or down) and drops a running upgrade.
                BuildingState b = req.EntityToken == null || req.EntityToken.Type == null || req.EntityToken.Type.Value != DataEntityTypeNetwork.DataEntityTypeType.BUILDING ? null
                    : p.DefenseBuildings.FirstOrDefault(x => x.Id == req.EntityToken.ElementId);
                int buildingId = b == null ? 0 : GameCatalog.Int(catalog.Get(b.LevelId), "buildingId");
                XElement level = b == null ? null : catalog.All("buildinglevel").FirstOrDefault(l => GameCatalog.Int(l, "buildingId") == buildingId && GameCatalog.Int(l, "level") == number(1));
                ok = level != null;
                if (ok)
                {
                    b.LevelId = GameCatalog.Int(level, "id");
                    b.Construction = null;
                }
            }
            else
                return false;
            if (!ok) res.StatusCode = Status(Code.INVALID_INPUT);
            return true;
        }

        /// <summary>
        /// unlockall: every level that another level needs gets a normal star, so every level is open;
        /// lockall: all stars go; unlock: the levels the given one needs get a normal star, and the
        /// level at least the given stars on the difficulty (hard opens with three normal stars).
        /// </summary>
        private bool SagaMapCheat(PlayerState p, List<string> a, Func<int, double> number)
        {
            if (a[1] == "lockall")
                p.SagaStars.Clear();
            else if (a[1] == "unlockall")
                foreach (XElement level in catalog.All("sagamaplevel")) OpenUpTo(p, GameCatalog.Int(level, "requiredSagaMapLevelId"));
            else
            {
                XElement level = a[1] == "unlock" && a.Count >= 5 && !double.IsNaN(number(2)) ? catalog.Get((int)number(2)) : null;
                int difficulty = level == null || !level.Elements("difficulty").Any(d => GameCatalog.Str(d, "type") == a[3]) ? -1 : Array.IndexOf(new[] { "normal", "hard" }, a[3]);
                if (level == null || level.Name != "sagamaplevel" || difficulty < 0 || !(number(4) >= 0 && number(4) <= 3)) return false;
                OpenUpTo(p, GameCatalog.Int(level, "requiredSagaMapLevelId"));
                int[] stars = SagaStars(p, GameCatalog.Int(level, "id"));
                if (difficulty == 1) stars[0] = 3;
                stars[difficulty] = Math.Max(stars[difficulty], (int)number(4));
            }
            return true;
        }

        /// <summary>The level and the levels it needs, in turn, get a normal star where they have none.</summary>
        private void OpenUpTo(PlayerState p, int levelId)
        {
            for (; levelId != 0; levelId = GameCatalog.Int(catalog.Get(levelId), "requiredSagaMapLevelId"))
            {
                int[] stars = SagaStars(p, levelId);
                stars[0] = Math.Max(stars[0], 1);
            }
        }

        private static int[] SagaStars(PlayerState p, int levelId)
        {
            int[] stars;
            if (!p.SagaStars.TryGetValue(levelId, out stars)) stars = p.SagaStars[levelId] = new int[2];
            return stars;
        }

        /// <summary>Puts a quest of the balancing in the state, open or not yet: running starts it over,
        /// rewarding reaches its objective, finished ends it unrewarded. Null for a wrong state or id.</summary>
        private QuestState QuestCheat(PlayerState p, string stateName, double questId)
        {
            int state = Array.IndexOf(new[] { "RUNNING", "REWARDING", "FINISHED" }, stateName) + 1;
            XElement quest = double.IsNaN(questId) ? null : catalog.Get((int)questId);
            if (state == 0 || quest == null || quest.Name != "quest") return null;
            QuestState q = p.Quests.FirstOrDefault(x => x.QuestId == (int)questId);
            if (q == null) p.Quests.Add(q = new QuestState { QuestId = (int)questId });
            q.State = state;
            if (state == 1) q.Value = 0;
            if (state == 2) q.Value = Math.Max(1, GameCatalog.Int(quest.Element("objective"), "value"));
            return q;
        }

        // ---- saga map battles

        /// <summary>The unit attacks of a battle's action log.</summary>
        private static IEnumerable<DataBattleUserActionNetwork> Attacks(List<DataBattleUserActionNetwork> log)
        {
            return log.Where(x => x.ActionType != null && x.ActionType.Value == DataBattleActionTypeNetwork.DataBattleActionTypeType.UnitAttack);
        }

        /// <summary>The star entries of the map whose conditions all hold when the attacked buildings and blockers are
        /// down; at least one, as the battle was won.</summary>
        private int PveStars(XElement map, List<DataBattleUserActionNetwork> log)
        {
            if (map == null) return 1;
            HashSet<int> down = new HashSet<int>(Attacks(log).Select(a => a.TargetId));
            List<int> buildingsDown = map.Descendants("building").Where(b => down.Contains(GameCatalog.Int(b, "mapObjectId")))
                .Select(b => GameCatalog.Int(catalog.Get(GameCatalog.Int(b, "xmlId")), "buildingId")).ToList();
            HashSet<int> destructible = new HashSet<int>(map.Descendants("building").Concat(map.Descendants("blocker")).Select(o => GameCatalog.Int(o, "mapObjectId")));
            bool Holds(XElement condition)
            {
                switch (GameCatalog.Str(condition, "name"))
                {
                    case "destroyBuilding": return buildingsDown.Count(id => id == GameCatalog.Int(condition, "xmlId")) >= Math.Max(1, GameCatalog.Int(condition, "count"));
                    case "destroyObject":   // an object that can't be destroyed (not a building or blocker) counts as down, as the client's condition
                        int id = GameCatalog.Int(condition, "mapObjectId");
                        return down.Contains(id) || !destructible.Contains(id);
                    default: return false;
                }
            }
            return Math.Max(1, map.Descendants("star").Count(star => star.Elements("condition").All(Holds)));
        }

        /// <summary>
        /// The server cannot replay the battle, so it judges it from the action log: a retreat
        /// ends it as retreated, no attack as lost; otherwise it is won, with the stars of the
        /// map's star conditions that the attacked targets meet (a unit attacks its target until
        /// it falls). Spawns are paid, rewards of the difficulty given (scaled for two and three
        /// stars), the stars kept, and a battle report is mailed.
        /// </summary>
        private void ExecutePveBattle(Call c, PlayerState p)
        {
            RequestExecutePveBattleNetwork req = c.Read<RequestExecutePveBattleNetwork>();
            ResponseExecutePveBattleNetwork res = Reply<ResponseExecutePveBattleNetwork>(req.RequestId);
            XElement level = catalog.Get(req.SagaMapLevelId);
            string difficultyName = req.Difficulty != null && req.Difficulty.Value == DataDifficultyNetwork.DataDifficultyType.HARD ? "hard" : "normal";
            XElement difficulty = level == null ? null : level.Elements("difficulty").FirstOrDefault(d => GameCatalog.Str(d, "type") == difficultyName);
            int required = GameCatalog.Int(level, "requiredSagaMapLevelId");
            int[] stars;
            Code code = Code.OK;
            if (level == null || level.Name != "sagamaplevel" || difficulty == null) code = Code.INVALID_INPUT;
            else if (required != 0 && !(p.SagaStars.TryGetValue(required, out stars) && stars.Max() > 0)) code = Code.INVALID_INPUT;
            List<KeyValuePair<int, double>> spawnCosts = new List<KeyValuePair<int, double>>();
            int attacks = 0;
            bool retreat = false;
            foreach (DataBattleUserActionNetwork action in req.ActionLog)
            {
                var type = action.ActionType == null ? 0 : action.ActionType.Value;
                if (type == DataBattleActionTypeNetwork.DataBattleActionTypeType.PlayerRetreats) retreat = true;
                else if (type == DataBattleActionTypeNetwork.DataBattleActionTypeType.UnitAttack) attacks++;
                else if (type == DataBattleActionTypeNetwork.DataBattleActionTypeType.UnitSpawn)
                {
                    UnitState unit = p.Units.FirstOrDefault(u => u.UnitId == action.UnitId);
                    if (unit == null) { code = Code.INVALID_INPUT; continue; }
                    List<KeyValuePair<int, double>> cost = catalog.Costs(GameCatalog.Int(UnitLevel(unit), "id"), "spawn");
                    if (action.UseHardCurrency)
                        cost = With(new List<KeyValuePair<int, double>>(), cost.Sum(x => ReplaceCost(x.Key, x.Value)));
                    spawnCosts.AddRange(cost);
                }
            }
            if (code == Code.OK) code = TryPay(p, spawnCosts);
            if (code != Code.OK)
            {
                res.StatusCode = Status(code);
                c.Reply(res);
                return;
            }
            var outcome = retreat ? DataBattleStatusCodeNetwork.DataBattleStatusCodeType.PLAYER_RETREATED
                : attacks == 0 ? DataBattleStatusCodeNetwork.DataBattleStatusCodeType.LOST_BATTLE
                : DataBattleStatusCodeNetwork.DataBattleStatusCodeType.WON_BATTLE;
            res.BattleStatusCode = new DataBattleStatusCodeNetwork { Value = outcome };
            int index = difficultyName == "hard" ? 1 : 0;
            if (!p.SagaStars.TryGetValue(req.SagaMapLevelId, out stars)) stars = p.SagaStars[req.SagaMapLevelId] = new int[2];
            MailState mail = new MailState
            {
                Id = world.NextMessageId++,
                Type = (int)Gen.Com.Elroria.Rts.Mailbox.DataMessageTypeNetwork.DataMessageTypeType.BATTLELOG_PVE,
                Subject = req.SagaMapLevelId + "#" + difficultyName,   // the client reads "levelId#difficulty"
                Timestamp = Now,
                BattleId = world.NextBattleId++,
                AttackerName = p.Name,
                DefenderName = GameCatalog.Str(level, "name")
            };
            if (outcome == DataBattleStatusCodeNetwork.DataBattleStatusCodeType.WON_BATTLE)
            {
                int earned = PveStars(catalog.BattleMap(GameCatalog.Int(difficulty, "mapId")), req.ActionLog);
                stars[index] = Math.Max(stars[index], earned);
                double factor = earned == 3 ? catalog.Constant(101006005, 1) : earned == 2 ? catalog.Constant(101006004, 1) : 1;
                List<KeyValuePair<int, double>> rewards = catalog.Rewards(difficulty)
                    .Select(r => new KeyValuePair<int, double>(r.Key, Math.Floor(r.Value * factor))).ToList();
                Give(p, rewards);
                foreach (var r in rewards)
                {
                    res.RewardedItems.Add(new DataCfgRewardNetwork { XmlId = r.Key, Amount = (int)r.Value });
                    mail.Rewards[r.Key] = (int)r.Value;
                }
            }
            res.SagaMapNode = new DataSagaMapNodeNetwork { SagaMapLevelId = req.SagaMapLevelId, EarnedStarsNormal = stars[0], EarnedStarsHard = stars[1] };
            res.ClientBattleId = req.ClientBattleId;
            int newLevel = CheckLevelUp(p);
            res.EntityUpdates.Add(PlayerUpdate(p, false));
            res.EntityUpdates.Add(BaseUpdate(p, false));
            p.Mail.Add(mail);
            ReplyAndPushProgress(c, p, res, newLevel);
            c.Push(p.Id, Cmd.MailboxUpdate, new ResponseMailboxUpdateNetwork { StatusCode = Status(Code.OK), MessageHeader = MailHeader(mail) });
            // A battle fought offline may have changed stars the client shows: the whole map follows.
            if (req.OfflineBattle) c.Push(p.Id, Cmd.SagaMapInfo, SagaMapInfo(p, 0));
        }

        // ---- items

        private void BuyPackage(Call c, PlayerState p)
        {
            RequestBuyPackageNetwork req = c.Read<RequestBuyPackageNetwork>();
            XElement package = catalog.Get(req.PackageXmlId);
            Code code = package == null || package.Name != "package" || req.Amount <= 0 ? Code.INVALID_INPUT
                : TryPay(p, catalog.Costs(req.PackageXmlId, "buy").Select(x => new KeyValuePair<int, double>(x.Key, x.Value * req.Amount)).ToList());
            ResponseBuyPackageNetwork res = Reply<ResponseBuyPackageNetwork>(req.RequestId, code);
            if (code == Code.OK)
            {
                Give(p, catalog.Rewards(package).Select(r => new KeyValuePair<int, double>(r.Key, r.Value * req.Amount)));
                res.EntityUpdates.Add(PlayerUpdate(p, false));
                res.EntityUpdates.Add(StorageUpdate(p, false));
            }
            c.Reply(res);
        }

        private void DeleteItem(Call c, PlayerState p)
        {
            RequestDeleteItemNetwork req = c.Read<RequestDeleteItemNetwork>();
            Code code = req.Amount <= 0 || Value(p.Storage, req.XmlId) < req.Amount ? Code.INVALID_INPUT : Code.OK;
            if (code == Code.OK) p.Storage[req.XmlId] = Value(p.Storage, req.XmlId) - req.Amount;
            c.Reply(Reply<ResponseDeleteItemNetwork>(req.RequestId, code));
        }

        /// <summary>Sets how many of a consumable the unit carries, taking them from or returning them to the storage.</summary>
        private void SetUnitConsumable(Call c, PlayerState p)
        {
            RequestSetUnitConsumableNetwork req = c.Read<RequestSetUnitConsumableNetwork>();
            UnitState u = p.Units.FirstOrDefault(x => x.UnitId == req.UnitId);
            double carried = u == null ? 0 : Value(u.Consumables, req.ConsumableLevelId);
            double needed = req.Amount - carried;
            Code code = u == null || req.Amount < 0 || catalog.Get(req.ConsumableLevelId) == null || Value(p.Storage, req.ConsumableLevelId) < needed ? Code.INVALID_INPUT : Code.OK;
            if (code == Code.OK)
            {
                p.Storage[req.ConsumableLevelId] = Value(p.Storage, req.ConsumableLevelId) - needed;
                u.Consumables[req.ConsumableLevelId] = req.Amount;
            }
            ResponseSetUnitConsumableNetwork res = Reply<ResponseSetUnitConsumableNetwork>(req.RequestId, code);
            if (code == Code.OK)
            {
                res.EntityUpdates.Add(StorageUpdate(p, false));
                res.EntityUpdates.Add(UnitUpdate(p, u, false));
            }
            c.Reply(res);
        }

        private void ApplyItemToUnit(Call c, PlayerState p)
        {
            RequestApplyItemToUnitNetwork req = c.Read<RequestApplyItemToUnitNetwork>();
            UnitState u = p.Units.FirstOrDefault(x => x.UnitId == req.UnitId);
            Code code = u == null || Value(p.Storage, req.ItemXmlId) < 1 ? Code.INVALID_INPUT : Code.OK;
            ResponseApplyItemToUnitNetwork res = Reply<ResponseApplyItemToUnitNetwork>(req.RequestId, code);
            if (code == Code.OK)
            {
                p.Storage[req.ItemXmlId] = Value(p.Storage, req.ItemXmlId) - 1;
                u.Consumables[req.ItemXmlId] = Value(u.Consumables, req.ItemXmlId) + 1;
                res.EntityUpdates.Add(StorageUpdate(p, false));
                res.EntityUpdates.Add(UnitUpdate(p, u, false));
            }
            c.Reply(res);
        }
    }
}
