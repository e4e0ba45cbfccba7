/*
 * Asks the server to finish a building's construction at one slot, either normally or instantly,
 * and applies the building, and any unit it contains, that the server returns. ValidateAction
 * fills a shared confirmation object with the slot and with a cost or failure status.
 * HandleResponse applies server data and records the final status in a field. The confirmation is
 * only dispatched later, from HandleUpdatesFinished, because this command selects the PostProcess
 * strategy for entity updates, so listeners see state after those updates.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.entities;
using com.elroria.ggLog;
using com.elroria.network.enums;
using com.elroria.network.messageHandling.controller.commands;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Base;
using Gen.Com.Elroria.Rts.Commands.Requests.Base;
using strange.extensions.command.impl;
using Gen.Com.Elroria.Warlands.Protocol.Data;
using com.elroria.actionRTS.contexts.main.controller.enums;

namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
    public class FinishBuildingConstructionCommand : AServerActionCommand<RequestFinishBuildingConstructionNetwork, ResponseFinishBuildingConstructionNetwork>
    {
        [Inject]
        public FinishBuildingConstructionVO Params { get; set; }

        [Inject]
        public FinishBuildingConstructionConfirmSignal ConfirmSignal { get; set; }

        [Inject]
        public IPlayerBaseService PlayerBaseService { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        [Inject]
        public ICostValidatorService CostValidatorService { get; set; }

        /// <summary>
        /// This strategy moves the confirm dispatch out of HandleResponse and into
        /// HandleUpdatesFinished.
        /// </summary>
        protected override EntityUpdatesHandlingStrategy EntityUpdatesHandlingStrategy { get { return EntityUpdatesHandlingStrategy.PostProcess; } }


        /// <summary>
        /// This field carries the status decided in HandleResponse over to HandleUpdatesFinished,
        /// where it is dispatched.
        /// </summary>
        private ServerActionCommandStatus _status;
        /// <summary>
        /// The object is filled in across validation and response handling. A Status of None means
        /// nothing has gone wrong or been decided yet.
        /// </summary>
        private FinishBuildingConstructionConfirmVO _confirmVo = new FinishBuildingConstructionConfirmVO();

        public override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandNetwork.DataNetworkCommandType.FinishBuildingConstruction;
        }

        public override RequestFinishBuildingConstructionNetwork ServerRequestParams()
        {
            return new RequestFinishBuildingConstructionNetwork
            {
                SlotId = Params.SlotID,
                Instant = Params.IsInstant
            };
        }

        public override bool ValidateAction()
        {
            // The slot is stored on the confirmation so listeners receive it whatever the outcome.
            _confirmVo.Slot = PlayerBaseService.GetSlotByID(Params.SlotID);
            // A slot, a building and a running construction are all required; if any of them is
            // missing, the result is InvalidParameters.
            if (_confirmVo.Slot != null && _confirmVo.Slot.Building != null && _confirmVo.Slot.Building.Construction != null)
            {
                if (Params.IsInstant)
                {
                    // The threshold is the static constant under that id, with a default of 0. If
                    // it were 30, a construction with 20 seconds left would skip the cost check
                    // entirely.
                    int minSkipWaitingTime = StaticDataService.GetIntConstant(101006003, 0);
                    if (_confirmVo.Slot.Building.Construction.SecondsToFinish > minSkipWaitingTime)
                    {
                        // The out argument writes the computed cost into the confirmation, so
                        // listeners can show it when the check fails.
                        if (!CostValidatorService.CheckCostsForSkippingConstruction(_confirmVo.Slot.Building.Construction.SecondsToFinish, out _confirmVo.Cost))
                        {
                            _confirmVo.Status = CommandStatusEnum.NotEnoughHardCurrency;
                        }
                    }
                }
            }
            else
            {
                _confirmVo.Status = CommandStatusEnum.InvalidParameters;
            }

            // Only a Status still at None passes. Non-instant requests for a valid slot therefore
            // always pass without any cost check.
            return _confirmVo.Status == CommandStatusEnum.None;
        }

        public override void HandleResponse(ServerActionCommandStatus status, ResponseFinishBuildingConstructionNetwork message)
        {
            if (status == ServerActionCommandStatus.OK)
            {
                if (message != null && message.StatusCode.Value == DataBaseEnum.EnResponseStatusCode.ResponseOK)
                {
                    // A status that validation already set is preserved; only None is promoted to
                    // Success.
                    if (_confirmVo.Status == CommandStatusEnum.None)
                        _confirmVo.Status = CommandStatusEnum.Success;

                    // The building returned by the update is the object that receives the unit and
                    // is synced into the slot model.
                    BuildingEntity newBuilding = GameEntityService.UpdatePlayerBaseBuilding(message.Building);
                    if (message.Unit != null)
                    {
                        // The unit's entity update is picked from the response by matching its
                        // token against the unit's BuffSystemToken.
                        DataEntityUpdateNetwork unitEntityUpdate = message.EntityUpdates.Find(entity => entity.EntityToken.Equals(message.Unit.BuffSystemToken));
                        newBuilding.Unit = GameEntityService.CreateUnit(message.Unit, unitEntityUpdate);
                    }

                    // The slot model is synced from the updated building only on a successful
                    // response.
                    PlayerBaseService.SyncSlotModelFromServer(newBuilding);
                }
                else
                {
                    // A missing response or a non-OK code downgrades an OK transport status to
                    // NotValid and marks the confirmation Failed.
                    status = ServerActionCommandStatus.NotValid;
                    if (_confirmVo.Status == CommandStatusEnum.None)
                        _confirmVo.Status = CommandStatusEnum.Failed;
                }
            }

            // The status is only stored here; it is dispatched once entity updates have finished.
            _status = status;
            GGLog.Log("OnFinishBuildingConstructionConfirm: " + _confirmVo.Status + "\n" +
            " SlotdId: " + Params.SlotID + " BuildingLevelID: " + Params.BuildingLevelID + " IsInstant: " + Params.IsInstant, LogMessageType.ServerSync);
        }

        protected override void HandleUpdatesFinished(List<DataEntityUpdateNetwork> entityUpdates)
        {
            // The dispatch happens here, after entity updates, as the PostProcess strategy
            // requires.
            ConfirmSignal.Dispatch(_status, _confirmVo);
        }
    }
}
