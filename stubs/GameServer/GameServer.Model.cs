// Stand-in for the game server's game rules: the player state as the client's entity messages
// (tokens, inventories, buffs), costs, rewards, levels and quest progress, from the balancing data.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Entities;
using Gen.Com.Elroria.Rts.Entities.Base;
using Gen.Com.Elroria.Rts.Entities.Defense;
using Gen.Com.Elroria.Rts.Entities.Unit;
using Gen.Com.Elroria.Rts.Quest;
using Gen.Com.Elroria.Warlands.Protocol.Data;
using Gen.Com.Elroria.Warlands.Protocol.Data.Buff;
using Code = Gen.Com.Elroria.Rts.Commands.Data.DataStatusCodeNetwork.DataStatusCodeType;

namespace Stubs.GameServer
{
    public partial class GameServer
    {
        // Property ids the rules use (Items.xml).
        private const int HardCurrency = 101000001;
        private const int Fuel = 101000002;
        private const int Steel = 101000003;
        private const int PvpPoints = 101000006;
        private const int FuelProduction = 101001001;
        private const int SteelProduction = 101001002;
        private const int FuelCapacity = 101002001;
        private const int SteelCapacity = 101002002;
        private const int PlayerXp = 101003001;
        private const int UnitXp = 101003002;
        private const int MaxHealth = 101003006;
        private const int DamagePower = 101003007;
        private const int Health = 101003016;
        private const int HcPerSkipMinute = 101006002;
        private const int FreeSkipSeconds = 101006003;
        private const int BuildingType = (int)DataEntityTypeNetwork.DataEntityTypeType.BUILDING;

        // ---- tokens: player, base and storage use element -1; buildings their slot (base) or own
        // number (defense); units their unit xml id, one unit per unit type.

        private static DataBuffEntityTokenNetwork Token(int type, int entityId, int elementId)
        {
            return new DataBuffEntityTokenNetwork
            {
                Type = new DataEntityTypeNetwork { Value = (DataEntityTypeNetwork.DataEntityTypeType)type },
                EntityId = entityId,
                ElementId = elementId
            };
        }

        private static DataBuffEntityTokenNetwork PlayerToken(PlayerState p) { return Token((int)DataEntityTypeNetwork.DataEntityTypeType.PLAYER, p.Id, -1); }
        private static DataBuffEntityTokenNetwork BaseToken(PlayerState p) { return Token((int)DataEntityTypeNetwork.DataEntityTypeType.PLAYER_BASE, p.Id, -1); }
        private static DataBuffEntityTokenNetwork StorageToken(PlayerState p) { return Token((int)DataEntityTypeNetwork.DataEntityTypeType.ITEM_STORAGE, p.Id, -1); }
        private static DataBuffEntityTokenNetwork BuildingToken(PlayerState p, int id) { return Token(BuildingType, p.Id, id); }
        private static DataBuffEntityTokenNetwork UnitToken(PlayerState p, int unitId) { return Token((int)DataEntityTypeNetwork.DataEntityTypeType.UNIT, p.Id, unitId); }

        // ---- new players

