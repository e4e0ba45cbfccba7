/*
 * Turns a locally recorded battle log into server request objects and sends them for validation.
 * SyncBattle picks the PvP or PvE request by the battle's type, builds it with the offline flag
 * set, and dispatches it through SendServerMessageSignal under the matching command type. Both
 * request builders share GenerateActionLog, which turns each recorded action into a network action
 * using the action type, path and grid position converters. Action types or difficulties that have
 * no mapping are logged as errors, and a default value is used so the request can still be built.
 */
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.main.model.localData;
using com.elroria.actionRTS.localization;
using com.elroria.actionRTS.dao;
using com.elroria.dallaBex;
using com.elroria.ggLog;
using Extensions.External.DallaBex.messageHandling.signals;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Requests;
using Gen.Com.Elroria.Rts.Entities.Sagamap;
using strange.extensions.injector.api;
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.gameplay.controller.services.impl
{
    /// <summary>
    /// This service converts local data (localData.Model) to data gamecommands (Gen.Com.Elroria) for the server.
    /// </summary>
    public class ServerSyncService : IServerSyncService
    {
        [Inject]
        public IBattleLogDAO BattleLogDAO { get; set; }

        [Inject]
        public IBattleLogService BattleLogService { get; set; }

        [Inject]
        public IDallaBex DallaBex { get; set; }

        [Inject]
        public SendServerMessageSignal SendServerMessageSignal { get; set; }

        /// <summary>
        /// Copies the level id, client battle id, balancing and map versions, converted difficulty
        /// and full action log; the caller decides the offline flag.
        /// </summary>
        public RequestExecutePveBattleNetwork CreateRequestPveBattle(BattleLogLocalData battle, bool offlineBattle)
        {
            RequestExecutePveBattleNetwork serverData = new RequestExecutePveBattleNetwork
            {
                SagaMapLevelId = battle.SagaMapLevelId,
                Difficulty = new DataDifficultyNetwork
                {
                    Value = ConvertBattleDifficulty(battle.Difficulty)
                },
                ActionLog = GenerateActionLog(battle),
                ClientBattleId = battle.BattleId,
                ItemsXmlVersion = battle.BalancingVersion,
                MapVersion = battle.MapVersion,
                OfflineBattle = offlineBattle
            };

            return serverData;
        }

        /// <summary>
        /// The PvP request carries only the action log and the offline flag, with no battle id,
        /// versions or difficulty.
        /// </summary>
        public RequestExecutePvpBattleNetwork CreateRequestPvpBattle(BattleLogLocalData battle, bool offlineBattle)
        {
            return new RequestExecutePvpBattleNetwork
            {
                ActionLog = GenerateActionLog(battle),
                OfflineBattle = offlineBattle
            };
        }

        /// <summary>
        /// Sends a battle that was finished without a server answer (e.g. played offline) for
        /// validation. PvE battles go out as ExecutePveBattle, PvP battles as ExecutePvpBattle;
        /// the answer arrives through the server command mapped for that type.
        /// </summary>
        public void SyncBattle(BattleLogLocalData battle)
        {
            // A null battle sends nothing and logs nothing.
            if (battle == null)
            {
                return;
            }

            // BattleType is stored as an int, so any value other than Pvp, including an unknown
            // one, takes the PvE path.
            if (battle.BattleType == (int)BattleType.Pvp)
            {
                // Offline is always true here, since this path only sends battles that finished
                // without a server answer.
                SendServerMessageSignal.Dispatch(DataNetworkCommandNetwork.DataNetworkCommandType.ExecutePvpBattle, CreateRequestPvpBattle(battle, true));
            }
            else
            {
                SendServerMessageSignal.Dispatch(DataNetworkCommandNetwork.DataNetworkCommandType.ExecutePveBattle, CreateRequestPveBattle(battle, true));
            }
        }

        /// <summary>
        /// Produces one network action per local action, in recorded order; a battle with no
        /// actions gives an empty list.
        /// </summary>
        private List<DataBattleUserActionNetwork> GenerateActionLog(BattleLogLocalData battle)
        {
            List<DataBattleUserActionNetwork> serverDataList = new List<DataBattleUserActionNetwork>();
            for (int i = 0; i < battle.Actions.Count; i++)
            {
                BattleActionLogLocalData actionData = battle.Actions[i];
                // UnitId and TargetId are cast to int, and the path and target cell go through the
                // same column-then-row tuple layout.
                DataBattleUserActionNetwork serverData = new DataBattleUserActionNetwork
                {
                    ActionType = ConvertActionType(actionData.ActionType),
                    UnitId = (int)actionData.UnitId,
                    TargetId = (int)actionData.TargetId,
                    MovePath = ConvertPath(actionData.Path),
                    TargetPosition = ConvertGridIndex(actionData.TargetPosition),
                    UseHardCurrency = actionData.UseHardCurrency
                };
                serverDataList.Add(serverData);
            }
            return serverDataList;
        }

        /// <summary>
        /// Column goes to Value1 and Row to Value2; for example, column 3 and row 5 become (3, 5),
        /// matching the order that ConvertPath uses.
        /// </summary>
        private DataIntegerTupleNetwork ConvertGridIndex(GridIndex pos)
        {
            return new DataIntegerTupleNetwork
            {
                Value1 = pos.Column,
                Value2 = pos.Row
            };
        }

        private List<DataIntegerTupleNetwork> ConvertPath(List<GridIndex> path)
        {
            List<DataIntegerTupleNetwork> serverDataList = new List<DataIntegerTupleNetwork>();
            // A null path or a one-cell path gives an empty list; a path [A, B, C] sends [B, C].
            if (path != null && path.Count > 1)
            {
                // Start at 1 because server will also track position 0 (our spawn position)
                for (int i = 1; i < path.Count; i++)
                {
                    GridIndex pos = path[i];
                    DataIntegerTupleNetwork integerTuple = new DataIntegerTupleNetwork
                    {
                        Value1 = pos.Column,
                        Value2 = pos.Row
                    };
                    serverDataList.Add(integerTuple);
                }
            }
            return serverDataList;
        }

        /// <summary>
        /// Each known action type gets its own new wrapper with the matching network value.
        /// </summary>
        private DataBattleActionTypeNetwork ConvertActionType(int actionType)
        {
            switch (actionType)
            {
                case (int)BattleActionType.UNIT_MOVE:
                    return new DataBattleActionTypeNetwork
                    {
                        Value = DataBattleActionTypeNetwork.DataBattleActionTypeType.UnitMove
                    };

                case (int)BattleActionType.UNIT_ATTACK:
                    return new DataBattleActionTypeNetwork
                    {
                        Value = DataBattleActionTypeNetwork.DataBattleActionTypeType.UnitAttack
                    };

                case (int)BattleActionType.UNIT_SPAWN:
                    return new DataBattleActionTypeNetwork
                    {
                        Value = DataBattleActionTypeNetwork.DataBattleActionTypeType.UnitSpawn
                    };

                case (int)BattleActionType.PLAYER_RETREATS:
                    return new DataBattleActionTypeNetwork
                    {
                        Value = DataBattleActionTypeNetwork.DataBattleActionTypeType.PlayerRetreats
                    };

                case (int)BattleActionType.SUPPORT_TOOL:
                    return new DataBattleActionTypeNetwork
                    {
                        Value = DataBattleActionTypeNetwork.DataBattleActionTypeType.SupportTool
                    };
            }

            // An unmapped type is logged and returns a wrapper with its default value, so the
            // action is still included in the log.
            GGLog.LogError("Battle Action not mapped: " + actionType, LogMessageType.ServerSync);
            return new DataBattleActionTypeNetwork();
        }

        /// <summary>
        /// Only NORMAL and HARD have a network counterpart.
        /// </summary>
        private DataDifficultyNetwork.DataDifficultyType ConvertBattleDifficulty(int battleDifficulty)
        {
            switch (battleDifficulty)
            {
                case (int)BattleDifficulty.NORMAL:
                    return DataDifficultyNetwork.DataDifficultyType.NORMAL;

                case (int)BattleDifficulty.HARD:
                    return DataDifficultyNetwork.DataDifficultyType.HARD;
            }

            // Any other value, for example 5, is logged and sent as NORMAL so that the request can
            // still be built.
            GGLog.LogError("BattleDifficulty not mapped: " + battleDifficulty, LogMessageType.ServerSync);
            return DataDifficultyNetwork.DataDifficultyType.NORMAL;
        }
    }
}
