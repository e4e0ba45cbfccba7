/*
 * Holds one battle log as currentBattle and mirrors every change into IBattleLogDAO.
 * StartNewBattle or LoadUnfinishedBattle makes a battle current. Each Log method then adjusts the
 * battle's fuel, hard currency or support points, appends an action to both the database and the
 * in-memory Actions list, and where amounts changed calls SaveResources to write them back. While
 * no battle is current, every logging, commit and finish call does nothing, so one of the two
 * starting calls must come first. RemoveBattle clears the current battle when the ids match.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.actions;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.main.model.localData;
using com.elroria.actionRTS.contexts.main.model.network;
using com.elroria.actionRTS.dao;

namespace com.elroria.actionRTS.contexts.gameplay.controller.services.impl
{
    /// <summary>
    /// Keeps the log of the current battle in memory and writes every change through to the
    /// battle database. Resource amounts in the log follow what the logged actions cost and earn.
    /// </summary>
    public class BattleLogService : IBattleLogService
    {
        [Inject]
        public IBattleLogDAO BattleLogDAO { get; set; }

        /// <summary>
        /// The battle every log call writes to. It is null until a battle is started or loaded, and
        /// null again after that battle is removed; FinishBattle keeps it and only flags it
        /// Finished.
        /// </summary>
        private BattleLogLocalData currentBattle;

        public BattleLogLocalData StartNewBattle(BattleType type, int sagaMapLevelId, BattleDifficulty difficulty, string mapVersion, string balancingVersion,
            List<IBattleEntity> entities, long fuelAmount, int allowedUnitAmount, long hardCurrencyAmount, long supportToolPoints,
            int pvpMapLayoutId, string settingName, ReplayBattleInitData initData)
        {
            // A null entity list is passed on as an empty one, and the new battle replaces
            // whatever battle was current.
            currentBattle = BattleLogDAO.CreateNewBattle(type, sagaMapLevelId, difficulty, mapVersion, balancingVersion,
                entities ?? new List<IBattleEntity>(), fuelAmount, allowedUnitAmount, hardCurrencyAmount, supportToolPoints,
                pvpMapLayoutId, settingName, initData);
            return currentBattle;
        }

        public BattleLogLocalData LoadUnfinishedBattle(int battleId)
        {
            // The in-memory copy is returned as it is, so its actions and amounts are not reloaded
            // from the database.
            if (currentBattle != null && currentBattle.BattleId == battleId)
            {
                return currentBattle;
            }

            BattleLogLocalData battle = BattleLogDAO.ContinueBattle(battleId);
            // When the load fails the current battle stays what it was, but the caller still gets
            // null.
            if (battle != null)
            {
                currentBattle = battle;
            }
            return battle;
        }

        /// <summary>
        /// Reads from the database on each call and does not make the result the current battle.
        /// </summary>
        public BattleLogLocalData GetUnfinishedBattleID()
        {
            return BattleLogDAO.GetLastUnfinishedBattle();
        }

        public BattleLogLocalData GetCurrentBattleLogLocalData()
        {
            return currentBattle;
        }

        /// <summary>
        /// Returns the same object as GetCurrentBattleLogLocalData.
        /// </summary>
        public BattleLogLocalData GetBattleModelForCheat()
        {
            return currentBattle;
        }

        public List<BattleLogLocalData> GetUnsyncedBattles()
        {
            return BattleLogDAO.GetUnsyncedBattles();
        }

        public List<IBattleEntity> GetBattleEntities(int battleId)
        {
            return BattleLogDAO.GetAllBattleEntities(battleId);
        }

        public void Commit(List<IBattleEntity> updatedEntities)
        {
            if (currentBattle == null)
            {
                return;
            }

            // A null or empty list skips the entity update, but resources are still saved.
            if (updatedEntities != null && updatedEntities.Count > 0)
            {
                BattleLogDAO.UpdateEntities(updatedEntities, currentBattle.BattleId);
            }
            SaveResources();
        }

        public void FinishBattle()
        {
            if (currentBattle == null)
            {
                return;
            }

            // Amounts are written before the database marks the battle finished, and then the
            // in-memory copy is flagged as well.
            SaveResources();
            BattleLogDAO.FinishBattle(currentBattle.BattleId);
            currentBattle.Finished = true;
        }

        public void RemoveBattle(int battleId)
        {
            // The database entry is removed whatever battle is current; currentBattle is cleared
            // only when its id matches.
            BattleLogDAO.RemoveBattle(battleId);
            if (currentBattle != null && currentBattle.BattleId == battleId)
            {
                currentBattle = null;
            }
        }

        public void RemoveLastBattle()
        {
            // When no battle is current, this falls back to the last unfinished battle in the
            // database.
            BattleLogLocalData battle = currentBattle ?? BattleLogDAO.GetLastUnfinishedBattle();
            if (battle != null)
            {
                RemoveBattle(battle.BattleId);
            }
        }

        public void LogMoveAction(long unitId, List<GridIndex> path, List<LogicActionModel> visualActions)
        {
            // The path is copied, so later edits to the caller's list leave the log unchanged. The
            // target is the last path tile, or a default GridIndex for a null or empty path. Moves
            // change no amounts, so nothing is saved.
            AddAction(new BattleActionLogLocalData
            {
                ActionType = (int)BattleActionType.Move,
                UnitId = unitId,
                Path = path != null ? new List<GridIndex>(path) : new List<GridIndex>(),
                TargetPosition = path != null && path.Count > 0 ? path[path.Count - 1] : new GridIndex(),
                VisualActions = visualActions
            });
        }

        public void RemoveLastMovementLog()
        {
            if (currentBattle == null)
            {
                return;
            }

            BattleActionLogLocalData lastMove = BattleLogDAO.GetLastMoveAction(currentBattle.BattleId);
            if (lastMove == null)
            {
                return;
            }

            // The last move and everything logged after it are removed from the database.
            BattleLogDAO.RemoveActionSince(lastMove);
            // In memory, every action whose BattleActionId is at least the move's is dropped: with
            // a move of id 7 and actions 7, 8 and 9, only actions up to 6 remain.
            currentBattle.Actions.RemoveAll(action => action.BattleActionId >= lastMove.BattleActionId);
        }

        public void LogAttackAction(long unitId, long targetId, GridIndex targetPosition, long supportToolPointsEarned, List<LogicActionModel> visualActions)
        {
            if (currentBattle != null)
            {
                // Points earned by the attack are added before the action is logged and are
                // written out by the SaveResources call below.
                currentBattle.SupportToolPoints += supportToolPointsEarned;
            }

            AddAction(new BattleActionLogLocalData
            {
                ActionType = (int)BattleActionType.Attack,
                UnitId = unitId,
                TargetId = targetId,
                TargetPosition = targetPosition,
                Path = new List<GridIndex>(),
                VisualActions = visualActions
            });
            SaveResources();
        }

        public void LogSpawnAction(long unitId, GridIndex position, bool useHardCurrency, long cost, List<LogicActionModel> visualActions)
        {
            if (currentBattle != null)
            {
                // The cost is taken from hard currency or from fuel, never from both. For example,
                // fuel 100 and cost 30 leave 70, which SaveResources then stores.
                if (useHardCurrency)
                {
                    currentBattle.HardCurrencyAmount -= cost;
                }
                else
                {
                    currentBattle.FuelAmount -= cost;
                }
            }

            AddAction(new BattleActionLogLocalData
            {
                ActionType = (int)BattleActionType.Spawn,
                UnitId = unitId,
                TargetPosition = position,
                UseHardCurrency = useHardCurrency,
                Path = new List<GridIndex> { position },
                VisualActions = visualActions
            });
            SaveResources();
        }

        /// <summary>
        /// A support tool action keeps the tool's id in UnitId. Paid with support points, or with
        /// hard currency when the points did not cover it; kills it made earn points back.
        /// </summary>
        public void LogSupportToolAction(int supportToolId, GridIndex position, bool useHardCurrency, long cost, long pointsEarned, List<LogicActionModel> visualActions)
        {
            // Example: with 50 points, cost 20 paid in points and 5 earned, the battle ends at 35.
            // If the same tool is paid in hard currency, points become 55 and hard currency drops
            // by 20.
            if (currentBattle != null)
            {
                if (useHardCurrency)
                {
                    currentBattle.HardCurrencyAmount -= cost;
                }
                else
                {
                    currentBattle.SupportToolPoints -= cost;
                }
                currentBattle.SupportToolPoints += pointsEarned;

                int used;
                // TryGetValue leaves used at 0 for a tool not yet in the dictionary, so a tool's
                // first use stores 1.
                currentBattle.SupportToolsUsed.TryGetValue(supportToolId, out used);
                currentBattle.SupportToolsUsed[supportToolId] = used + 1;
            }

            AddAction(new BattleActionLogLocalData
            {
                ActionType = (int)BattleActionType.SupportTool,
                UnitId = supportToolId,
                TargetPosition = position,
                UseHardCurrency = useHardCurrency,
                Path = new List<GridIndex>(),
                VisualActions = visualActions
            });
            SaveResources();
        }

        public void LogRetreatAction()
        {
            // A retreat changes no amounts, so nothing is saved.
            AddAction(new BattleActionLogLocalData
            {
                ActionType = (int)BattleActionType.Retreat,
                Path = new List<GridIndex>(),
                VisualActions = new List<LogicActionModel>()
            });
        }

        private void AddAction(BattleActionLogLocalData action)
        {
            if (currentBattle == null)
            {
                return;
            }

            // Missing visual actions are stored as an empty list.
            if (action.VisualActions == null)
            {
                action.VisualActions = new List<LogicActionModel>();
            }

            // The action is written to the database first and then appended to the in-memory list.
            BattleLogDAO.AddBattleActionLog(action, currentBattle.BattleId);
            currentBattle.Actions.Add(action);
        }

        private void SaveResources()
        {
            if (currentBattle == null)
            {
                return;
            }

            // All three amounts are written together, whichever of them changed.
            BattleLogDAO.UpdateResources(currentBattle.FuelAmount, currentBattle.HardCurrencyAmount, currentBattle.BattleId,
                currentBattle.SupportToolPoints);
        }
    }
}