        private PlayerState CreatePlayer(string password, long accountId, string language, string namePrefix)
        {
            PlayerState p = new PlayerState
            {
                Id = world.NextPlayerId++,
                Password = password,
                AccountId = accountId,
                Language = language,
                CreatedTs = Now
            };
            p.Name = (string.IsNullOrEmpty(namePrefix) ? "Player" : namePrefix) + p.Id;
            foreach (int prop in catalog.PropertiesOf("player")) p.Inventory[prop] = catalog.DefaultValue(prop);
            foreach (int prop in catalog.PropertiesOf("playerBase")) p.BaseInventory[prop] = catalog.DefaultValue(prop);

            foreach (XElement slot in catalog.All("playerbaseslot"))
            {
                // Open from the start: no level to reach and nothing to pay (isLocked slots never open).
                if (!GameCatalog.Flag(slot, "isLocked") && GameCatalog.Int(slot, "requiredPlayerLevelId") == 0 && !slot.Elements("cost").Any())
                    p.UnlockedSlots.Add(GameCatalog.Int(slot, "id"));
                int levelId = GameCatalog.Int(slot, "defaultBuildingLevelId");
                if (levelId != 0)
                {
                    BuildingState b = new BuildingState { Id = GameCatalog.Int(slot, "id"), LevelId = levelId, LastCollectTs = Now };
                    p.Buildings.Add(b);
                    AddUnitOfBuilding(p, b);
                }
            }
            foreach (XElement tool in catalog.All("supporttoollevel").Where(t => GameCatalog.Int(t, "level") == 1))
                p.SupportToolLevels.Add(GameCatalog.Int(tool, "id"));
            int defenseId = 1;
            // The gate is not among them: it stands in a base slot (the client finds it there).
            foreach (XElement building in catalog.All("building").Where(b => GameCatalog.Str(b, "defenseType") is string t && t != "gate"))
            {
                XElement level = catalog.FirstLevelOfBuilding(GameCatalog.Int(building, "id"));
                if (level != null) p.DefenseBuildings.Add(new BuildingState { Id = defenseId++, LevelId = GameCatalog.Int(level, "id") });
            }
            XElement map = catalog.All("defensemap").FirstOrDefault();
            p.DefenseMapId = map == null ? 0 : GameCatalog.Int(map, "mapId");   // the client names layouts by mapId

            XElement newPlayer = catalog.All("player").FirstOrDefault();
            Give(p, catalog.Rewards(newPlayer));
            p.SyncedLevel = catalog.PlayerLevelForXp(Value(p.Inventory, PlayerXp));
            UpdateQuests(p);
            world.Players[p.Id] = p;
            return p;
        }

        /// <summary>A building that unlocks a unit level gives its unit, if the player has none of that unit.</summary>
        private UnitState AddUnitOfBuilding(PlayerState p, BuildingState b)
        {
            int unitLevelId = GameCatalog.Int(catalog.Get(b.LevelId), "unlockUnitLevelId");
            return unitLevelId == 0 ? null : AddUnit(p, unitLevelId, b.Id);
        }

        private UnitState AddUnit(PlayerState p, int unitLevelId, int slotId)
        {
            XElement level = catalog.Get(unitLevelId);
            if (level == null) return null;
            int unitId = GameCatalog.Int(level, "unitId");
            if (p.Units.Any(u => u.UnitId == unitId)) return null;
            if (slotId == 0)
            {
                // Units given without a building belong to the first unit factory.
                BuildingState factory = p.Buildings.FirstOrDefault(x => GameCatalog.Int(catalog.Get(x.LevelId), "unlockUnitLevelId") != 0);
                slotId = factory == null ? 0 : factory.Id;
            }
            UnitState unit = new UnitState { UnitId = unitId, BuildingSlotId = slotId, Xp = GameCatalog.Num(level, "requiredXp") };
            p.Units.Add(unit);
            return unit;
        }

        // ---- inventories

        private static double Value(Dictionary<int, double> inventory, int prop)
        {
            double v;
            return inventory.TryGetValue(prop, out v) ? v : 0;
        }

        /// <summary>The inventory of the player that holds the property, or null.</summary>
        private Dictionary<int, double> InventoryFor(PlayerState p, int prop)
        {
            string holder = catalog.HolderOf(prop);
            if (holder == "player" || prop == HardCurrency || prop == PlayerXp) return p.Inventory;
            if (holder == "playerBase" || prop == Fuel || prop == Steel) return p.BaseInventory;
            int kind = prop / 1000000;
            if (holder == "itemStorage" || kind == 119 || kind == 131) return p.Storage;
            return null;
        }

        /// <summary>
        /// Adds rewards: properties to the inventory holding them (resources up to the storage
        /// capacity), unit levels as units, consumables and packages to the item storage.
        /// </summary>
        private void Give(PlayerState p, IEnumerable<KeyValuePair<int, double>> rewards)
        {
            foreach (KeyValuePair<int, double> reward in rewards)
            {
                if (reward.Key / 1000000 == 103)
                {
                    AddUnit(p, reward.Key, 0);
                    continue;
                }
                Dictionary<int, double> inventory = InventoryFor(p, reward.Key);
                if (inventory == null) continue;
                double value = Value(inventory, reward.Key) + reward.Value;
                if (reward.Key == Fuel) value = Math.Min(value, Math.Max(Value(inventory, Fuel), Calc(p, FuelCapacity)));
                if (reward.Key == Steel) value = Math.Min(value, Math.Max(Value(inventory, Steel), Calc(p, SteelCapacity)));
                inventory[reward.Key] = value;
            }
        }

