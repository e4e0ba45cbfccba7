/*
 * Decides whether tapping a resource building should collect its stock or let the normal flow
 * continue. The building must not be under construction and must hold at least a configured
 * fraction of its limit. The player's matching resource is then compared with its storage
 * capacity. When there is room, a collect request for the building's slot is dispatched and the
 * confirmation carries false; otherwise the confirmation carries true. If no building model is
 * found, neither signal is dispatched.
 */
using System;
using com.elroria.actionRTS.contexts.basemanagement.controller.signals;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.model.playerBase;
using com.elroria.actionRTS.contexts.main.view.signals.server;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.entities;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.basemanagement.controller.commands
{
    public class CheckResourceCommand : Command
    {
        #region Injects

        [Inject] public ServerEntityKey ResourceBuildingId { get; set; }
        [Inject] public IPlayerBaseService PlayerBaseService { get; set; }
        [Inject] public IStaticDataService StaticDataService { get; set; }
        [Inject] public IGameEntityService GameEntityService { get; set; }
        [Inject] public CollectResourcesSignal CollectResourcesSignal { get; set; }
        [Inject] public CheckResourceConfirmSignal CheckResourceConfirmSignal { get; set; }

        #endregion

        #region Constructors
        public CheckResourceCommand() { }
        #endregion

        #region Public
        public override void Execute()
        {
            IPlayerBaseBuildingModel buildingModel = PlayerBaseService.GetBuildingModel(ResourceBuildingId);
            if (buildingModel == null)
                return;

            bool continueFlow = true;
            // Fraction of the building's limit that must be reached before collecting; with a
            // limit of 999 and a fraction of 0.5 the threshold is (Int32)499.5, which is 499.
            double collectPercentage = StaticDataService.GetPropertyVo(101006006).DefaultValue;
            if (buildingModel.Construction == null && buildingModel.ResourceAmount >= (Int32)(buildingModel.ResourceLimit * collectPercentage))
            {
                PlayerEntity playerEntity = GameEntityService.GetOwnPlayer();
                long currentSteel = playerEntity.GetSteel();
                long currentSteelStorageCapacity = playerEntity.GetSteelStorageCapicity();
                // Steel values are the default, and this resource id switches the room check to
                // fuel amount and fuel capacity.
                if (buildingModel.ResourceId == 101000002)
                {
                    currentSteel = playerEntity.GetFuel();
                    currentSteelStorageCapacity = playerEntity.GetFuelStorageCapacity();
                }

                // Strictly below capacity is required, so a full store lets the flow continue
                // without collecting.
                if (currentSteel < currentSteelStorageCapacity)
                {
                    continueFlow = false;
                    CollectResourcesSignal.Dispatch(buildingModel.SlotId);
                }
            }

            CheckResourceConfirmSignal.Dispatch(continueFlow);
        }
        #endregion
    }
}
