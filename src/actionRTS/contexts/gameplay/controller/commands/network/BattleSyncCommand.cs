/*
 * Sends a finished battle's locally stored log to the server and turns the server's answer into a
 * confirm VO for the result screen, with separate PvE and PvP variants plus a command that uploads
 * a PvP replay. The abstract base injects the stored battle log and shared services, builds reward
 * and unit lists from the response, and maps each failure path to a battle state and a tracking
 * event. On success or a server-rejected battle, the local log is removed; on transport failures
 * it is kept. The PvP command must read the stored log before the base success handler removes it,
 * and then it raises the replay upload signal.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.gameplay.controller.services;
using com.elroria.actionRTS.contexts.gameplay.controller.signals;
using com.elroria.actionRTS.contexts.gameplay.controller.signals.vo;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.contexts.main.achievements;
using com.elroria.actionRTS.contexts.main.achievements.view.signals;
using com.elroria.actionRTS.contexts.main.controller.enums;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.model.localData;
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.utils.helpers;
using com.elroria.ggLog;
using com.elroria.network.enums;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Entities;
using Gen.Com.Elroria.Rts.Xml.Object;
using Gen.Com.Elroria.Warlands.Protocol.Data;
using SilentOrbit.ProtocolBuffers;
using System;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.controller.commands.network
{
    /// <summary>
    /// Base for battle sync commands; subclasses supply the command type and request, and call the
    /// shared list builders from their success handlers.
    /// </summary>
    public abstract class BattleSyncCommand<TProtobufRequest, TProtobufResponse> : ConfirmActionSyncServerCommand<TProtobufRequest, TProtobufResponse, BattleSyncConfirmSignal, BattleSyncConfirmVo>
        where TProtobufRequest : class, IProtoBuf, IServerParam
        where TProtobufResponse : class, IProtoBuf, IServerParam, IResponseMessage, new()
    {
        /// <summary>
        /// Local record of the battle being synced; its BattleId keys every DAO removal and lookup
        /// here.
        /// </summary>
        [Inject] public BattleLogLocalData BattleLogLocalData { get; set; }
        [Inject] public bool OfflineBattle { get; set; }
        [Inject] public IBattleLogDAO BattleLogDao { get; set; }
        [Inject] public IGameEntityService GameEntityService { get; set; }
        [Inject] public IPlayerBaseService PlayerBaseService { get; set; }
        [Inject] public IRewardService RewardService { get; set; }
        [Inject] public IStaticDataService StaticDataService { get; set; }
        [Inject] public IServerSyncService ServerSyncService { get; set; }

        [Inject] public com.elroria.Tracking.signals.TrackClientFunnelSignal TrackClientFunnelSignal { get; set; }

        /// <summary>
        /// PostProcess strategy: HandleUpdatesFinished below runs after the response's entity
        /// updates are handled.
        /// </summary>
        protected override EntityUpdatesHandlingStrategy EntityUpdatesHandlingStrategy { get { return EntityUpdatesHandlingStrategy.PostProcess;} }

        protected override void OnBeforeDispatchConfirmSignal(CommandStatusEnum requestStatus, BattleSyncConfirmVo confirmVo)
        {
            // Stamps the current DallaBex login state into the VO before the confirm signal goes
            // out, whatever the request status.
            confirmVo.IsLoggedIn = DallaBex.IsLoggedIn();
        }

        protected override void OnSuccessfulResponse(TProtobufResponse responseMessage, BattleSyncConfirmVo confirmVo)
        {
            // Deletes the stored battle once the server accepts it; subclasses call this through
            // base before filling their VO.
            BattleLogDao.RemoveBattle(BattleLogLocalData.BattleId);
        }

        /// <summary>
        /// After entity updates are processed, pushes the server state of each updated unit that
        /// already exists locally into the player base model, then defers to the base handler.
        /// </summary>
        protected override void HandleUpdatesFinished(List<DataEntityUpdateNetwork> entityUpdates)
        {
            // A null list skips the unit sync but still reaches the base call.
            if (entityUpdates != null)
            {
                for (var i = 0; i < entityUpdates.Count; ++i)
                {
                    // Update for existing units in the player's base.
                    if (entityUpdates[i].EntityToken.Type.Value == DataEntityTypeNetwork.DataEntityTypeType.UNIT)
                    {
                        var unitEntity = GameEntityService.GetGameEntity(new com.elroria.actionRTS.entities.model.GameEntityToken(entityUpdates[i].EntityToken)) as com.elroria.actionRTS.entities.UnitEntity;
                        // Updates for units not present locally, or for entities that are not
                        // UnitEntity, are skipped.
                        if (unitEntity != null)
                        {
                            PlayerBaseService.SyncUnitModelFromServer(unitEntity);
                        }
                    }
                }
            }

            base.HandleUpdatesFinished(entityUpdates);
        }

        /// <summary>
        /// Builds one parent reward per loot box, tagged with the given type and amount 1, whose
        /// nested Rewards hold its contents as Default rewards; returns null, not an empty list,
        /// when the input is null.
        /// </summary>
        protected List<RewardVO> CreateLootboxRewardList(List<DataCfgLootboxcontentNetwork> rewardedLootboxes, com.elroria.actionRTS.balancing.gen.enums.RewardType type)
        {
            if (rewardedLootboxes == null)
                return null;

            var rewardVoList = new List<RewardVO>();
            for (var lootBoxIndex = 0; lootBoxIndex < rewardedLootboxes.Count; lootBoxIndex++)
            {
                var lootbox = rewardedLootboxes[lootBoxIndex];
                var lootBoxReward = RewardService.CreateReward(lootbox.LootboxXmlId, 1, type);
                // For example, a box holding 3 items yields one RewardVO with 3 children; a box
                // with no contents still yields its parent reward.
                for (var rewardIndex = 0; rewardIndex < lootbox.Rewards.Count; rewardIndex++)
                {
                    var reward = lootbox.Rewards[rewardIndex];
                    lootBoxReward.Rewards.Add(RewardService.CreateReward(reward.XmlId, reward.Amount, com.elroria.actionRTS.balancing.gen.enums.RewardType.Default));
                }
                rewardVoList.Add(lootBoxReward);
            }

            return rewardVoList;
        }

        /// <summary>
        /// Converts server rewards one to one, creating each as Default and then overwriting
        /// RewardType with the caller's type; a null input yields null.
        /// </summary>
        protected List<RewardVO> CreateRewardList(List<DataCfgRewardNetwork> rewards, com.elroria.actionRTS.balancing.gen.enums.RewardType type)
        {
            if (rewards == null)
                return null;

            var rewardVoList = new List<RewardVO>();
            for (var i = 0; i < rewards.Count; i++)
            {
                var rewardedItem = rewards[i];
                var reward = RewardService.CreateReward(rewardedItem.XmlId, rewardedItem.Amount, com.elroria.actionRTS.balancing.gen.enums.RewardType.Default);
                reward.RewardType = type;
                rewardVoList.Add(reward);
            }
            return rewardVoList;
        }

        /// <summary>
        /// Builds per-unit before/after data for the result screen and, as a side effect, sets each
        /// unit's BalancingLevelID to the level its new value resolves to. entityUpdates must be
        /// non-null, and each matched unit needs a level node, a next level node and a parent
        /// building, since none of these are null-checked.
        /// </summary>
        protected List<UnitInfoGainedXpVO> CreateUnitInfoVos(List<DataEntityUpdateNetwork> entityUpdates)
        {
            var unitInfoVos = new List<UnitInfoGainedXpVO>();
            for (int i = 0; i < entityUpdates.Count; i++)
            {
                if (entityUpdates[i].EntityToken.Type.Value != DataEntityTypeNetwork.DataEntityTypeType.UNIT)
                    continue;

                var gameEntityToken = new com.elroria.actionRTS.entities.model.GameEntityToken(entityUpdates[i].EntityToken);
                var unitEntity = GameEntityService.GetGameEntity(gameEntityToken) as com.elroria.actionRTS.entities.UnitEntity;
                if (unitEntity != null)
                {
                    // The previous value is read from the entity before anything changes it, so
                    // the gained difference can be computed against the response.
                    var previousUnitXp = unitEntity.GetIntValue(101003002);
                    var previousUnitHealth = unitEntity.GetCurrentHealthPoints();
                    var currentUnitMaxHealth = unitEntity.GetIntValue(101003006);

                    DataEntityUpdateNetwork dataEntityUpdate = entityUpdates[i];
                    var inventoryChange = dataEntityUpdate.InventoryChanges;
                    // The same item id that read the previous value looks up the new one; with no
                    // matching entry the previous value is kept, so gained becomes 0.
                    var currentUnitXp = (int)GetInventoryChangeByItemId(inventoryChange, 101003002, previousUnitXp);
                    var balancingLevelId = dataEntityUpdate.EntityToken.ElementId;
                    // Level is resolved from the new value using the unit's ElementId as balancing
                    // id, so a level-up shows even though the entity still holds the old level.
                    var unitLevelNode = StaticDataService.GetUnitLevelByXp(balancingLevelId, currentUnitXp);
                    var currentUnitLevel = unitLevelNode.Level;
                    // Health falls back to the entity's current health when the response carries
                    // no change for that item id.
                    var currentUnitHealth = (int)GetInventoryChangeByItemId(inventoryChange, 101003016, previousUnitHealth);

                    var nextUnitLevelNode = StaticDataService.GetNextUnitLevel(unitLevelNode.Id);

                    var parentKey = new ServerEntityKey(unitEntity.GameEntityToken, unitEntity.ParentEntityToken);
                    var parentBuilding = PlayerBaseService.GetBuildingFromUnit(parentKey);
                    var buildingNode = StaticDataService.GetBuildingLevel(parentBuilding.BalancingId);
                    // The building's unlock level id is resolved to a unit level node so its Level
                    // can be compared with the unit's.
                    var unlockUnitLevelId = (IUnitlevelItemNodeVO)StaticDataService.GetItemVo(buildingNode.UnlockUnitLevelId);
                    // Cap holds when the unit level is at or above the building's unlock level,
                    // e.g. unit level 5 with unlock level 5 is capped.
                    bool capReached = unitLevelNode.Level >= unlockUnitLevelId.Level;

                    // Writes the resolved level onto the entity; later reads of BalancingLevelID
                    // see the new level.
                    unitEntity.BalancingLevelID = unitLevelNode.Id;

                    unitInfoVos.Add(new UnitInfoGainedXpVO()
                    {
                        UnitLevelId = unitLevelNode.Id,
                        UnitLevel = currentUnitLevel,
                        UnitLevelCapReached = capReached,
                        UnitXp = currentUnitXp,
                        UnitTotalGainedXp = currentUnitXp - previousUnitXp,
                        UnitCurrentLevelRequiredXp = unitLevelNode.RequiredXp,
                        UnitNextLevelRequiredXp = nextUnitLevelNode.RequiredXp,
                        UnitHealth = currentUnitHealth,
                        UnitMaxHealth = currentUnitMaxHealth,
                        UnitAssetName = unitLevelNode.AssetName
                    });
                }
            }

            return unitInfoVos;
        }

        /// <summary>
        /// Linear search returning the first entry whose XmlId matches; the entry's Value is taken
        /// as the new absolute value, not added to the old one. Callers cast to int, so 150.7
        /// becomes 150. A null list throws.
        /// </summary>
        static double GetInventoryChangeByItemId(List <DataDoubleInventoryEntryNetwork> inventoryChanges, int itemId, double defaultValue = 0)
        {
            for (var i = 0; i < inventoryChanges.Count; i++)
            {
                var inventoryChange = inventoryChanges[i];
                if (inventoryChange.XmlId == itemId)
                    return inventoryChange.Value;
            }
            return defaultValue;
        }

        /// <summary>
        /// Serializes the stored actions to a JSON array of objects, one per action, for the
        /// warning log; a null log or action list gives an empty string.
        /// </summary>
        protected static string DumpBattleActions(BattleLogLocalData battleLog)
        {
            if (battleLog == null || battleLog.Actions == null)
                return string.Empty;

            var list = new System.Collections.ArrayList();
            foreach (var action in battleLog.Actions)
            {
                var dict = new Hashtable();
                dict["actionType"] = JsonActionType(action.ActionType);
                // Skip(1) drops the path's first point, so a 3-point path emits 2 positions; a
                // null path emits null.
                dict["movePath"] = action.Path != null ? action.Path.Skip(1).Select(JsonPosition).ToArray() : null;
                dict["targetId"] = action.TargetId;
                dict["targetPosition"] = JsonPosition(action.TargetPosition);
                // Rotation is always written as 0.
                dict["rotation"] = 0;
                dict["unitId"] = action.UnitId;
                dict["useHardCurrency"] = action.UseHardCurrency;
                list.Add(dict);
            }

            return JSON.JsonEncode(list);
        }

        /// <summary>
        /// Maps the numeric action type to its JSON name; any value outside the five known cases
        /// becomes "INVALID".
        /// </summary>
        static string JsonActionType(int actionType)
        {
            switch ((BattleActionType) actionType)
            {
                case BattleActionType.Spawn: return "UnitSpawn";
                case BattleActionType.Move: return "UnitMove";
                case BattleActionType.Attack: return "UnitAttack";
                case BattleActionType.Retreat: return "PlayerRetreats";
                case BattleActionType.SupportTool: return "SupportTool";
                default: return "INVALID";
            }
        }

        /// <summary>
        /// Row goes to value2 and Column to value1, matching the y/x notes below.
        /// </summary>
        static object JsonPosition(GridIndex position)
        {
            var h = new Hashtable();
            h.Add("value2", position.Row);//y
            h.Add("value1", position.Column);//x
            return h;
        }

        /// <summary>
        /// Retreat counts as a loss; any status other than won, lost or retreated maps to
        /// InvalidBattle.
        /// </summary>
        protected BattleState BattleStatusCodeToBattleState(DataBattleStatusCodeNetwork battleStatusCode)
        {
            switch (battleStatusCode.Value)
            {
                case DataBattleStatusCodeNetwork.DataBattleStatusCodeType.LOST_BATTLE:
                case DataBattleStatusCodeNetwork.DataBattleStatusCodeType.PLAYER_RETREATED:
                    return BattleState.PlayerLost;
                case DataBattleStatusCodeNetwork.DataBattleStatusCodeType.WON_BATTLE:
                    return BattleState.PlayerWon;
                default:
                    return BattleState.InvalidBattle;
            }
        }

        #region Error handling

        /// <summary>
        /// Validation failure: the battle is marked invalid and its stored log deleted, so it is
        /// not sent again.
        /// </summary>
        protected override void HandleValidationError(CommandStatusEnum requestStatus, BattleSyncConfirmVo confirmVo)
        {
            confirmVo.BattleState = BattleState.InvalidBattle;
            BattleLogDao.RemoveBattle(BattleLogLocalData.BattleId);
            TrackClientFunnelSignal.Dispatch("BATTLE_SYNC_FAILED_INVALID_BATTLE");
        }

        /// <summary>
        /// Same outcome as validation failure, but it reports Failed to the caller.
        /// </summary>
        protected override CommandStatusEnum HandleNothingToSendError(BattleSyncConfirmVo confirmVo)
        {
            confirmVo.BattleState = BattleState.InvalidBattle;
            BattleLogDao.RemoveBattle(BattleLogLocalData.BattleId);
            TrackClientFunnelSignal.Dispatch("BATTLE_SYNC_FAILED_NOTHING_TO_SEND");
            return CommandStatusEnum.Failed;
        }

        /// <summary>
        /// Disconnect, timeout, unknown and empty-response paths mark the battle unsynced and leave
        /// the stored log in place; only the tracking event differs.
        /// </summary>
        protected override CommandStatusEnum HandleDisconnectedError(BattleSyncConfirmVo confirmVo)
        {
            confirmVo.BattleState = BattleState.UnsyncedBattle;
            TrackClientFunnelSignal.Dispatch("BATTLE_SYNC_FAILED_DISCONNECTED");
            return CommandStatusEnum.Failed;
        }

        protected override CommandStatusEnum HandleTimeoutError(BattleSyncConfirmVo confirmVo)
        {
            confirmVo.BattleState = BattleState.UnsyncedBattle;
            TrackClientFunnelSignal.Dispatch("BATTLE_SYNC_FAILED_TIMEOUT");
            return CommandStatusEnum.Failed;
        }

        protected override CommandStatusEnum HandleUnknownError(ServerCommandStatus commandStatus, BattleSyncConfirmVo confirmVo)
        {
            confirmVo.BattleState = BattleState.UnsyncedBattle;
            TrackClientFunnelSignal.Dispatch("BATTLE_SYNC_FAILED_UNKNOWN_ERROR");
            return CommandStatusEnum.Failed;
        }

        protected override CommandStatusEnum HandleEmptyResponse(BattleSyncConfirmVo confirmVo)
        {
            confirmVo.BattleState = BattleState.UnsyncedBattle;
            TrackClientFunnelSignal.Dispatch("BATTLE_SYNC_FAILED_EMPTY_RESPONSE");
            return CommandStatusEnum.Failed;
        }

        /// <summary>
        /// Server-rejected battle: the actions are logged before the stored log is deleted, because
        /// DumpBattleActions reads BattleLogLocalData's actions.
        /// </summary>
        protected override void HandleResponseError(DataStatusCodeNetwork dataStatus, BattleSyncConfirmVo confirmVo)
        {
            LogBattleActions();
            confirmVo.BattleState = BattleState.InvalidBattle;
            BattleLogDao.RemoveBattle(BattleLogLocalData.BattleId);
            // The status enum is appended to the event name, one event per server code.
            TrackClientFunnelSignal.Dispatch("BATTLE_SYNC_FAILED_SERVER_ERROR_" + dataStatus.Value);
        }

        /// <summary>
        /// Every server status code maps to InvalidOnServer, whatever its type.
        /// </summary>
        protected override CommandStatusEnum MapServerError(DataStatusCodeNetwork.DataStatusCodeType dataStatusCodeType)
        {
            return CommandStatusEnum.InvalidOnServer;
        }

        #endregion

        #region Logging

        private void LogBattleActions()
        {
            Debug.LogWarning(string.Format("Battle Log: {0}", DumpBattleActions(BattleLogLocalData)));
        }

        /// <summary>
        /// Builds one failure message that goes both to the network log at the given level and, as
        /// a warning, to the external log sink; a null dataStatus is printed as "null".
        /// </summary>
        protected override void LogDebugMessage(LogType logType, ServerCommandStatus commandStatus, DataStatusCodeNetwork dataStatus)
        {
            var dataStatusCodeText = dataStatus != null ? dataStatus.Value.ToString() : "null";
            var commandName = GetType().Name;

            // Placeholders are out of order: {5} is the command class name and {6} the battle type
            // cast to BattleType; the timestamp is the current time in seconds.
            var message = string.Format("{5} failed! Command Status: {0}, Response Status Code: {1},\n Client Battle Id: {2}, Battle Type: {6}, Map: {3}, Timestamp: {4}", commandStatus, dataStatusCodeText, BattleLogLocalData.BattleId, BattleLogLocalData.SagaMapLevelId, DateTimeHelper.CurrentTimeInSecondsToInt(), commandName, (BattleType)BattleLogLocalData.BattleType);
            GGLog.Log(logType, message, LogMessageType.Network);

            var extLogVo = new com.elroria.externalLogging.vos.ExtLogVO("8000", "8002", message);
            GGLog.LogToSplunk(LogType.Warning, extLogVo, null, LogMessageType.Splunk);
        }

        #endregion

    }

    #region Pve

    /// <summary>
    /// PvE sync: after the base success handling, fills the VO with destruction rewards, loot boxes
    /// and unit data, then records star results on the saga map.
    /// </summary>
    public class PveBattleSyncServerCommand : BattleSyncCommand<Gen.Com.Elroria.Rts.Commands.Requests.RequestExecutePveBattleNetwork, Gen.Com.Elroria.Rts.Commands.Messages.Responses.ResponseExecutePveBattleNetwork>
    {
        [Inject] public ISagaMapService SagaMapService { get; set; }

        [Inject]
        public com.elroria.actionRTS.contexts.main.achievements.view.signals.AchievementGameEventSignal AchievementGameEventSignal
        {
            get;
            set;
        }

        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandNetwork.DataNetworkCommandType.ExecutePveBattle;
        }

        protected override Gen.Com.Elroria.Rts.Commands.Requests.RequestExecutePveBattleNetwork ServerRequestParams()
        {
            // The request is built from the stored battle log and the injected offline flag.
            return ServerSyncService.CreateRequestPveBattle(BattleLogLocalData, OfflineBattle);
        }

        protected override void OnSuccessfulResponse(Gen.Com.Elroria.Rts.Commands.Messages.Responses.ResponseExecutePveBattleNetwork responseMessage, BattleSyncConfirmVo confirmVo)
        {
            // The base call removes the stored battle first; nothing after it reads the DAO.
            base.OnSuccessfulResponse(responseMessage, confirmVo);
            UpdateConfirmVo(responseMessage, confirmVo);
            UpdateSagaMapLevelNode(responseMessage);
        }

        private void UpdateSagaMapLevelNode(Gen.Com.Elroria.Rts.Commands.Messages.Responses.ResponseExecutePveBattleNetwork responseMessage)
        {
            var sagaMapNode = responseMessage.SagaMapNode;
            // Stars are updated only when the response carries a saga map node.
            if (sagaMapNode != null)
            {
                SagaMapService.UpdateEarnedStars(sagaMapNode.SagaMapLevelId, sagaMapNode.EarnedStarsNormal, sagaMapNode.EarnedStarsHard);
            }
        }

        protected override void HandleUpdatesFinished(List<DataEntityUpdateNetwork> entityUpdates)
        {
            // The achievement event is raised only after the base unit sync has run.
            base.HandleUpdatesFinished(entityUpdates);
            AchievementGameEventSignal.Dispatch(AchievementsGameEvent.PveBattleSynced);
        }

        private void UpdateConfirmVo(Gen.Com.Elroria.Rts.Commands.Messages.Responses.ResponseExecutePveBattleNetwork responseMessage, BattleSyncConfirmVo confirmVo)
        {
            var battleState = BattleStatusCodeToBattleState(responseMessage.BattleStatusCode);
            var rewards = CreateRewardList(responseMessage.RewardedItems, com.elroria.actionRTS.balancing.gen.enums.RewardType.Destruction);
            var lootBoxes = CreateLootboxRewardList(responseMessage.RewardedLootboxes, com.elroria.actionRTS.balancing.gen.enums.RewardType.DefaultLootbox);

            confirmVo.BattleState = battleState;
            confirmVo.Rewards = rewards;
            confirmVo.LootBoxes = lootBoxes;
            // EntityUpdates must be non-null here, since CreateUnitInfoVos iterates it without a
            // check.
            confirmVo.Units = CreateUnitInfoVos(responseMessage.EntityUpdates);
        }
    }

    #endregion

    #region Pvp

    /// <summary>
    /// Uploads a PvP replay on its own; it derives from ActionSyncServerCommand, not the battle
    /// sync base, so no battle log is removed and no confirm VO is filled.
    /// </summary>
    public class PvpBattleReplaySyncServerCommand : ActionSyncServerCommand<Gen.Com.Elroria.Rts.Commands.Requests.RequestSavePvpBattleReplayNetwork, Gen.Com.Elroria.Rts.Commands.Messages.Responses.ResponseSavePvpBattleReplayNetwork>
    {
        [Inject] public com.elroria.actionRTS.contexts.main.model.network.ReplayData ParamReplayData { get; set; }
        [Inject] public int ParamPvpBattleId { get; set; }

        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandNetwork.DataNetworkCommandType.SavePvpBattleReplay;
        }

        protected override Gen.Com.Elroria.Rts.Commands.Requests.RequestSavePvpBattleReplayNetwork ServerRequestParams()
        {
            // The whole injected replay object is serialized to bytes for the request.
            var binaryReplayData = SerializationHelper.SerializeObject(ParamReplayData);
            // A non-numeric map version is sent as -1, e.g. "12" gives 12 while "" gives -1.
            if(!System.Int32.TryParse(ParamReplayData.BattleInitData.mapVersion, out var mapVersion))
            {
                mapVersion = -1;
            }
            var replayDataRequest = new Gen.Com.Elroria.Rts.Commands.Requests.RequestSavePvpBattleReplayNetwork
            {
                ReplayData = binaryReplayData,
                PvpBattleId = ParamPvpBattleId,
                MapVersion = mapVersion,
                MapId = ParamReplayData.BattleInitData.pvpLayoutMapId
            };
            return replayDataRequest;
        }
    }

    /// <summary>
    /// PvP sync: on a decided battle it builds and dispatches replay data, then runs the shared
    /// success handling and fills the VO without loot boxes.
    /// </summary>
    public class PvpBattleSyncServerCommand : BattleSyncCommand<Gen.Com.Elroria.Rts.Commands.Requests.RequestExecutePvpBattleNetwork, Gen.Com.Elroria.Rts.Commands.Messages.Responses.ResponseExecutePvpBattleNetwork>
    {
        [Inject] public AchievementGameEventSignal AchievementGameEventSignal { get; set; }
        [Inject] public IBattleLogService BattleLogService { get; set; }

        /// <summary>
        /// Same interface as BattleLogDao; used here to read the stored battle before it is
        /// removed.
        /// </summary>
        [Inject] public IBattleLogDAO BattleDAO { get; set; }

        [Inject] public PvpBattleReplaySyncSignal ReplaySyncSignal { get; set; }

        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandNetwork.DataNetworkCommandType.ExecutePvpBattle;
        }

        protected override Gen.Com.Elroria.Rts.Commands.Requests.RequestExecutePvpBattleNetwork ServerRequestParams()
        {
            return ServerSyncService.CreateRequestPvpBattle(BattleLogLocalData, OfflineBattle);
        }

        protected override void OnSuccessfulResponse(Gen.Com.Elroria.Rts.Commands.Messages.Responses.ResponseExecutePvpBattleNetwork responseMessage, BattleSyncConfirmVo confirmVo)
        {
            // Replays are produced only for won, lost or retreated results, the same codes that
            // BattleStatusCodeToBattleState maps to a decided outcome.
            if (responseMessage.BattleStatusCode.Value == DataBattleStatusCodeNetwork.DataBattleStatusCodeType.WON_BATTLE
                || responseMessage.BattleStatusCode.Value == DataBattleStatusCodeNetwork.DataBattleStatusCodeType.LOST_BATTLE
                || responseMessage.BattleStatusCode.Value ==
                DataBattleStatusCodeNetwork.DataBattleStatusCodeType.PLAYER_RETREATED)
            {
                // Must run before base.OnSuccessfulResponse, which removes this battle from the
                // DAO.
                var battleLog = BattleDAO.GetBattle(BattleLogLocalData.BattleId);
                var replayData = com.elroria.actionRTS.contexts.main.model.utils.ReplayDataBuilder.CreateReplayDataFrom(battleLog, responseMessage);
                // The replay is keyed by the server's BattleId from the response, not the local
                // BattleLogLocalData id.
                ReplaySyncSignal.Dispatch(replayData, responseMessage.BattleId);
            }
            base.OnSuccessfulResponse(responseMessage, confirmVo);
            UpdateConfirmVo(responseMessage, confirmVo);

            // Raised on every successful response, whatever the battle status.
            AchievementGameEventSignal.Dispatch(AchievementsGameEvent.BraveryPointsChanged);
        }

        private void UpdateConfirmVo(Gen.Com.Elroria.Rts.Commands.Messages.Responses.ResponseExecutePvpBattleNetwork responseMessage, BattleSyncConfirmVo confirmVo)
        {
            var battleState = BattleStatusCodeToBattleState(responseMessage.BattleStatusCode);
            var rewards = CreateRewardList(responseMessage.RewardedItems, com.elroria.actionRTS.balancing.gen.enums.RewardType.Destruction);

            confirmVo.BattleState = battleState;
            confirmVo.Rewards = rewards;
            // PvP results carry no loot boxes, so the field is cleared explicitly instead of left
            // at any earlier value.
            confirmVo.LootBoxes = null;
            confirmVo.Units = CreateUnitInfoVos(responseMessage.EntityUpdates);
        }
    }

    #endregion
}