        private bool CanPay(PlayerState p, IEnumerable<KeyValuePair<int, double>> costs)
        {
            foreach (var group in costs.GroupBy(c => c.Key))
            {
                Dictionary<int, double> inventory = InventoryFor(p, group.Key);
                if (inventory == null || Value(inventory, group.Key) + 1e-6 < group.Sum(c => c.Value)) return false;
            }
            return true;
        }

        private void Pay(PlayerState p, IEnumerable<KeyValuePair<int, double>> costs)
        {
            foreach (KeyValuePair<int, double> cost in costs)
            {
                Dictionary<int, double> inventory = InventoryFor(p, cost.Key);
                inventory[cost.Key] = Value(inventory, cost.Key) - cost.Value;
            }
        }

        /// <summary>Checks and pays; the status code says which currency was missing.</summary>
        private Code TryPay(PlayerState p, List<KeyValuePair<int, double>> costs)
        {
            if (CanPay(p, costs))
            {
                Pay(p, costs);
                return Code.OK;
            }
            bool hcMissing = costs.Any(c => c.Key == HardCurrency && Value(p.Inventory, HardCurrency) < c.Value);
            if (hcMissing) return Code.NOT_ENOUGH_HARD_CURRENCY;
            bool fuel = costs.Any(c => c.Key == Fuel), steel = costs.Any(c => c.Key == Steel);
            return fuel && !steel ? Code.NOT_ENOUGH_FUEL : steel && !fuel ? Code.NOT_ENOUGH_STEEL : Code.NOT_ENOUGH_RESOURCES;
        }

        /// <summary>Hard currency to skip a wait, as the client's formula: free up to the free seconds, then per started minute.</summary>
        private int SkipCost(int seconds)
        {
            if (seconds <= catalog.Constant(FreeSkipSeconds, 0)) return 0;
            return (int)Math.Ceiling(seconds / 60.0) * (int)catalog.Constant(HcPerSkipMinute, 1);
        }

        /// <summary>Hard currency replacing an amount of a resource (its exchange rate).</summary>
        private int ReplaceCost(int resource, double amount)
        {
            return (int)Math.Ceiling(amount * catalog.ExchangeRate(resource));
        }

        // ---- buffs

        private static int CalcPosition(string calculationType)
        {
            switch (calculationType)
            {
                case "factorMultiplication": return 1;
                case "factorAddition": return 2;
                case "onTop": return 3;
                default: return 0;
            }
        }

        /// <summary>The buffs of a building or unit level, those for the player base or for the item itself.</summary>
        private List<DataBuffSynchronisationDataNetwork> LevelBuffs(int levelId, bool forPlayerBase)
        {
            List<DataBuffSynchronisationDataNetwork> buffs = new List<DataBuffSynchronisationDataNetwork>();
            XElement level = catalog.Get(levelId);
            if (level == null) return buffs;
            int index = 0;
            foreach (XElement buff in level.Elements("buff"))
            {
                index++;
                if ((GameCatalog.Str(buff, "scope") == "playerBase") != forPlayerBase) continue;
                buffs.Add(new DataBuffSynchronisationDataNetwork
                {
                    BuffId = levelId % 10000000 * 10 + index,
                    CalculationPosition = CalcPosition(GameCatalog.Str(buff, "calculationType")),
                    Value = (float)GameCatalog.Num(buff, "value"),
                    PropertyId = GameCatalog.Int(buff, "xmlId"),
                    SourceObjectId = levelId
                });
            }
            return buffs;
        }

        /// <summary>Buffs the finished base buildings put on the player base.</summary>
        private List<DataBuffSynchronisationDataNetwork> BaseBuffs(PlayerState p)
        {
            List<DataBuffSynchronisationDataNetwork> buffs = new List<DataBuffSynchronisationDataNetwork>();
            foreach (BuildingState b in p.Buildings)
                if (b.Construction == null || b.Construction.IsUpgrade) buffs.AddRange(LevelBuffs(b.LevelId, true));
            return buffs;
        }

        /// <summary>A property's value from its default and buffs, as the client computes it.</summary>
        private double Calc(IEnumerable<DataBuffSynchronisationDataNetwork> buffs, int prop, double? baseValue = null)
        {
            double plain = 0, multiplication = 1, addition = 1, onTop = 0;
            foreach (DataBuffSynchronisationDataNetwork b in buffs.Where(x => x.PropertyId == prop))
            {
                if (b.CalculationPosition == 0) plain += b.Value;
                else if (b.CalculationPosition == 1) multiplication *= 1 + b.Value;
                else if (b.CalculationPosition == 2) addition += b.Value;
                else onTop += b.Value;
            }
            return ((baseValue ?? catalog.DefaultValue(prop)) + plain) * multiplication * addition + onTop;
        }

