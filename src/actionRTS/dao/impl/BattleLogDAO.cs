/*
 * Stores battle logs in the local SQLite database: one Battle row per battle, BattleEntity rows
 * for its entities and numbered BattleAction rows for its actions. Creating or continuing a battle
 * sets the in-memory action counter that AddBattleActionLog uses to number new actions, and
 * RemoveActionSince rolls that counter back. Actions should therefore be logged through the same
 * instance after one of those calls. Read methods return Battle rows and attach their action
 * lists. Single-battle reads also attach the count of support tools used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.main.model.localData;
using com.elroria.actionRTS.contexts.main.model.network;
using com.elroria.actionRTS.entities.model;
using com.elroria.actionRTS.sqlite;
using com.elroria.actionRTS.utils.helpers;
using com.elroria.ggLog;
using SQLite4Unity3d;
using UnityEngine;

namespace com.elroria.actionRTS.dao.impl
{
    public class BattleLogDAO : IBattleLogDAO
    {
        /// <summary>
        /// Number of the last action logged for the current battle; the next action gets this value
        /// plus one. CreateNewBattle sets it to 0, ContinueBattle sets it to the stored action
        /// count, and RemoveActionSince lowers it.
        /// </summary>
        private int currentActionNumber;

        public BattleLogDAO()
        {

        }

        public BattleLogLocalData CreateNewBattle(BattleType type, int sagaMapLevelId, BattleDifficulty difficulty, string mapVersion, string balancingVersion, List<IBattleEntity> entities, long fuelAmount, int allowedUnitAmount, long hardCurrencyAmount, long supportToolPoints, int pvpMapLayout, string settingName, ReplayBattleInitData initData)
        {
            if(string.IsNullOrEmpty(settingName))    //This is needed when a synced battle is not synced yet and we want to rewatch it
            {
                settingName = "Alpine";
            }

            SQLiteConnection connection = SQLiteUtils.Connection();
            var battle = new BattleLogLocalData();
            battle.BattleType = (int) type;
            battle.StartTime = DateTimeHelper.CurrentTimeToLong();
            battle.SagaMapLevelId = sagaMapLevelId;
            battle.Difficulty = (int)difficulty;
            battle.MapVersion = mapVersion;
            battle.BalancingVersion = balancingVersion;
            battle.FuelAmount = fuelAmount;
            battle.AllowedUnitAmount = allowedUnitAmount;
            battle.HardCurrencyAmount = hardCurrencyAmount;
            battle.SupportToolPoints = supportToolPoints;
            battle.PvpMapLayoutId = pvpMapLayout;
            battle.SettingName = settingName;
            battle.BattleInitData = initData;

            try
            {
                // The battle row is inserted first because its BattleId is then written into each
                // entity row as the link back to this battle.
                connection.Insert(battle);
            }
            catch(Exception e)
            {
                Debug.Log("Error when creating battle: " + e.ToString());
                // If the battle row cannot be inserted, null is returned and no entity rows are
                // written.
                return null;
            }

            try
            {
                for(int i = 0; i < entities.Count; i++)
                {
                    var entity = entities[i];
                    var battleEntity = new BattleEntityLogLocalData()
                    {
                        BattleId = battle.BattleId,
                        BattleEntity = entity
                    };
                    connection.Insert(battleEntity);
                }
            }
            catch(Exception e)
            {
                Debug.Log("Error when creating battle entities: " + e.ToString());
                // A failed entity insert removes the battle together with any entity rows already
                // written for it, so no partial battle remains; the caller again gets null.
                RemoveBattle(battle.BattleId);
                return null;
            }

            // A new battle starts with no actions, so its first logged action is numbered 1.
            currentActionNumber = 0;
            SQLiteUtils.Commit();
            return battle;
        }

        public BattleLogLocalData ContinueBattle(int battleId)
        {
            var battle = GetBattle(battleId);
            if(battle != null)
            {
                // Resuming continues numbering after the stored actions: with 4 stored actions,
                // the next one logged gets 5.
                currentActionNumber = battle.Actions.Count;
            }
            return battle;
        }

        public void UpdateEntities(List<IBattleEntity> entities, int battleId)
        {
            SQLiteConnection connection = SQLiteUtils.Connection();
            for(int i = 0; i < entities.Count; i++)
            {
                var entity = entities[i];
                var battleEntity = new BattleEntityLogLocalData()
                {
                    BattleId = battleId,
                    BattleEntity = entity
                };
                // InsertOrReplace replaces a row with the same primary key instead of adding a
                // duplicate, so repeated updates overwrite earlier entity state.
                connection.InsertOrReplace(battleEntity);
            }
            SQLiteUtils.Commit();
        }

        public void UpdateResources(long fuel, long hardCurrency, int battleId, long supportToolPoints)
        {
            SQLiteConnection connection = SQLiteUtils.Connection();
            // battleId must name an existing battle, because this overload returns null otherwise.
            // Only the three resource fields change before the row is written back.
            BattleLogLocalData battle = GetBattle(connection, battleId);
            battle.FuelAmount = fuel;
            battle.HardCurrencyAmount = hardCurrency;
            battle.SupportToolPoints = supportToolPoints;
            connection.Update(battle);
            SQLiteUtils.Commit();
        }

        public BattleLogLocalData GetBattle(int battleId)
        {
            SQLiteConnection connection = SQLiteUtils.Connection();
            var battle = GetBattle(connection, battleId);
            if(battle != null)
            {
                // Unlike the private overload, this one also loads the battle's actions and
                // derives the support tool usage counts from them.
                battle.Actions = GetActionsForBattle(connection, battle);
                battle.SupportToolsUsed = GetSupportToolsUsed(battle.Actions);
            }
            return battle;
        }

        private BattleLogLocalData GetBattle(SQLiteConnection _connection, int battleID)
        {
            // Returns the first matching row, or null when the id matches nothing.
            List<BattleLogLocalData> result = _connection.Query<BattleLogLocalData>("SELECT * FROM Battle WHERE BattleId = " + battleID);

            if(result != null && result.Count > 0)
            {
                return result[0];
            }

            return null;
        }

        public BattleLogLocalData GetLastUnfinishedBattle(bool withActions = false)
        {
            SQLiteConnection connection = SQLiteUtils.Connection();
            // Picks the unfinished battle with the highest BattleId, which is treated as the most
            // recent one.
            var query = "SELECT * FROM Battle WHERE Finished = 0 ORDER BY BattleId DESC LIMIT 1";
            List<BattleLogLocalData> result = connection.Query<BattleLogLocalData>(query);
            if(result != null && result.Count > 0)
            {
                var battle = result[0];
                // Actions are attached only on request; SupportToolsUsed is not filled here.
                if(withActions)
                {
                    battle.Actions = GetActionsForBattle(connection, battle);
                }
                return result[0];
            }

            return null;
        }

        public List<BattleLogLocalData> GetUnsyncedBattles()
        {
            SQLiteConnection connection = SQLiteUtils.Connection();
            // Selects the battles whose Finished flag is set, in ascending BattleId order, and
            // attaches each one's actions.
            var battles = connection.Table<BattleLogLocalData>().Where(model => model.Finished).OrderBy(model => model.BattleId).ToList();
            if(battles != null)
            {
                for(int i = 0; i < battles.Count; i++)
                {
                    var battle = battles[i];
                    battle.Actions = GetActionsForBattle(connection, battle);
                }
            }
            return battles;
        }

        public List<BattleLogLocalData> GetAllBattles(bool withActions = true)
        {
            SQLiteConnection connection = SQLiteUtils.Connection();
            var battles = connection.Table<BattleLogLocalData>().OrderBy(model => model.BattleId).ToList();
            // Actions are attached by default; pass false to get only the Battle rows.
            if(battles != null && withActions)
            {
                for(int i = 0; i < battles.Count; i++)
                {
                    var battle = battles[i];
                    battle.Actions = GetActionsForBattle(connection, battle);
                }
            }
            return battles;
        }

        public List<IBattleEntity> GetAllBattleEntities(int battleId)
        {
            SQLiteConnection connection = SQLiteUtils.Connection();
            var result = connection.Query<BattleEntityLogLocalData>("SELECT * FROM BattleEntity WHERE BattleId = " + battleId);
            // Returns null only when the query itself gives null; a battle with no entities yields
            // an empty list.
            if(result == null)
            {
                return null;
            }

            var entities = new List<IBattleEntity>();
            for(int i = 0; i < result.Count; i++)
            {
                var dataEntity = result[i];
                var entity = dataEntity.BattleEntity;
                // The entity's unique key is rebuilt from stored columns. One token is built from
                // EntityId, ElementId and Type, and a parent token from the matching parent
                // columns.
                entity.ModelUniqueId = new ServerEntityKey(new GameEntityToken(dataEntity.EntityId, dataEntity.ElementId, dataEntity.Type), new GameEntityToken(dataEntity.ParentEntityId, dataEntity.ParentElementId, dataEntity.ParentType));
                entities.Add(entity);
            }

            return entities;
        }

        public void FinishBattle(int battleID)
        {
            SQLiteConnection connection = SQLiteUtils.Connection();
            // Only sets the Finished flag; the battle's entity and action rows stay.
            string query = "UPDATE Battle SET Finished = 1 WHERE BattleId = " + battleID;
            connection.Execute(query);
        }

        public void RemoveBattle(int battleID)
        {
            SQLiteConnection connection = SQLiteUtils.Connection();
            // Dependent rows are deleted first: actions, then entities, then the battle row
            // itself.
            string query = "DELETE FROM BattleAction WHERE BattleId = " + battleID;
            connection.Execute(query);
            query = "DELETE FROM BattleEntity WHERE BattleId = " + battleID;
            connection.Execute(query);
            query = "DELETE FROM Battle WHERE BattleId = " + battleID;
            connection.Execute(query);
            SQLiteUtils.Commit();
        }

        public void AddBattleActionLog(BattleActionLogLocalData actionLog, int currentBattle)
        {
            var connection = SQLiteUtils.Connection();

            try
            {
                actionLog.BattleId = currentBattle;
                // The pre-increment numbers actions from 1 within a battle. Errors are logged as
                // warnings rather than thrown, so the caller gets no signal that an action was not
                // saved.
                actionLog.BattleActionId = ++currentActionNumber;
                connection.Insert(actionLog);
                SQLiteUtils.Commit();
            }
            catch(Exception ex)
            {
                GGLog.LogWarning("Not able to save battle action:\n" + ex.Message, LogMessageType.Database);
            }
        }

        public BattleActionLogLocalData GetLastMoveAction(int battleID)
        {
            var connection = SQLiteUtils.Connection();
            BattleActionLogLocalData lastMove = null;
            int actionId = 0;
            string query = "SELECT MAX(BattleActionId) FROM BattleAction WHERE BattleId = " + battleID + " AND ActionType = " + (int)BattleActionLogType.Move;

            try
            {
                actionId = connection.ExecuteScalar<int>(query);
            }
            catch(Exception ex)
            {
                GGLog.LogWarning("Trying to remove last move action failed\n" + ex.Message, LogMessageType.Database);
            }

            // A value of 0, including when the query failed, means no move was found and null is
            // returned. A positive id came from an existing row, so First finds it.
            if(actionId > 0)
            {
                lastMove = connection.Table<BattleActionLogLocalData>().First(x => x.BattleId == battleID && x.BattleActionId == actionId);
            }

            return lastMove;
        }

        public void RemoveActionSince(BattleActionLogLocalData lastMove)
        {
            var connection = SQLiteUtils.Connection();
            // Deletes the given move and every later action of the same battle, then lowers the
            // counter by the number of rows removed. Example: with the counter at 5, move id 3
            // removes ids 3, 4 and 5 and leaves the counter at 2, so the next action is numbered 3
            // again.
            string query = "DELETE FROM BattleAction WHERE BattleActionId >= " + lastMove.BattleActionId + " AND BattleId = " + lastMove.BattleId;
            int removed = connection.Execute(query);
            currentActionNumber -= removed;
            SQLiteUtils.Commit();
        }

        public void RemoveAllBattleInfo()
        {
            var connection = SQLiteUtils.Connection();
            // Empties all three battle log tables, for every battle.
            connection.DeleteAll<BattleLogLocalData>();
            connection.DeleteAll<BattleActionLogLocalData>();
            connection.DeleteAll<BattleEntityLogLocalData>();
            SQLiteUtils.Commit();
        }

        private List<BattleActionLogLocalData> GetActionsForBattle(SQLiteConnection _connection, BattleLogLocalData battle)
        {
            // Returns every action row of the battle; the callers store the list as
            // battle.Actions.
            List<BattleActionLogLocalData> result = _connection.Query<BattleActionLogLocalData>("SELECT * FROM BattleAction WHERE BattleId = " + battle.BattleId);
            return result;
        }

        /// <summary>
        /// Counts ActivateSupportTool actions per UnitId and ignores other action types. Example:
        /// such actions for units 7, 7 and 9 give {7: 2, 9: 1}.
        /// </summary>
        private Dictionary<int, int> GetSupportToolsUsed(List<BattleActionLogLocalData> actions)
        {
            Dictionary<int, int> supportToolsUsed = new Dictionary<int, int>();
            for (int i = 0; i < actions.Count; i++)
            {
                BattleActionLogLocalData action = actions[i];
                if(action.ActionType == (int)BattleActionLogType.ActivateSupportTool)
                {
                    int usedAmount = 0;
                    if(supportToolsUsed.TryGetValue((int)action.UnitId, out usedAmount))
                    {
                        supportToolsUsed[(int)action.UnitId] = usedAmount + 1;
                    }
                    else
                    {
                        supportToolsUsed[(int)action.UnitId] = 1;
                    }
                }
            }

            return supportToolsUsed;
        }

        public void SetCurrentBattleShouldResetIfRestart()
        {
            // Marks the most recent unfinished battle with ResetForTeaching and does nothing when
            // no battle is unfinished. The local named action holds that battle row.
            var action = GetLastUnfinishedBattle();
            if(action != null)
            {
                SQLiteConnection connection = SQLiteUtils.Connection();
                string query = "UPDATE Battle SET ResetForTeaching = 1 WHERE BattleId = " + action.BattleId;
                connection.Execute(query);
            }
        }
    }
}
