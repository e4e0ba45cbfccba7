/*
 * Asks the server to finish a unit's repair, either because the repair time has run out or by
 * paying hard currency to skip the wait. The unit is identified by the injected ServerEntityKey.
 * ValidateAction checks that the player and unit exist, rejects non-instant requests whose repair
 * is not yet done, and records any hard-currency shortfall as a cost entry. HandleResponse applies
 * the unit entity the server returns, even when the server status code is not OK. It then maps the
 * final status to Success or Failed unless validation already chose a status, and dispatches the
 * confirmation.
 */
using System;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.entities;
using com.elroria.ggLog;
using com.elroria.network.enums;
using com.elroria.network.messageHandling.controller.commands;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Requests.Unit;
using strange.extensions.command.impl;
using Gen.Com.Elroria.Rts.Commands.Response.Unit;

namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
    public class FinishRepairUnitCommand : AServerActionCommand<RequestFinishRepairUnitNetwork, ResponseFinishRepairUnitNetwork>
    {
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

        /// <summary>
        /// The confirmation collects the unit key, any costs and a Status, where None means nothing
        /// has been decided yet.
        /// </summary>
        private FinishRepairUnitConfirmVO _confirmVo = new FinishRepairUnitConfirmVO();

        public override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandNetwork.DataNetworkCommandType.FinishRepairUnit;
        }

        public override RequestFinishRepairUnitNetwork ServerRequestParams()
        {
            return new RequestFinishRepairUnitNetwork
            {
                UnitId = Params.UnitEntityKey.EntityToken.ElementId,
                Instant = Params.IsInstant
            };
        }

        public override bool ValidateAction()
        {
            // The key is recorded first, so even a failed validation reports which unit it
            // concerned.
            _confirmVo.ModelUniqueId = Params.UnitEntityKey;

            PlayerEntity playerEntity = GameEntityService.GetOwnPlayer();
            UnitEntity unitEntity = GameEntityService.GetGameEntity(Params.UnitEntityKey.EntityToken) as UnitEntity;
            if (playerEntity == null || unitEntity == null)
            {
                _confirmVo.Status = CommandStatusEnum.InvalidParameters;
            }
            else
            {
                // The repair counts as done only while the unit is repairing and no seconds
                // remain. A non-instant request is valid only in that case, while an instant
                // request is allowed through this check either way.
                bool alreadyDone = unitEntity.IsRepairing && unitEntity.RepairSecondsToFinish <= 0;
                if (!alreadyDone && !Params.IsInstant)
                {
                    _confirmVo.Status = CommandStatusEnum.InvalidParameters;
                }
                else
                {
                    // The skip cost comes from the remaining repair seconds. If it is 50 and the
                    // player holds 30 hard currency, a cost of 50 with 20 missing is recorded and
                    // validation fails.
                    int skipCost = FormulaService.CalculateSkipWaitingTimeCost(unitEntity.RepairSecondsToFinish);
                    if (skipCost > playerEntity.GetHardCurrency())
                    {
                        _confirmVo.Costs.Add(new CostInfoPropertiesVO
                        {
                            Value = skipCost,
                            ResourceId = 101000001,
                            MissingAmount = skipCost - playerEntity.GetHardCurrency()
                        });

                        _confirmVo.Status = CommandStatusEnum.NotEnoughHardCurrency;
                    }
                }
            }

            return _confirmVo.Status == CommandStatusEnum.None;
        }

        public override void HandleResponse(ServerActionCommandStatus status, ResponseFinishRepairUnitNetwork message)
        {
            if (status == ServerActionCommandStatus.OK)
            {
                // The model is first looked up by the requested key and only replaced if the
                // server reports a different unit.
                _confirmVo.UnitModel = PlayerBaseService.GetUnitModel(Params.UnitEntityKey);
                if (message != null)
                {
                    // A non-OK server code marks the call NotValid, but any unit entity included
                    // in the response is still applied below.
                    if (message.StatusCode.Value != DataBaseEnum.EnResponseStatusCode.ResponseOK)
                    {
                        status = ServerActionCommandStatus.NotValid;
                    }

                    if (message.UnitEntity != null)
                    {
                        UnitEntity unitEntity = GameEntityService.UpdateUnit(message.UnitEntity);
                        if (unitEntity != null)
                        {
                            ServerEntityKey unitEntityKey = new ServerEntityKey(unitEntity.GameEntityToken, unitEntity.ParentEntityToken);
                            // If the server updated a different unit than the one requested, the
                            // confirmation switches to that unit's model and a warning is logged.
                            if (!Params.UnitEntityKey.Equals(unitEntityKey))
                            {
                                _confirmVo.UnitModel = PlayerBaseService.GetUnitModel(unitEntityKey);
                                GGLog.LogWarning("Server sent a different unit entity update than expected", LogMessageType.ServerSync);
                            }
                        }
                    }
                }
            }

            // The final mapping is OK to Success and anything else to Failed, but never over a
            // status that validation already set.
            if (status == ServerActionCommandStatus.OK)
            {
                if (_confirmVo.Status == CommandStatusEnum.None)
                    _confirmVo.Status = CommandStatusEnum.Success;
            }
            else
            {
                if (_confirmVo.Status == CommandStatusEnum.None)
                    _confirmVo.Status = CommandStatusEnum.Failed;
            }

            GGLog.Log("OnFinishRepairUnitConfirm: " + status + " | UnitId: " + Params.UnitEntityKey.EntityToken.ElementId + " | IsInstant: " + Params.IsInstant, LogMessageType.ServerSync);
            // The confirmation is dispatched on every path with the possibly downgraded status.
            ConfirmSignal.Dispatch(status, _confirmVo);
        }
    }
}
