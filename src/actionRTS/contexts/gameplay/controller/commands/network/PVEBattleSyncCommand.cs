/*
 * Sends a finished PvE battle's local log to the server and turns the reply into one
 * CommitBattleActionConfirmVO dispatch. The request is built from the injected BattleLogLocalData
 * and is allowed only while DallaBex.IsLoggedIn() is true. HandleResponse stores the reply and
 * branches. A zero status yields saga stars, result, rewards and per-unit level info, while a
 * non-zero status yields an error state. A null reply falls back to the local battle state.
 * HandleUpdatesFinished reads the stored reply to resync unit models into the player base.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.gameplay.controller.services;
using com.elroria.actionRTS.contexts.gameplay.controller.signals;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.contexts.main.controller.enums;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.model.localData;
using com.elroria.actionRTS.contexts.main.model.playerBase;
using com.elroria.actionRTS.contexts.main.model.sagaMap;
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.entities.model;
using com.elroria.ggLog;
using com.elroria.network.enums;
using com.elroria.network.messageHandling.controller.commands;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;
using Gen.Com.Elroria.Rts.Commands.Requests;
using Gen.Com.Elroria.Rts.Entities;
using Gen.Com.Elroria.Rts.Entities.Sagamap;
using Gen.Com.Elroria.Warlands.Protocol.Data;

namespace com.elroria.actionRTS.contexts.gameplay.controller.commands.network
{
    public class PVEBattleSyncCommand : AServerActionCommand<RequestExecutePveBattleNetwork, ResponseExecutePveBattleNetwork>
    {
        [Inject] public IBattleService BattleService { get; set; }
        [Inject] public IBattleLogDAO BattleLogDao { get; set; }
        [Inject] public IGameEntityService GameEntityService { get; set; }
        [Inject] public IStaticDataService StaticDataService { get; set; }
        [Inject] public IPlayerBaseService PlayerBaseService { get; set; }
        [Inject] public IServerSyncService ServerSyncService { get; set; }
        [Inject] public CommitBattleActionConfirmSignal CommitBattleActionConfirmSignal { get; set; }
        [Inject] public ISagaMapService SagaMapService { get; set; }
        [Inject] public BattleLogLocalData BattleLogLocalData {get; set; }

        /// <summary>
        /// Reply stored by HandleResponse so the helpers and HandleUpdatesFinished can read it; it
        /// stays null until a response is handled.
        /// </summary>
        private ResponseExecutePveBattleNetwork MessageObject;
        
        public override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandNetwork.DataNetworkCommandType.ExecutePveBattle;
        }

        public override RequestExecutePveBattleNetwork ServerRequestParams()
        {
            return ServerSyncService.CreateRequestPveBattle(BattleLogLocalData);
        }

        public override bool ValidateAction()
        {
            if (!DallaBex.IsLoggedIn()) return false;

            return true;
        }

        protected override EntityUpdatesHandlingStrategy EntityUpdatesHandlingStrategy { get { return EntityUpdatesHandlingStrategy.PostProcess; } }

        public override void HandleResponse(ServerActionCommandStatus status, ResponseExecutePveBattleNetwork message)
        {
            MessageObject = message;

            // Status code 0 is the success branch. Any other code takes the error branch below,
            // and a null message takes the last branch, which reports IsLoggedIn as false.
            if (MessageObject != null && MessageObject.StatusCode.Value == 0)
            {
                DataSagaMapNodeNetwork dataSagaMapNode = MessageObject.SagaMapNode;
                if (dataSagaMapNode != null)
                {
                    SagaMapLevelModel sagaModel = SagaMapService.GetSagaMapLevel(dataSagaMapNode.SagaMapLevelId);
                    if (sagaModel != null)
                    {
                        // Stars for both difficulties are overwritten with the server's values
                        // rather than merged with local ones.
                        sagaModel.EarnedStars[BattleDifficulty.NORMAL] = dataSagaMapNode.EarnedStarsNormal;
                        sagaModel.EarnedStars[BattleDifficulty.HARD] = dataSagaMapNode.EarnedStarsHard;
                    }

                    SagaMapService.SaveSagaMapLevel(sagaModel);
                }

                BattleState battleState = GetBattleState();

                // Destruction rewards come from the flat RewardedItems list and lootboxes from
                // RewardedLootboxes, per CreateRewardsList's two branches.
                List<RewardVO> destructionRewards = CreateRewardsList(RewardType.Destruction);
                List<RewardVO> lootboxRewards = CreateRewardsList(RewardType.DefaultLootbox);

                // The local battle log entry for this client battle id is removed once the server
                // has answered, in both the success and error branches.
                BattleLogDao.RemoveBattle(MessageObject.ClientBattleId);

                CommitBattleActionConfirmVO vo = new CommitBattleActionConfirmVO
                {
                    BattleState = battleState,
                    Rewards = destructionRewards,
                    LootBoxes = lootboxRewards,
                    IsLoggedIn = DallaBex.IsLoggedIn(),
                };

                // When the model's list is null, the VO keeps its own default for UpdatedEntities;
                // the same holds in the other two branches.
                List<IBattleEntity> lastUpdatedEntities = BattleService.BattleModel.LastUpdatedEntities;
                if (lastUpdatedEntities != null)
                {
                    vo.UpdatedEntities = lastUpdatedEntities;
                }

                // Find out if level-up happened
                for (int i = 0; i < MessageObject.EntityUpdates.Count; i++)
                {
                    // Only unit entity updates feed the level-up info; updates of other entity
                    // types are skipped.
                    if (MessageObject.EntityUpdates[i].EntityToken.Type.Value != DataEntityTypeNetwork.DataEntityTypeType.UNIT)
                        continue;

                    // Units not found locally, or not UnitEntity instances, are skipped and get no
                    // UnitInfoVO.
                    UnitEntity localUnitEntity = GameEntityService.GetGameEntity(new GameEntityToken(MessageObject.EntityUpdates[i].EntityToken)) as UnitEntity;

                    if (localUnitEntity != null)
                    {
                        // This loop changes only BalancingLevelID on the local entity, so these
                        // reads serve as the pre-battle baseline.
                        int xpBeforeBattle = localUnitEntity.GetIntValue(101003002);
                        int healthBeforeBattle = localUnitEntity.GetIntValue(101003006);

                        DataEntityUpdateNetwork unitUpdateObject = MessageObject.EntityUpdates[i];

                        // Update the saved unit entity data
                        List<DataDoubleInventoryEntryNetwork> unitUpdateObjectInventoryChanges = unitUpdateObject.InventoryChanges;

                        // The entry is taken as the new total, not a delta, and the cast truncates
                        // toward zero. Example: 120 before and an entry of 170 gives a total of
                        // 170 and a gain of 50. With no entry for this id, the total defaults to
                        // 120 and the gain is 0.
                        int unitTotalXpValue = (int)GetInventoryChangeByItemId(unitUpdateObjectInventoryChanges, 101003002, xpBeforeBattle);

                        int unitTypeId = unitUpdateObject.EntityToken.ElementId;
                        // The level entry is chosen from the unit type and the new total XP, so
                        // the reported level follows the post-battle total.
                        IUnitlevelItemNodeVO currentUnitData = StaticDataService.GetUnitLevelByXp(unitTypeId, unitTotalXpValue);

                        int unitLevel = currentUnitData.Level;

                        // Health defaults to 0 when the update has no entry for this id, unlike
                        // XP, which falls back to its pre-battle value.
                        int unitHealthAmount = (int)GetInventoryChangeByItemId(unitUpdateObjectInventoryChanges, 101003016);
                        // Its RequiredXp is read when building the UnitInfoVO, so GetNextUnitLevel
                        // must return an entry for the current level.
                        IUnitlevelItemNodeVO nextUnitData = StaticDataService.GetNextUnitLevel(currentUnitData.Id);

                        ServerEntityKey myServerEntityKey = new ServerEntityKey(localUnitEntity.GameEntityToken, localUnitEntity.ParentEntityToken);
                        // The level cap comes from the building that owns the unit: its balancing
                        // entry names the highest unit level it unlocks.
                        IPlayerBaseBuildingModel buildingModel = PlayerBaseService.GetBuildingFromUnit(myServerEntityKey);
                        IBuildinglevelItemNodeVO buildingData = StaticDataService.GetBuildingLevel(buildingModel.BalancingId);
                        IUnitlevelItemNodeVO lastUnlockedUnitData = (IUnitlevelItemNodeVO)StaticDataService.GetItemVo(buildingData.UnlockUnitLevelId);

                        // Example: current level 5 against an unlock level of 5 sets the cap flag;
                        // level 4 does not.
                        bool levelCapReached = currentUnitData.Level >= lastUnlockedUnitData.Level;

                        // Only the balancing level id is written back here; the fuller model sync
                        // happens in HandleUpdatesFinished.
                        localUnitEntity.BalancingLevelID = currentUnitData.Id;

                        // UnitMaxHealth is filled with the health read before the battle, and
                        // UnitHealth with the post-battle entry.
                        vo.Units.Add(new UnitInfoVO ()
                        {
                            UnitLevelId = currentUnitData.Id,
                            UnitLevel = unitLevel,
                            UnitLevelCapReached = levelCapReached,
                            UnitXpBeforeBattle = xpBeforeBattle,
                            UnitTotalGainedXp = unitTotalXpValue - xpBeforeBattle,
                            UnitCurrentLevelRequiredXp = currentUnitData.RequiredXp,
                            UnitNextLevelRequiredXp = nextUnitData.RequiredXp,
                            UnitHealth = unitHealthAmount,
                            UnitMaxHealth = healthBeforeBattle,
                            UnitAssetName = currentUnitData.AssetName
                        });
                    }
                }

                CommitBattleActionConfirmSignal.Dispatch(vo);
            }
            else if (MessageObject != null)
            {
                // A non-zero status carries no rewards or unit info. The state is GeneralError
                // when logged in and OfflineError otherwise.
                GGLog.LogWarning("PVEBattleSyncResponseCommand: Invalid Status Code: " + MessageObject.StatusCode.Value, LogMessageType.Network);

                BattleLogDao.RemoveBattle(MessageObject.ClientBattleId);

                CommitBattleActionConfirmVO vo = new CommitBattleActionConfirmVO
                {
                    BattleState = DallaBex.IsLoggedIn() ? BattleState.GeneralError : BattleState.OfflineError,
                    IsLoggedIn = DallaBex.IsLoggedIn()
                };

                List<IBattleEntity> lastUpdatedEntities = BattleService.BattleModel.LastUpdatedEntities;
                if (lastUpdatedEntities != null)
                {
                    vo.UpdatedEntities = lastUpdatedEntities;
                }

                CommitBattleActionConfirmSignal.Dispatch(vo);
            }
            else
            {
                // With no reply at all, the state comes from the local battle service instead of
                // the server, and IsLoggedIn is forced to false.
                CommitBattleActionConfirmVO vo = new CommitBattleActionConfirmVO
                {
                    BattleState = BattleService.GetBattleState(),
                    IsLoggedIn = false
                };

                List<IBattleEntity> lastUpdatedEntities = BattleService.BattleModel.LastUpdatedEntities;
                if (lastUpdatedEntities != null)
                {
                    vo.UpdatedEntities = lastUpdatedEntities;
                }

                CommitBattleActionConfirmSignal.Dispatch(vo);
            }
        }

        protected override void HandleUpdatesFinished(List<DataEntityUpdateNetwork> entityUpdates)
        {
            // The base handling runs first; the player-base resync follows it.
            base.HandleUpdatesFinished(entityUpdates);

            // Update the player-base model with the new unit data
            if (MessageObject == null || MessageObject.EntityUpdates == null)
                return;

            // Uses the same filter as HandleResponse: only unit updates whose entity exists
            // locally as a UnitEntity are pushed into the player-base model.
            for (int i = 0; i < MessageObject.EntityUpdates.Count; i++)
            {
                if (MessageObject.EntityUpdates[i].EntityToken.Type.Value != DataEntityTypeNetwork.DataEntityTypeType.UNIT)
                    continue;

                UnitEntity currentUnit = GameEntityService.GetGameEntity(new GameEntityToken(MessageObject.EntityUpdates[i].EntityToken)) as UnitEntity;
                if (currentUnit != null)
                {
                    PlayerBaseService.SyncUnitModelFromServer(currentUnit);
                }
            }
        }

        /// <summary>
        /// Searches for all inventory changes and returns the amount of the item with the given id, if not found it returns the default value
        /// </summary>
        /// <param name="inventoryChanges"></param>
        /// <param name="itemId"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        private static double GetInventoryChangeByItemId(List<DataDoubleInventoryEntryNetwork> inventoryChanges, int itemId, double defaultValue = 0.0)
        {
            // The first entry with a matching id wins; later duplicates of that id are ignored.
            for (int v = 0; v < inventoryChanges.Count; v++)
            {
                DataDoubleInventoryEntryNetwork itemInInventoryUpdates = inventoryChanges[v];

                if (itemInInventoryUpdates.XmlId == itemId)
                {
                    return itemInInventoryUpdates.Value;
                }
            }

            return defaultValue;
        }

        private List<RewardVO> CreateRewardsList(RewardType type)
        {
            List<RewardVO> rewards = new List<RewardVO>();

            // Any non-lootbox type, such as Destruction, takes every entry of RewardedItems; the
            // type does not filter which items are included.
            if (type != RewardType.DefaultLootbox && type != RewardType.FirstTimeThreeStarsLootbox)
            {
                for (int i = 0; i < MessageObject.RewardedItems.Count; i++)
                {
                    Gen.Com.Elroria.Rts.Xml.Object.DataCfgRewardNetwork currentData = MessageObject.RewardedItems[i];
                    RewardVO currentVO = new RewardVO
                    {
                        Amount = currentData.Amount,
                        RewardId = currentData.XmlId
                    };
                    rewards.Add(currentVO);
                }
            }
            else if (type == RewardType.DefaultLootbox || type == RewardType.FirstTimeThreeStarsLootbox)
            {
                // Each lootbox becomes one reward with amount 1 that holds its contents as nested
                // rewards. Example: a box with two entries yields one RewardVO holding two child
                // RewardVOs.
                for (int i = 0; i < MessageObject.RewardedLootboxes.Count; i++)
                {
                    Gen.Com.Elroria.Rts.Xml.Object.DataCfgLootboxcontentNetwork currentData = MessageObject.RewardedLootboxes[i];
                    RewardVO currentVO = new RewardVO
                    {
                        Amount = 1,
                        RewardId = currentData.LootboxXmlId
                    };

                    for (int j = 0; j < currentData.Rewards.Count; j++)
                    {
                        Gen.Com.Elroria.Rts.Xml.Object.DataCfgRewardNetwork currentData2 = currentData.Rewards[j];
                        RewardVO currentVO2 = new RewardVO
                        {
                            Amount = currentData2.Amount,
                            RewardId = currentData2.XmlId
                        };

                        currentVO.Rewards.Add(currentVO2);
                    }

                    rewards.Add(currentVO);
                }
            }

            return rewards;
        }

        private BattleState GetBattleState()
        {
            // InvalidBattle is the result for any status other than lost, retreated or won, after
            // a warning is logged.
            BattleState resultingState = BattleState.InvalidBattle;

            switch (MessageObject.BattleStatusCode.Value)
            {
                case DataBattleStatusCodeNetwork.DataBattleStatusCodeType.LOST_BATTLE:
                // A retreat is reported the same as a lost battle.
                case DataBattleStatusCodeNetwork.DataBattleStatusCodeType.PLAYER_RETREATED:
                    resultingState = BattleState.PlayerLost;
                    break;
                case DataBattleStatusCodeNetwork.DataBattleStatusCodeType.WON_BATTLE:
                    resultingState = BattleState.PlayerWon;
                    break;
                default:
                    UnityEngine.Debug.LogWarning("Invalid Battle Status Code: " + MessageObject.BattleStatusCode.Value);
                    break;
            }

            return resultingState;
        }
    }
}
