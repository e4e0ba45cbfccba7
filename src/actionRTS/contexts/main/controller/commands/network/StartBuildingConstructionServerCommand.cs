/*
 * Validates and sends a request to construct a new building in a base slot, optionally as an
 * instant build, then turns the server's answer into local building, and possibly unit, entities.
 * ValidateAction resolves the player, the building level and the target slot. It checks player
 * level, the building count limit, any ongoing construction and costs, in that order. The first
 * failing check sets the status and stops. The slot and cost list it finds are cached in fields
 * and copied into the confirm VO before the confirm signal is sent. OnSuccessfulResponse creates
 * the entities and then points the confirm VO at the slot model re-read after syncing.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.main.controller.enums;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model.playerBase;
using com.elroria.actionRTS.contexts.main.view.signals;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.utils.helpers;
using com.elroria.ggLog;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Base;
using Gen.Com.Elroria.Rts.Commands.Requests.Base;
using Gen.Com.Elroria.Rts.Entities.Unit;
using Gen.Com.Elroria.Warlands.Protocol.Data;
using com.elroria.actionRTS.dao;

namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
    public class StartBuildingConstructionServerCommand : ConfirmActionSyncServerCommand<RequestStartBuildingConstructionNetwork, ResponseStartBuildingConstructionNetwork, StartBuildingConstructionConfirmSignal, StartBuildingConstructionConfirmVO>
    {
        [Inject]
        public StartBuildingConstructionVO Params { get; set; }

        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        [Inject]
        public IFormulaService FormulaService { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public ICostValidatorService CostValidator { get; set; }

        [Inject]
        public IPlayerBaseService PlayerBaseService { get; set; }

        [Inject]
        public ResourcesChangedProxySignal ResourcesChangedProxySignal { get; set; }

        [Inject]
        public IUnitDAO UnitDAO { get; set; }

        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandNetwork.DataNetworkCommandType.StartBuildingConstruction;
        }

        protected override RequestStartBuildingConstructionNetwork ServerRequestParams()
        {
            // The request names the building by its BuildingId taken from static data, not by the
            // level id the caller supplied.
            IBuildinglevelItemNodeVO buildingLevel = StaticDataService.GetBuildingLevel(Params.BuildingLevelID);
            return new RequestStartBuildingConstructionNetwork
            {
                BuildingXmlId = buildingLevel.BuildingId,
                SlotId = Params.SlotID,
                Instant = Params.IsInstant
            };
        }

        /// <summary>
        /// Selects the PostProcess way of handling entity updates for the base command.
        /// </summary>
        protected override EntityUpdatesHandlingStrategy EntityUpdatesHandlingStrategy { get { return EntityUpdatesHandlingStrategy.PostProcess; } }

        /// <summary>
        /// Both fields are filled by ValidateAction and read later by
        /// OnBeforeDispatchConfirmSignal. After a failed lookup, slot may be null, and costs stays
        /// unset if validation stops before the cost check.
        /// </summary>
        private IPlayerBaseSlotModel slot;
        private List<CostInfoPropertiesVO> costs;

        protected override bool ValidateAction(ref CommandStatusEnum requestStatus)
        {
            var player = GameEntityService.GetOwnPlayer();
            var buildingLevel = StaticDataService.GetBuildingLevel(Params.BuildingLevelID);
            this.slot = PlayerBaseService.GetSlotByID(Params.SlotID);

            // Any missing lookup is reported as InvalidParameters before the checks that depend on
            // it are reached.
            if (buildingLevel == null || player == null || this.slot == null)
            {
                requestStatus = CommandStatusEnum.InvalidParameters;
                return false;
            }

            int level = player.GetCurrentLevel();
            int requiredLevel = StaticDataService.GetRequiredPlayerLevel(Params.BuildingLevelID);
            if (level < requiredLevel)
            {
                requestStatus = CommandStatusEnum.PlayerLevelTooLow;
                return false;
            }

            // The limit is counted per BuildingId across the whole base. For example, a maximum of
            // 2 with 2 already placed yields MaxBuildingCountReached.
            int max = StaticDataService.GetBuildingMaxCount(buildingLevel.BuildingId);
            int now = PlayerBaseService.GetBuildingCount(buildingLevel.BuildingId);
            if (now >= max)
            {
                requestStatus = CommandStatusEnum.MaxBuildingCountReached;
                return false;
            }

            // Only one slot may be under construction at a time, whatever building it holds.
            IPlayerBaseSlotModel slotUnderConst = PlayerBaseService.GetSlotUnderConstruction();
            if (slotUnderConst != null)
            {
                requestStatus = CommandStatusEnum.HasOngoingConstruction;
                return false;
            }

            // The validator fills costs even when it reports failure, and that list decides the
            // status. An insufficient entry with ResourceId 101000001 gives NotEnoughHardCurrency,
            // and any other shortfall gives NotEnoughResources.
            if (!CostValidator.CheckCostsForBuilding(Params.BuildingLevelID, Params.IsInstant, out costs))
            {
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

        protected override void OnBeforeDispatchConfirmSignal(CommandStatusEnum requestStatus, StartBuildingConstructionConfirmVO confirmVo)
        {
            confirmVo.IsInstant = Params.IsInstant;
            confirmVo.Slot = this.slot;
            confirmVo.Costs = this.costs;
            // Resources are refreshed only on Success. A rejected request leaves the displayed
            // balances untouched.
            if (requestStatus == CommandStatusEnum.Success)
            {
                this.ResourcesChangedProxySignal.Dispatch();
            }
        }

        protected override void OnSuccessfulResponse(ResponseStartBuildingConstructionNetwork message, StartBuildingConstructionConfirmVO confirmVo)
        {
            BuildingEntity be = GameEntityService.CreatePlayerBaseBuilding(message.Building, message.BuildingInventoryAndBuffs);
            if (message.Unit != null)
            {
                // A building that comes with a unit also gets the entity update whose token
                // matches the unit's buff system token. List.Find returns null when none matches,
                // and that null is passed to CreateUnit.
                DataEntityUpdateNetwork buff = message.EntityUpdates.Find((entity) => entity.EntityToken.Equals(message.Unit.BuffSystemToken));
                be.Unit = GameEntityService.CreateUnit(message.Unit, buff);

                // Stores the unit's current balancing level as the last seen one, so a freshly
                // built unit starts with that level already recorded.
                int currentUnitLevel = StaticDataService.GetUnitLevel(be.Unit.BalancingLevelID).Level;
                UnitDAO.SaveLastSeenUnitLevelUp(be.Unit, currentUnitLevel);
            }
            PlayerBaseService.SyncSlotModelFromServer(be);
            // The slot cached during validation is replaced by the model read after
            // SyncSlotModelFromServer, so the confirm VO reflects the server's state.
            confirmVo.Slot = this.PlayerBaseService.GetSlotByID(be.SlotId);
        }
    }
}