        /// <summary>The base value that the client's computation with these buffs (linear in it) turns into the target.</summary>
        private double BaseValue(List<DataBuffSynchronisationDataNetwork> buffs, int prop, double target)
        {
            double zero = Calc(buffs, prop, 0);
            return (target - zero) / (Calc(buffs, prop, 1) - zero);
        }

        private double Calc(PlayerState p, int prop)
        {
            return Calc(BaseBuffs(p), prop);
        }

        private XElement UnitLevel(UnitState u)
        {
            return catalog.UnitLevelForXp(u.UnitId, u.Xp);
        }

        private double UnitMaxHealth(UnitState u)
        {
            XElement level = UnitLevel(u);
            return Calc(level == null ? new List<DataBuffSynchronisationDataNetwork>() : LevelBuffs(GameCatalog.Int(level, "id"), false), MaxHealth);
        }

        private double UnitHealth(UnitState u)
        {
            return u.Health < 0 ? UnitMaxHealth(u) : u.Health;
        }

        // ---- entity messages

        private static DataEntityUpdateNetwork Update(DataBuffEntityTokenNetwork token, DataBuffEntityTokenNetwork parent, bool full, Dictionary<int, double> inventory)
        {
            DataEntityUpdateNetwork update = new DataEntityUpdateNetwork { EntityToken = token, ParentEntityToken = parent, IsFullEntityUpdate = full };
            if (inventory != null)
                foreach (KeyValuePair<int, double> entry in inventory.OrderBy(e => e.Key))
                    update.InventoryChanges.Add(new DataDoubleInventoryEntryNetwork { XmlId = entry.Key, Value = entry.Value });
            return update;
        }

        private DataEntityUpdateNetwork PlayerUpdate(PlayerState p, bool full)
        {
            return Update(PlayerToken(p), null, full, p.Inventory);
        }

        /// <summary>The base: stored values only (buffable ones, like capacities and production, come from the buffs).</summary>
        private DataEntityUpdateNetwork BaseUpdate(PlayerState p, bool full, List<DataBuffSynchronisationDataNetwork> removed = null)
        {
            Dictionary<int, double> stored = p.BaseInventory.Where(e => !GameCatalog.Flag(catalog.Get(e.Key), "buffable") && e.Key != FuelCapacity && e.Key != SteelCapacity)
                .ToDictionary(e => e.Key, e => e.Value);
            DataEntityUpdateNetwork update = Update(BaseToken(p), PlayerToken(p), full, stored);
            if (full) update.AddedBuffs.AddRange(BaseBuffs(p));
            if (removed != null) update.RemovedBuffs.AddRange(removed);
            return update;
        }

        /// <summary>
        /// Base update after building levels changed: the buffs of the old levels out, of the new in; then the production
        /// buildings' own values, which the client computes with the base's buffs.
        /// </summary>
        private IEnumerable<DataEntityUpdateNetwork> BaseChange(PlayerState p, List<DataBuffSynchronisationDataNetwork> before)
        {
            List<DataBuffSynchronisationDataNetwork> after = BaseBuffs(p);
            DataEntityUpdateNetwork update = BaseUpdate(p, false);
            // Buildings of one level put the same buffs on the base: each one counts.
            Func<DataBuffSynchronisationDataNetwork, DataBuffSynchronisationDataNetwork, bool> same = (x, y) => x.SourceObjectId == y.SourceObjectId && x.BuffId == y.BuffId;
            update.RemovedBuffs.AddRange(before.Where((b, i) => before.Take(i + 1).Count(x => same(x, b)) > after.Count(x => same(x, b))));
            update.AddedBuffs.AddRange(after.Where((a, i) => after.Take(i + 1).Count(x => same(x, a)) > before.Count(x => same(x, a))));
            return new[] { update }.Concat(ProducerUpdates(p));
        }

        private DataEntityUpdateNetwork StorageUpdate(PlayerState p, bool full)
        {
            return Update(StorageToken(p), PlayerToken(p), full, p.Storage);
        }

