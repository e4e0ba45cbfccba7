/*
 * Builds the battle model of the scene from the scene parameters and then tells the views it is
 * ready. Execute reads the parameter dictionary, retains the command and picks one of five paths:
 * a new PvE battle, a continued PvE battle, a new PvP battle, a continued PvP battle, or a replay.
 * Each path asks MapService to load a map and does the rest in the load callback. That rest starts
 * or continues the battle in BattleService and, for a new battle, opens a battle log entry. The
 * callback then calls Finish, which dispatches ModelInfoReadySignal and releases the command, or
 * fails it if no map was built. A continue path whose log entry is missing falls back to the
 * matching new-battle path.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.balancing.gen.vos.serializable;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.network.vos;
using com.elroria.actionRTS.contexts.gameplay.controller.services;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.battle.impl;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.model.map.commons;
using com.elroria.actionRTS.contexts.gameplay.model.map.impl;
using com.elroria.actionRTS.contexts.gameplay.signals;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.model.localData;
using com.elroria.actionRTS.contexts.main.model.network;
using com.elroria.actionRTS.entities;
using com.elroria.gameEntity.model;
using com.elroria.ggLog;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.gameplay.startup.commands
{
    /// <summary>
    /// Builds the battle of the scene from the scene parameters: loads the map, starts the battle
    /// rules and opens its log - a new PvE stage, a new PvP attack, a battle continued from the
    /// log (BATTLE_ID), or the replay of a logged PvP battle. Tells the views when the model is
    /// ready (ModelInfoReadySignal).
    /// </summary>
    public class InitGameplayModelCommand : Command
    {
        [Inject]
        public ISceneModel SceneModel { get; set; }

        [Inject]
        public IMapService MapService { get; set; }

        [Inject]
        public IBattleService BattleService { get; set; }

        [Inject]
        public IBattleLogService BattleLogService { get; set; }

        [Inject]
        public IReplayService ReplayService { get; set; }

        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        [Inject]
        public BalancingModel BalancingModel { get; set; }

        [Inject]
        public ISupportToolService SupportToolService { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public ModelInfoReadySignal ModelInfoReadySignal { get; set; }

        /// <summary>
        /// This is set at the start of Execute. GetParam reads it, so GetParam must not run before
        /// Execute.
        /// </summary>
        private Dictionary<string, object> parameters;

        public override void Execute()
        {
            // Missing scene parameters are treated as an empty dictionary, so every GetParam call
            // then returns its fallback.
            parameters = SceneModel.Params ?? new Dictionary<string, object>();
            // An absent type means PvE. An explicit NONE is read as PvP.
            BattleType type = GetParam("BATTLE_TYPE", BattleType.Pve);
            if (type == BattleType.NONE)
            {
                type = BattleType.Pvp;
            }

            // The command is retained before any map load starts, because the load finishes in a
            // callback after Execute returns. Finish or Fail ends it.
            Retain();
            // A positive id means the battle continues from the log. The default -1, or 0, starts
            // a new battle.
            int battleId = GetParam("BATTLE_ID", -1);
            switch (type)
            {
                case BattleType.PvpReplay:
                    StartReplay();
                    break;
                case BattleType.Pvp:
                    if (battleId > 0)
                    {
                        ContinuePvp(battleId);
                    }
                    else
                    {
                        StartPvp();
                    }
                    break;
                // Every type other than PvP and replay ends up here, so it is handled as PvE.
                default:
                    if (battleId > 0)
                    {
                        ContinuePve(battleId);
                    }
                    else
                    {
                        StartPve();
                    }
                    break;
            }
        }

        #region PvE

        private void StartPve()
        {
            int levelId = GetParam("SAGAMAP_LEVEL_ID", 0);
            BattleDifficulty difficulty = GetParam("BATTLE_DIFFICULTY", BattleDifficulty.NORMAL);
            int mapId = GetParam("MAP_ID", 0);
            // The level's default amount is looked up even when the parameter is present, because
            // the fallback argument is worked out before GetParam runs.
            int allowedUnitAmount = GetParam("ALLOWED_UNIT_AMOUNT", StaticDataService.GetAllowedUnitAmountForSagaMapLevel(levelId));
            UnitType allowedUnitType = StaticDataService.GetAllowedUnitTypeForSagaMapLevel(levelId);

            // StartBattle runs inside the callback, once the map is loaded. The log entry is
            // opened only after that, because it reads the map, the player's units and the amounts
            // from BattleService.BattleModel.
            MapService.LoadMap(mapId, allowedUnitType, allowedUnitAmount, () =>
            {
                long supportToolPoints = SupportToolService.GetInitialSupportToolPoints();
                BattleService.StartBattle(mapId, levelId, difficulty, BattleType.Pve, allowedUnitAmount, supportToolPoints);
                BattleModel battle = BattleService.BattleModel;
                BattleLogService.StartNewBattle(BattleType.Pve, levelId, difficulty, MapService.GetMap().MapVersion,
                    StaticDataService.GetBalancingVersion(), CollectBattleEntities(), battle.PlayerFuelAmount, allowedUnitAmount,
                    battle.PlayerHardCurrencyAmount, battle.SupportToolPoints, 0, StaticDataService.GetSettingNameForSagaMapLevel(levelId), null);
                Finish();
            });
        }

        private void ContinuePve(int battleId)
        {
            // If the battle is not in the log, the error is logged and a fresh PvE battle starts
            // with the same parameters.
            BattleLogLocalData battleLog = BattleLogService.LoadUnfinishedBattle(battleId);
            if (battleLog == null)
            {
                GGLog.LogError("Battle " + battleId + " to continue is not in the battle log", LogMessageType.GameLogic);
                StartPve();
                return;
            }

            // The same entity list is used to rebuild the map and, filtered to its units, to
            // continue the battle.
            List<IBattleEntity> entities = BattleLogService.GetBattleEntities(battleId) ?? new List<IBattleEntity>();
            int mapId = GetParam("MAP_ID", 0);
            // A battle resumed at start comes without MAP_ID: its map is the level's for the stored difficulty.
            if (mapId == 0) mapId = BalancingModel.GetItemVO<SagamaplevelItemNodeVO>(battleLog.SagaMapLevelId).Difficultys[battleLog.Difficulty].MapId;
            // The stored difficulty is an int. It is cast to the enum here, and the line above
            // also uses it as the key into the level's Difficultys.
            BattleDifficulty difficulty = (BattleDifficulty)battleLog.Difficulty;
            MapService.LoadMap(mapId, battleLog, entities, () =>
            {
                BattleService.ContinueBattle(mapId, battleLog.SagaMapLevelId, difficulty, BattleType.Pve, GetUnits(entities), entities,
                    battleLog.FuelAmount, battleLog.AllowedUnitAmount, battleLog.HardCurrencyAmount, battleLog.SupportToolPoints);
                // The teaching-reset flag stored in the log is restored on top of the continued
                // battle.
                BattleService.SetBattleShouldResetForTeaching(battleLog.ResetForTeaching);
                Finish();
            });
        }

        #endregion

        #region PvP

        private void StartPvp()
        {
            int layoutId = GetParam("MAP_LAYOUT_ID", 0);
            // Without a parameter, the number of units has no practical limit.
            int allowedUnitAmount = GetParam("ALLOWED_UNIT_AMOUNT", int.MaxValue);
            List<PvpBuildingMappingVO> mappings = GetParam("BUILDING_MAPPINGS", new List<PvpBuildingMappingVO>());

            MapService.LoadPvpMap(layoutId, mappings, allowedUnitAmount, () =>
            {
                long supportToolPoints = SupportToolService.GetInitialSupportToolPoints();
                // For PvP, the layout id is passed where PvE passes the map id. The level is 0 and
                // the difficulty is None.
                BattleService.StartBattle(layoutId, 0, BattleDifficulty.None, BattleType.Pvp, allowedUnitAmount, supportToolPoints);
                BattleModel battle = BattleService.BattleModel;
                MapModel map = MapService.GetMap();
                // The replay snapshot is taken right after StartBattle and stored with the log
                // entry, so it holds the battle as it began.
                ReplayBattleInitData initData = CreateReplayInitData(map, battle, layoutId, allowedUnitAmount);
                BattleLogService.StartNewBattle(BattleType.Pvp, -1, BattleDifficulty.None, map.MapVersion, StaticDataService.GetBalancingVersion(),
                    CollectBattleEntities(), battle.PlayerFuelAmount, allowedUnitAmount, battle.PlayerHardCurrencyAmount,
                    battle.SupportToolPoints, layoutId, assetbundle.services.impl.AssetSettingService.Instance.GetCurrentSetting().ToString(), initData);
                Finish();
            });
        }

        private void ContinuePvp(int battleId)
        {
            BattleLogLocalData battleLog = BattleLogService.LoadUnfinishedBattle(battleId);
            if (battleLog == null)
            {
                GGLog.LogError("Battle " + battleId + " to continue is not in the battle log", LogMessageType.GameLogic);
                StartPvp();
                return;
            }

            List<IBattleEntity> entities = BattleLogService.GetBattleEntities(battleId) ?? new List<IBattleEntity>();
            int layoutId = battleLog.PvpMapLayoutId;
            // The layout and unit limit come from the log, not from the parameters.
            // BUILDING_MAPPINGS is not read when a battle continues.
            MapService.LoadPvpMap(layoutId, battleLog.AllowedUnitAmount, entities, () =>
            {
                BattleService.ContinueBattle(layoutId, 0, BattleDifficulty.None, BattleType.Pvp, GetUnits(entities), entities,
                    battleLog.FuelAmount, battleLog.AllowedUnitAmount, battleLog.HardCurrencyAmount, battleLog.SupportToolPoints);
                Finish();
            });
        }

        private ReplayBattleInitData CreateReplayInitData(MapModel map, BattleModel battle, int layoutId, int allowedUnitAmount)
        {
            // With no own player, the name is empty and the level is 0.
            PlayerEntity player = GameEntityService.GetOwnPlayer();
            ReplayBattleInitData initData = new ReplayBattleInitData
            {
                mapVersion = map.MapVersion,
                balancingVersion = StaticDataService.GetBalancingVersion(),
                playerName = player != null ? player.Name : string.Empty,
                playerLevel = player != null ? player.GetCurrentLevel() : 0,
                allowedUnitAmount = allowedUnitAmount,
                pvpLayoutMapId = layoutId,
                initialFuel = battle.PlayerFuelAmount,
                initialHardCurrency = battle.PlayerHardCurrencyAmount,
                initialSupportToolPoints = (int)battle.SupportToolPoints,
                MapModelEntities = new List<BattleObjectModelBase>(),
                UnitEntities = new List<BattleObjectModelBase>()
            };

            // Each map object is cloned rather than referenced, so the snapshot keeps its own
            // objects. The cast to ICloneable throws InvalidCastException for a model that does
            // not implement it.
            List<IBattleEntity> mapEntities = CollectMapEntities(map);
            for (int i = 0; i < mapEntities.Count; i++)
            {
                BattleObjectModelBase model = mapEntities[i] as BattleObjectModelBase;
                if (model != null)
                {
                    initData.MapModelEntities.Add((BattleObjectModelBase)((ICloneable)model).Clone());
                }
            }

            for (int i = 0; i < battle.UnitsFromPlayer.Count; i++)
            {
                // Only units that are BattleObjectModelBase fit the snapshot list. The rest are
                // skipped.
                BattleObjectModelBase unit = battle.UnitsFromPlayer[i] as BattleObjectModelBase;
                if (unit != null)
                {
                    initData.UnitEntities.Add((BattleObjectModelBase)battle.UnitsFromPlayer[i].Clone());
                }
            }

            return initData;
        }

        #endregion

        #region Replay

        private void StartReplay()
        {
            // The type argument is written out because a null fallback gives the compiler no type
            // to infer.
            ReplayData replayData = GetParam<ReplayData>("REPLAY_DATA", null);
            if (replayData == null || replayData.BattleInitData == null)
            {
                GGLog.LogError("Replay started without replay data", LogMessageType.GameLogic);
                Fail();
                return;
            }

            ReplayService.Init(replayData);
            // Playback starts from the first recorded action.
            ReplayService.NextActionIndex = 0;
            ReplayBattleInitData init = replayData.BattleInitData;

            List<IBattleEntity> mapEntities = new List<IBattleEntity>();
            // A null entity list is treated as empty, because the loop condition checks for null
            // before each step.
            for (int i = 0; init.MapModelEntities != null && i < init.MapModelEntities.Count; i++)
            {
                IBattleEntity entity = init.MapModelEntities[i] as IBattleEntity;
                if (entity != null)
                {
                    // The battle runs on clones, so the objects inside replayData are left
                    // unchanged.
                    mapEntities.Add((IBattleEntity)entity.Clone());
                }
            }

            List<IUnitModel> units = new List<IUnitModel>();
            for (int i = 0; init.UnitEntities != null && i < init.UnitEntities.Count; i++)
            {
                IUnitModel unit = init.UnitEntities[i] as IUnitModel;
                if (unit != null)
                {
                    units.Add((IUnitModel)unit.Clone());
                }
            }

            MapService.LoadPvpMap(init.pvpLayoutMapId, init.allowedUnitAmount, mapEntities, () =>
            {
                BattleService.StartReplayBattle(init.pvpLayoutMapId, 0, BattleDifficulty.None, BattleType.PvpReplay, init.allowedUnitAmount,
                    init.initialSupportToolPoints, units);
                // The initial resources are set after StartReplayBattle and replace whatever
                // values it set.
                BattleService.BattleModel.PlayerFuelAmount = init.initialFuel;
                BattleService.BattleModel.PlayerHardCurrencyAmount = init.initialHardCurrency;
                Finish();
            });
        }

        #endregion

        /// <summary>
        /// What the log keeps of a battle: the objects of the map that can change and the
        /// player's units.
        /// </summary>
        private List<IBattleEntity> CollectBattleEntities()
        {
            // Map objects come first and the player's units are appended after them. A null unit
            // list adds nothing.
            List<IBattleEntity> entities = CollectMapEntities(MapService.GetMap());
            List<IUnitModel> units = BattleService.BattleModel.UnitsFromPlayer;
            for (int i = 0; units != null && i < units.Count; i++)
            {
                entities.Add(units[i]);
            }
            return entities;
        }

        private static List<IBattleEntity> CollectMapEntities(MapModel map)
        {
            List<IBattleEntity> entities = new List<IBattleEntity>();
            if (map == null)
            {
                return entities;
            }

            // The order is blockers, towers, buildings, rating objects, spawn zones and then
            // terrain. Each of these lists must be non-null, because ConvertAll is called on it.
            // Only Terrain may be null.
            entities.AddRange(map.Blockers.ConvertAll(x => (IBattleEntity)x));
            entities.AddRange(map.Towers.ConvertAll(x => (IBattleEntity)x));
            entities.AddRange(map.Buildings.ConvertAll(x => (IBattleEntity)x));
            entities.AddRange(map.RatingObjects.ConvertAll(x => (IBattleEntity)x));
            entities.AddRange(map.SpawnZones.ConvertAll(x => (IBattleEntity)x));
            if (map.Terrain != null)
            {
                entities.Add(map.Terrain);
            }
            return entities;
        }

        /// <summary>
        /// Keeps only the units, in their original order.
        /// </summary>
        private static List<IUnitModel> GetUnits(List<IBattleEntity> entities)
        {
            List<IUnitModel> units = new List<IUnitModel>();
            for (int i = 0; i < entities.Count; i++)
            {
                IUnitModel unit = entities[i] as IUnitModel;
                if (unit != null)
                {
                    units.Add(unit);
                }
            }
            return units;
        }

        /// <summary>
        /// Stored values are converted to the requested type where possible. For example, a long 5
        /// read as int passes through Convert.ToInt32 and gives 5. An int 2 read as an enum gives
        /// the enum member with value 2. A string "7" read as int gives 7, but a non-numeric or
        /// out-of-range value makes Convert.ToInt32 throw instead of returning the fallback. An
        /// enum stored as long does not match any case and returns the fallback.
        /// </summary>
        private T GetParam<T>(string key, T fallback)
        {
            object value;
            if (!parameters.TryGetValue(key, out value) || value == null)
            {
                return fallback;
            }
            if (value is T)
            {
                return (T)value;
            }
            if (typeof(T).IsEnum && value is int)
            {
                return (T)Enum.ToObject(typeof(T), (int)value);
            }
            if (typeof(T) == typeof(int) && value is IConvertible)
            {
                return (T)(object)Convert.ToInt32(value);
            }
            return fallback;
        }

        private void Finish()
        {
            // A load callback with no map ends the command through Fail instead of telling the
            // views the model is ready.
            if (MapService.GetMap() == null)
            {
                GGLog.LogError("The battle map could not be built", LogMessageType.GameLogic);
                Fail();
                return;
            }

            // The views are told before the retained command is released.
            ModelInfoReadySignal.Dispatch();
            Release();
        }
    }
}
