/*
 * Validates and sends a request to upgrade an existing building to its next level, optionally
 * instantly, and syncs the updated building back into the base model. ValidateAction resolves the
 * building entity from the item token, then the player and the slot. It then checks that a next
 * level exists, that no construction is running, the player level and the costs. It caches the
 * entity, slot and costs in fields. ServerRequestParams reads the cached entity's slot id, so it
 * depends on a successful validation. The response updates the building entity, resyncs its slot
 * and refreshes resources.
 */
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.main.controller.enums;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model.playerBase;
using com.elroria.actionRTS.contexts.main.utils;
using com.elroria.actionRTS.contexts.main.view.signals;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.utils.helpers;
using com.elroria.ggLog;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Base;
using Gen.Com.Elroria.Rts.Commands.Requests.Base;
using System.Collections.Generic;


namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
    public class StartBuildingUpgradeServerCommand : ConfirmActionSyncServerCommand<RequestStartBuildingUpgradeNetwork, ResponseStartBuildingUpgradeNetwork, StartBuildingUpgradeConfirmSignal, StartBuildingUpgradeConfirmVO>
    {
        [Inject]
        public ICostValidatorService CostValidator { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public StartBuildingUpgradeVO Params { get; set; }

        [Inject]
        public IPlayerBaseService PlayerBaseService { get; set; }

        [Inject]
        public ResourcesChangedProxySignal ResourcesChangedProxySignal { get; set; }

        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        /// <summary>
        /// These fields are set only inside ValidateAction and are shared with ServerRequestParams
        /// and OnBeforeDispatchConfirmSignal on the same instance.
        /// </summary>
        private BuildingEntity buildingEntity;
        private List<CostInfoPropertiesVO> costs;
        private IPlayerBaseSlotModel slot;

        protected override void OnBeforeDispatchConfirmSignal(CommandStatusEnum requestStatus, StartBuildingUpgradeConfirmVO confirmVo)
        {
            confirmVo.IsInstant = this.Params.IsInstant;
            // This is the slot model captured during validation. Unlike construction, it is not
            // re-read after the server sync.
            confirmVo.Slot = this.slot;
            confirmVo.Costs = this.costs;
        }

        protected override void OnSuccessfulResponse(ResponseStartBuildingUpgradeNetwork message, StartBuildingUpgradeConfirmVO confirmVo)
        {
            BuildingEntity be = GameEntityService.UpdatePlayerBaseBuilding(message.Building);
            PlayerBaseService.SyncSlotModelFromServer(be);
            // Unlike construction, the resource refresh happens here on a successful response
            // rather than in OnBeforeDispatchConfirmSignal.
            this.ResourcesChangedProxySignal.Dispatch();
        }

        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandNetwork.DataNetworkCommandType.StartBuildingUpgrade;
        }

        protected override RequestStartBuildingUpgradeNetwork ServerRequestParams()
        {
            // buildingEntity is assigned only in ValidateAction, so this must follow a validation
            // that got past the entity lookup.
            return new RequestStartBuildingUpgradeNetwork
            {
                SlotId = buildingEntity.SlotId,
                Instant = this.Params.IsInstant
            };
        }

        protected override bool ValidateAction(ref CommandStatusEnum requestStatus)
        {
            if (this.Params.ItemId.EntityToken == null)
            {
                GGLog.LogWarning("No item id provided, can't upgrade.", LogMessageType.GameLogic);
                requestStatus = CommandStatusEnum.InvalidParameters;
                return false;
            }

            // The token may resolve to any game entity. The `as` cast makes a non-building entity
            // null, and that is rejected the same way as an unknown token.
            this.buildingEntity = this.GameEntityService.GetGameEntity(this.Params.ItemId.EntityToken) as BuildingEntity;
            if (this.buildingEntity == null)
            {
                GGLog.LogWarning("Provided id '" + this.Params.ItemId + "' is not from building entity, can't upgrade.", LogMessageType.GameLogic);
                requestStatus = CommandStatusEnum.InvalidParameters;
                return false;
            }

            var player = GameEntityService.GetOwnPlayer();
            this.slot = this.PlayerBaseService.GetSlotByID(buildingEntity.SlotId);
            if (player == null || this.slot == null)
            {
                requestStatus = CommandStatusEnum.InvalidParameters;
                return false;
            }

            // A building already at its top level has no next level and is reported as
            // InvalidParameters.
            var newBuildingLevel = StaticDataService.GetNextBuildingLevel(this.buildingEntity.BuildingLevelId);
            if (newBuildingLevel == null)
            {
                requestStatus = CommandStatusEnum.InvalidParameters;
                return false;
            }

            // Here the ongoing-construction check runs before the player level check, the reverse
            // of the construction command. When both fail, HasOngoingConstruction is the status
            // returned.
            var slotUnderConst = PlayerBaseService.GetSlotUnderConstruction();
            if (slotUnderConst != null)
            {
                requestStatus = CommandStatusEnum.HasOngoingConstruction;
                return false;
            }

            int level = player.GetCurrentLevel();
            // The required player level and the costs come from the next level's id, not from the
            // building's current level.
            int requiredLevel = StaticDataService.GetRequiredPlayerLevel(newBuildingLevel.Id);
            if (level < requiredLevel)
            {
                requestStatus = CommandStatusEnum.PlayerLevelTooLow;
                return false;
            }

            if (!CostValidator.CheckCostsForBuilding(newBuildingLevel.Id, Params.IsInstant, out costs))
            {
                // The costs list from the validator decides the status. An insufficient entry with
                // ResourceId 101000001 gives NotEnoughHardCurrency, and any other shortfall gives
                // NotEnoughResources.
                if (costs.Find(cost => cost.ResourceId == 101000001 && !cost.IsSufficient) != null)
                {
                    requestStatus = CommandStatusEnum.NotEnoughHardCurrency;
                }
                else
                {
                    requestStatus = CommandStatusEnum.NotEnoughResources;
                }
                return false;
            }

            return true;
        }
    }
}