        private DataEntityUpdateNetwork BuildingUpdate(PlayerState p, BuildingState b)
        {
            DataEntityUpdateNetwork update = Update(BuildingToken(p, b.Id), BaseToken(p), true, ProducerInventory(p, b));
            update.AddedBuffs.AddRange(LevelBuffs(b.LevelId, false));
            return update;
        }

        /// <summary>The production buildings' own values, after the base's buffs (which the client adds to them) changed.</summary>
        private IEnumerable<DataEntityUpdateNetwork> ProducerUpdates(PlayerState p)
        {
            return p.Buildings.Select(b => Update(BuildingToken(p, b.Id), BaseToken(p), false, ProducerInventory(p, b))).Where(u => u.InventoryChanges.Count > 0);
        }

        /// <summary>
        /// A production building's own values (null for any other building): what it produced since its construction's
        /// end (none while it is built) that no collect gave the player yet, up to the storage it fills (the base's capacity
        /// for its resource), and its production an hour (its level's or a cheat's) and that storage as the base values
        /// that the client's computation with the buffs it adds (the base's and the building's own) turns into them.
        /// </summary>
        private Dictionary<int, double> ProducerInventory(PlayerState p, BuildingState b)
        {
            XElement building = catalog.Get(GameCatalog.Int(catalog.Get(b.LevelId), "buildingId"));
            if (GameCatalog.Str(building, "slotType") != "resourceProduction") return null;
            int resource = GameCatalog.Int(building, "resourceId");
            int production = GameCatalog.Int(catalog.Get(resource), "intervalPropertyId"), capacity = resource == Fuel ? FuelCapacity : SteelCapacity;
            double rate = ProductionRate(b, production), limit = Calc(p, capacity);
            List<DataBuffSynchronisationDataNetwork> buffs = BaseBuffs(p).Concat(LevelBuffs(b.LevelId, false)).ToList();
            return new Dictionary<int, double> { { resource, Math.Min(limit, b.Amount + rate * (Now - b.LastCollectTs) / 3600.0) }, { production, BaseValue(buffs, production, rate) }, { capacity, BaseValue(buffs, capacity, limit) } };
        }

        /// <summary>A production building's production an hour: none while it is built, else a cheat's rate or its level's.</summary>
        private double ProductionRate(BuildingState b, int production)
        {
            return b.Construction != null && !b.Construction.IsUpgrade ? 0 : b.Rate >= 0 ? b.Rate : Calc(LevelBuffs(b.LevelId, true), production);
        }

        private DataConstructionDataNetwork ConstructionView(ConstructionState c)
        {
            if (c == null) return null;
            return new DataConstructionDataNetwork
            {
                Type = new DataConstructionTypeNetwork { Value = c.IsUpgrade ? DataConstructionTypeNetwork.DataConstructionTypeType.UPGRADE : DataConstructionTypeNetwork.DataConstructionTypeType.NEW },
                NextBuildingLevelXmlId = c.NextLevelId,
                FinishTstamp = c.FinishTs
            };
        }

        private DataIBaseBuildingViewNetwork BuildingView(PlayerState p, BuildingState b)
        {
            return new DataIBaseBuildingViewNetwork
            {
                BuffSystemToken = BuildingToken(p, b.Id),
                PlayerBaseSlotXmlId = b.Id,
                BuildingLevelXmlId = b.LevelId,
                ConstructionState = ConstructionView(b.Construction)
            };
        }

        private DataDefenseBuildingNetwork DefenseView(PlayerState p, BuildingState b)
        {
            return new DataDefenseBuildingNetwork
            {
                BuffSystemToken = BuildingToken(p, b.Id),
                BuildingLevelXmlId = b.LevelId,
                ConstructionState = ConstructionView(b.Construction)
            };
        }

        private DataIDefenseBaseViewNetwork DefenseBaseView(PlayerState p)
        {
            DataIDefenseBaseViewNetwork view = new DataIDefenseBaseViewNetwork();
            foreach (BuildingState b in p.DefenseBuildings) view.DefenseBuildings.Add(DefenseView(p, b));
            DataDefenseMappingNetwork mapping = new DataDefenseMappingNetwork { DefenseMapXmlId = p.DefenseMapId };
            foreach (DefenseSlotState s in p.DefenseSlots)
                mapping.SlotMappings.Add(new DataDefenseMappingEntryNetwork { SlotId = s.SlotId, BuildingId = s.BuildingId, Rotation = s.Rotation });
            view.DefenseMappings.Add(mapping);
            return view;
        }

