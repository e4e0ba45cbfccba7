/*
 * Finishes a defense building upgrade that is already running, optionally at once, by sending a
 * server request. The request goes out only after a local check that the building exists, sits in
 * the current layout, is upgrading, and that its remaining time can be paid for. ValidateAction
 * looks the building up by ItemUniqueId, works out the remaining seconds and keeps the resulting
 * costs in a field; OnBeforeDispatchConfirmSignal copies them into the confirm VO.
 * ServerRequestParams sends the building's element id and the instant flag. On success the
 * returned building is written back through GameEntityService, finished in the defense layout, and
 * the VO is filled with the item, the layout and the storage items.
 */
using com.elroria.actionRTS.contexts.defense.controller.signals;
using com.elroria.actionRTS.contexts.defense.vos;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.entities;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using static Gen.Com.Elroria.Rts.Commands.Data.DataNetworkCommandNetwork;
using static Gen.Com.Elroria.Rts.Commands.Data.DataStatusCodeNetwork;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Base;
using Gen.Com.Elroria.Rts.Commands.Requests.Base;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.defense.controller.commands.network
{
    public class FinishItemUpgradeServerCommand : ConfirmActionSyncServerCommand<RequestFinishDefenseBuildingUpgradeNetwork, ResponseFinishDefenseBuildingUpgradeNetwork, FinishItemUpgradeConfirmSignal, FinishItemUpgradeConfirmVO>
    {
        [Inject]
        public ServerEntityKey ItemUniqueId { get; set; }

        [Inject]
        public Boolean InstantFinish { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public IDefenseService DefenseService { get; set; }

        [Inject]
        public ICostValidatorService CostValidator { get; set; }

        /// <summary>
        /// Costs produced by the cost check in ValidateAction and handed to the confirm VO; this
        /// stays null if validation stopped before that check.
        /// </summary>
        private List<CostInfoPropertiesVO> costs;

        protected override DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandType.FinishDefenseBuildingUpgrade;
        }

        protected override RequestFinishDefenseBuildingUpgradeNetwork ServerRequestParams()
        {
            BuildingEntity buildingEntity = GameEntityService.GetGameEntity(ItemUniqueId.EntityToken) as BuildingEntity;

            // When the token does not resolve to a BuildingEntity, the request still goes out with
            // BuildingId 0.
            return new RequestFinishDefenseBuildingUpgradeNetwork
                {
                    BuildingId = buildingEntity != null ? buildingEntity.GameEntityToken.ElementId : 0,
                    Instant = InstantFinish
                };
        }

        protected override bool ValidateAction(ref CommandStatusEnum requestStatus)
        {
            PlayerEntity ownPlayer = GameEntityService.GetOwnPlayer();
            BuildingEntity buildingEntity = GameEntityService.GetGameEntity(ItemUniqueId.EntityToken) as BuildingEntity;

            if (ownPlayer == null || buildingEntity == null)
            {
                requestStatus = CommandStatusEnum.InvalidBuilding;
                return false;
            }

            // A building that exists as an entity but is not placed in the current layout is
            // rejected with the same InvalidBuilding status.
            IVisualComponent visualComponent = DefenseService.GetItemFromCurrentLayout(ItemUniqueId);
            if (visualComponent == null)
            {
                requestStatus = CommandStatusEnum.InvalidBuilding;
                return false;
            }

            if (buildingEntity.ConstructionState != PlayerBaseConstructionState.Upgrading)
            {
                requestStatus = CommandStatusEnum.ItemNotUnderConstruction;
                return false;
            }

            // This is the remaining build time on the Time.realtimeSinceStartup clock, floored at
            // zero: a finish time of 1500 with the clock at 1200 gives 300 seconds, and a finish
            // time already passed gives 0.
            float buildingTimeReductionInSeconds = Mathf.Max(0, buildingEntity.FinishingTimeInFuture - Time.realtimeSinceStartup);
            if (!CostValidator.CheckCostsForSkippingConstruction(buildingTimeReductionInSeconds, out costs))
            {
                // If any insufficient cost carries this one resource id, the failure is reported
                // as NotEnoughHardCurrency; every other shortfall is NotEnoughResources.
                CostInfoPropertiesVO insufficientVO = costs.Find(cost => !cost.IsSufficient && cost.ResourceId == 101000001);

                requestStatus = insufficientVO != null ? CommandStatusEnum.NotEnoughHardCurrency : CommandStatusEnum.NotEnoughResources;
                return false;
            }

            return true;
        }

        protected override void OnBeforeDispatchConfirmSignal(CommandStatusEnum requestStatus, FinishItemUpgradeConfirmVO confirmVo)
        {
            confirmVo.Costs = costs;
        }

        protected override void OnSuccessfulResponse(ResponseFinishDefenseBuildingUpgradeNetwork message, FinishItemUpgradeConfirmVO confirmVo)
        {
            BuildingEntity buildingEntity = GameEntityService.UpdateDefenseBuilding(message.Building);

            // The layout is searched with a key rebuilt from the updated entity's tokens, not with
            // the injected ItemUniqueId.
            ServerEntityKey newServerEntityKey = new ServerEntityKey(buildingEntity.GameEntityToken, buildingEntity.ParentEntityToken);

            IVisualComponent itemInLayout = DefenseService.GetItemFromCurrentLayout(newServerEntityKey);

            // The item is finished before the layout and storage items are read into the VO, so
            // the VO reflects the finished state.
            DefenseService.FinishUpgradeItem(itemInLayout);

            confirmVo.UpgradingItem = itemInLayout;
            confirmVo.MapModel = DefenseService.GetCurrentLayout();
            confirmVo.StorageItems = DefenseService.GetDefenseStorageItems();
        }

        protected override CommandStatusEnum MapServerError(DataStatusCodeType dataStatusCodeType)
        {
            // BUILDING_NOT_PLACED and INVALID_DEFENSE_BUILDING both become InvalidBuilding, and
            // any code not listed becomes Failed.
            switch (dataStatusCodeType)
            {
                case DataStatusCodeType.INVALID_DEFENSE_BASE:
                    return CommandStatusEnum.InvalidDefenseBase;
                case DataStatusCodeType.INVALID_DEFENSE_BUILDING:
                    return CommandStatusEnum.InvalidBuilding;
                case DataStatusCodeType.BUILDING_NOT_PLACED:
                    return CommandStatusEnum.InvalidBuilding;
                case DataStatusCodeType.BUILDING_NOT_UNDER_CONSTRUCTION:
                    return CommandStatusEnum.ItemNotUnderConstruction;
                default:
                    return CommandStatusEnum.Failed;
            }
        }
    }
}
