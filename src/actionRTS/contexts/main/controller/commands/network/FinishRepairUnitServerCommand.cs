/*
 * Validates and sends a request to finish a unit's repair, optionally instantly, then turns the
 * server reply into a FinishRepairUnitConfirmVO and a confirm signal. ValidateAction looks up the
 * own player and the unit by the injected key and rejects missing entities. It also checks that
 * hard currency covers the skip cost, and every rejection writes its reason into the shared
 * _confirmVo. ServerRequestParams builds the request from the same injected Params. HandleResponse
 * later puts the unit model into that same _confirmVo, may downgrade a successful transport status
 * to a validation error, and dispatches the confirm signal with the final status.
 */
using System;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.vos;

using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.contexts.main.view.signals;
using com.elroria.ggLog;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Requests.Unit;
using Gen.Com.Elroria.Rts.Commands.Response.Unit;
using Gen.Com.Elroria.Warlands.Protocol.Data;
using com.elroria.network.enums;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
    public class FinishRepairUnitServerCommand : SyncServerCommand<RequestFinishRepairUnitNetwork, ResponseFinishRepairUnitNetwork>
    {
        /// <summary>
        /// Resource id written on the cost entry that reports missing hard currency; this is the
        /// only kind of cost entry added here.
        /// </summary>
        private const int HardCurrencyResourceId = 101000001;

        /// <summary>
        /// Shared by ValidateAction and HandleResponse: a status set during validation survives
        /// into the response, because HandleResponse only overwrites the status while it is still
        /// None.
        /// </summary>
        private FinishRepairUnitConfirmVO _confirmVo = new FinishRepairUnitConfirmVO();

        [Inject]
        public FinishRepairUnitVO Params { get; set; }

        [Inject]
        public FinishRepairUnitConfirmSignal ConfirmSignal { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public IPlayerBaseService PlayerBaseService { get; set; }

        [Inject]
        public IFormulaService FormulaService { get; set; }

        [Inject]
        public ResourcesChangedProxySignal ResourcesChangedProxySignal { get; set; }

        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandNetwork.DataNetworkCommandType.FinishRepairUnit;
        }

        protected override RequestFinishRepairUnitNetwork ServerRequestParams()
        {
            return new RequestFinishRepairUnitNetwork
            {
                UnitId = Params.UnitEntityKey.EntityToken.ElementId,
                Instant = Params.IsInstant
            };
        }

        protected override bool ValidateAction()
        {
            _confirmVo.ModelUniqueId = Params.UnitEntityKey;

            var playerEntity = GameEntityService.GetOwnPlayer();
            var unitEntity = GameEntityService.GetGameEntity(Params.UnitEntityKey.EntityToken) as UnitEntity;

            if (playerEntity == null || unitEntity == null)
            {
                _confirmVo.Status = CommandStatusEnum.InvalidParameters;
                return false;
            }

            // True when the unit is repairing and its remaining seconds are zero or less, that is,
            // when the repair timer has run out.
            var canInstantRepair = unitEntity.IsRepairing && unitEntity.RepairSecondsToFinish <= 0;

            // The check passes if either the timer has run out or the caller asked for an instant
            // finish; a non-instant request on a unit that is still counting down is rejected as
            // invalid parameters.
            if (!canInstantRepair && !Params.IsInstant)
            {
                _confirmVo.Status = CommandStatusEnum.InvalidParameters;
                return false;
            }

            // The cost is computed from the remaining seconds in both passing cases and then
            // compared with the player's hard currency.
            var skipWaitingTimeCost = FormulaService.CalculateSkipWaitingTimeCost(unitEntity.RepairSecondsToFinish);

            if (skipWaitingTimeCost > playerEntity.GetHardCurrency())
            {
                // Records the shortfall, e.g. a cost of 50 against 30 owned gives MissingAmount
                // 20, so the confirm listener receives the size of the gap.
                _confirmVo.Costs.Add(new CostInfoPropertiesVO()
                {
                    Value = skipWaitingTimeCost,
                    ResourceId = HardCurrencyResourceId,
                    MissingAmount = skipWaitingTimeCost - playerEntity.GetHardCurrency()
                });

                _confirmVo.Status = CommandStatusEnum.NotEnoughHardCurrency;
                return false;
            }

            // Each rejection above returns early, so this is true only if no status has been set
            // on _confirmVo.
            return _confirmVo.Status == CommandStatusEnum.None;
        }

        protected override void HandleResponse(ServerCommandStatus status, ResponseFinishRepairUnitNetwork message)
        {
            if (status == ServerCommandStatus.Success)
            {
                // The model is read by the requested key first, so it is set even when the reply
                // carries no unit update.
                _confirmVo.UnitModel = PlayerBaseService.GetUnitModel(Params.UnitEntityKey);
                if (message != null)
                {
                    // A reply with a non-SUCCESS status code downgrades the local status to
                    // ValidationError, which skips the success branch below and is what the
                    // confirm listener receives; the unit update that follows is still applied.
                    if (message.StatusCode.Value != DataStatusCodeNetwork.DataStatusCodeType.SUCCESS)
                    {
                        status = ServerCommandStatus.ValidationError;
                    }

                    if (message.UnitEntity != null)
                    {
                        var unitEntity = GameEntityService.UpdateUnit(message.UnitEntity);

                        if (unitEntity != null)
                        {
                            var entityKey = new ServerEntityKey(unitEntity.GameEntityToken, unitEntity.ParentEntityToken);
                            // If the server updated a unit whose key differs from the requested
                            // one, the confirm VO carries that unit's model instead and a warning
                            // is logged.
                            if (!Params.UnitEntityKey.Equals(entityKey))
                            {
                                _confirmVo.UnitModel = PlayerBaseService.GetUnitModel(entityKey);
                                GGLog.LogWarning("Server sent a different unit entity update than expected", LogMessageType.ServerSync);
                            }
                        }
                    }
                }
            }

            // Only a success in both transport and reply status code marks the VO Success and
            // announces changed resources.
            if (status == ServerCommandStatus.Success)
            {
                if (_confirmVo.Status == CommandStatusEnum.None)
                {
                    _confirmVo.Status = CommandStatusEnum.Success;
                }

                ResourcesChangedProxySignal.Dispatch();
            }
            else if (_confirmVo.Status == CommandStatusEnum.None)
            {
                // Any other outcome marks the VO Failed, unless validation already stored a more
                // specific status.
                _confirmVo.Status = CommandStatusEnum.Failed;
            }

            GGLog.Log("OnFinishRepairUnitConfirm: " + status + " | UnitId: " + Params.UnitEntityKey.EntityToken.ElementId + " | IsInstant: " + Params.IsInstant, LogMessageType.ServerSync);
            // The dispatched status is the local, possibly downgraded value, not the one passed
            // in.
            ConfirmSignal.Dispatch(status, _confirmVo);
        }
    }
}