        private DataIUnitEntityViewNetwork UnitView(PlayerState p, UnitState u)
        {
            return new DataIUnitEntityViewNetwork
            {
                BuffSystemToken = UnitToken(p, u.UnitId),
                UnitXmlId = u.UnitId,
                RepairState = u.RepairFinishTs != 0 ? new DataRepairStateNetwork { FinishTstamp = u.RepairFinishTs } : null
            };
        }

        private DataEntityUpdateNetwork UnitUpdate(PlayerState p, UnitState u, bool full)
        {
            Dictionary<int, double> inventory = new Dictionary<int, double>(u.Consumables);
            inventory[UnitXp] = u.Xp;
            inventory[Health] = UnitHealth(u);
            DataEntityUpdateNetwork update = Update(UnitToken(p, u.UnitId), BuildingToken(p, u.BuildingSlotId), full, inventory);
            XElement level = UnitLevel(u);
            if (full && level != null) update.AddedBuffs.AddRange(LevelBuffs(GameCatalog.Int(level, "id"), false));
            return update;
        }

        // ---- levels and quests

        /// <summary>
        /// If the xp reached a new player level, gives the rewards of every level passed and
        /// returns the new level (0 if none was reached).
        /// </summary>
        private int CheckLevelUp(PlayerState p)
        {
            int level = catalog.PlayerLevelForXp(Value(p.Inventory, PlayerXp));
            if (level <= p.SyncedLevel) return 0;
            for (int l = p.SyncedLevel + 1; l <= level; l++) Give(p, catalog.Rewards(catalog.PlayerLevel(l)));
            p.SyncedLevel = level;
            return level;
        }

        private DataPlayerQuestInfoNetwork QuestView(QuestState q)
        {
            return new DataPlayerQuestInfoNetwork
            {
                QuestId = q.QuestId,
                State = new DataQuestStatesNetwork { Value = (DataQuestStatesNetwork.DataQuestStatesType)q.State },
                CurrentValue = q.Value
            };
        }

        /// <summary>
        /// Opens quests whose preconditions are met and measures running quests against the
        /// player's state; returns the quests that changed.
        /// </summary>
        private List<QuestState> UpdateQuests(PlayerState p)
        {
            List<QuestState> changed = new List<QuestState>();
            foreach (XElement quest in catalog.All("quest"))
            {
                int id = GameCatalog.Int(quest, "id");
                QuestState state = p.Quests.FirstOrDefault(q => q.QuestId == id);
                if (state == null)
                {
                    bool open = quest.Elements("precondition").All(c => GameCatalog.Str(c, "type") != "quest"
                        || p.Quests.Any(q => q.QuestId == GameCatalog.Int(c, "xmlId") && q.State == 3));
                    if (!open) continue;
                    state = new QuestState { QuestId = id };
                    p.Quests.Add(state);
                    changed.Add(state);
                }
                if (state.State != 1) continue;
                XElement objective = quest.Element("objective");
                int target = Math.Max(1, GameCatalog.Int(objective, "value"));
                int value = Progress(p, objective);
                if (value != state.Value || value >= target)
                {
                    state.Value = Math.Min(value, target);
                    if (value >= target) state.State = 2;
                    if (!changed.Contains(state)) changed.Add(state);
                }
            }
            return changed;
        }

        private int Progress(PlayerState p, XElement objective)
        {
            int xmlId = GameCatalog.Int(objective, "xmlId");
            int[] stars;
            switch (GameCatalog.Str(objective, "type"))
            {
                case "buildingLevel":
                    return p.Buildings.Select(b => catalog.Get(b.LevelId)).Where(l => GameCatalog.Int(l, "buildingId") == xmlId)
                        .Select(l => GameCatalog.Int(l, "level")).DefaultIfEmpty(0).Max();
                case "oneStarVictoryPve":
                    return p.SagaStars.TryGetValue(xmlId, out stars) && (stars[0] > 0 || stars[1] > 0) ? 1 : 0;
                case "threeStarVictoryPve":
                    return p.SagaStars.TryGetValue(xmlId, out stars) && (stars[0] >= 3 || stars[1] >= 3) ? 1 : 0;
                case "playerLevel":
                    return p.SyncedLevel;
                case "playerName":
                    return p.NameChosen ? 1 : 0;
                default:
                    return 0;
            }
        }
    }
}
