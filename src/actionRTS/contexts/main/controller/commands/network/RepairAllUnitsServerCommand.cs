/*
 * Checks whether the player can afford to repair every unit in the base with hard currency, sends
 * the repair-all request, applies the returned unit updates and reports the outcome through
 * RepairAllUnitsConfirmSignal. ValidateAction builds a per-unit repair snapshot with
 * GetUnitRepairInfo and adds up the instant cost of each damaged unit. It compares that total with
 * the player's hard currency. One confirm VO is shared by validation and response handling, so a
 * status set during validation is kept rather than overwritten. HandleResponse pushes each
 * returned unit into the entity service and then collects the matching base unit models for the
 * confirm VO.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.view.signals;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.utils.helpers;
using com.elroria.ggLog;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Unit;
using Gen.Com.Elroria.Rts.Commands.Requests.Unit;
using Gen.Com.Elroria.Rts.Entities.Unit;
using Gen.Com.Elroria.Warlands.Protocol.Model;

namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
    public class RepairAllUnitsServerCommand : SyncServerCommand<RequestRepairAllUnitsNetwork, ResponseRepairAllUnitsNetwork>
    {
        [Inject]
        public RepairAllUnitsConfirmSignal ConfirmSignal { get; set; }

        [Inject]
        public IFormulaService FormulaService { get; set; }

        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public IPlayerBaseService PlayerBaseService { get; set; }

        [Inject]
        public ResourcesChangedProxySignal ResourcesChangedProxySignal { get; set; }

        /// <summary>
        /// Created once per command instance and written by both ValidateAction and HandleResponse.
        /// Validation sets a failing Status, and HandleResponse changes Status only while it is
        /// still None, so a validation failure on this instance survives into the dispatched
        /// confirm VO.
        /// </summary>
        private RepairAllUnitsConfirmVO _confirmVo = new RepairAllUnitsConfirmVO();

        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandNetwork.DataNetworkCommandType.RepairAllUnits;
        }

        protected override RequestRepairAllUnitsNetwork ServerRequestParams()
        {
            return new RequestRepairAllUnitsNetwork();
        }

        protected override bool ValidateAction()
        {
            // An empty list counts as invalid parameters, not as a free repair. The list is empty
            // when there are no unit models or when none of them has static level data.
            List<UnitRepairInfoPropertiesVO> unitRepairInfos = GetUnitRepairInfo();

            if (unitRepairInfos != null && unitRepairInfos.Count > 0)
            {
                long totalCost = 0;
                for (int i = 0; i < unitRepairInfos.Count; i++)
                {
                    UnitRepairInfoPropertiesVO unitRepairInfoVO = unitRepairInfos[i];
                    // Undamaged units add nothing, so if no unit is damaged the total stays 0 and
                    // the currency check below cannot fail for a non-negative balance.
                    if (unitRepairInfoVO.IsDamaged)
                    {
                        // A unit already repairing only pays to skip its remaining seconds. An
                        // idle damaged unit pays for its steel converted to hard currency plus
                        // skipping the whole repair time. For example, a steel conversion of 5
                        // plus a skip cost of 3 adds 8.
                        if (unitRepairInfoVO.IsRepairing)
                        {
                            totalCost += FormulaService.CalculateSkipWaitingTimeCost(unitRepairInfoVO.RepairSecondsToFinish);
                        }
                        else
                        {
                            totalCost += FormulaService.CalculateHardCurrencyToReplaceSteel(unitRepairInfoVO.SteelCost) + FormulaService.CalculateSkipWaitingTimeCost(unitRepairInfoVO.RepairTime);
                        }
                    }
                }

                // The shortfall is the total minus the current balance. For example, a total of
                // 120 against a balance of 80 records MissingHardCurrency 40 and fails validation.
                if (totalCost > GameEntityService.GetOwnPlayer().GetHardCurrency())
                {
                    _confirmVo.MissingHardCurrency = totalCost - GameEntityService.GetOwnPlayer().GetHardCurrency();
                    _confirmVo.Status = CommandStatusEnum.NotEnoughHardCurrency;
                }
            }
            else
            {
                _confirmVo.Status = CommandStatusEnum.InvalidParameters;
            }

            // Validation passes only if neither branch above set a status. This relies on Status
            // still being None on a fresh VO.
            return _confirmVo.Status == CommandStatusEnum.None;
        }

        protected override void HandleResponse(com.elroria.network.enums.ServerCommandStatus status, ResponseRepairAllUnitsNetwork message)
        {
            if (status == com.elroria.network.enums.ServerCommandStatus.Ok && message != null)
            {
                // A transport-level Ok whose payload status code is not OK is treated as a
                // validation error. The unit updates in the message are still applied below.
                if (message.StatusCode.Value != DataUnitStatusCodeEnumNetwork.Value.OK)
                    status = com.elroria.network.enums.ServerCommandStatus.ValidationError;

                if (message.UnitEntities != null && message.UnitEntities.Count > 0)
                {
                    for (int i = 0; i < message.UnitEntities.Count; i++)
                    {
                        // The entity service is updated first, and the key for the base model
                        // lookup comes from the returned entity's own and parent tokens. An update
                        // with no matching model is logged and left out of Units.
                        UnitEntity unitEntity = GameEntityService.UpdateUnit(message.UnitEntities[i]);
                        IPlayerBaseUnitModel model = PlayerBaseService.GetUnitModel(new ServerEntityKey(unitEntity.GameEntityToken, unitEntity.ParentEntityToken));
                        if (model != null)
                            _confirmVo.Units.Add(model);
                        else
                            GGLog.LogError("Invalid Unit Entity update from server", LogMessageType.ServerSync);
                    }
                }
            }

            if (status == com.elroria.network.enums.ServerCommandStatus.Ok)
            {
                // Success is set only if validation left Status at None. Resources are refreshed
                // on any Ok status because the repair has been charged.
                if (_confirmVo.Status == CommandStatusEnum.None)
                    _confirmVo.Status = CommandStatusEnum.Success;
                ResourcesChangedProxySignal.Dispatch();
            }
            else if (_confirmVo.Status == CommandStatusEnum.None)
            {
                _confirmVo.Status = CommandStatusEnum.Failed;
            }

            GGLog.Log("OnRepairAllUnitsConfirm: " + status, LogMessageType.ServerSync);
            // The signal carries the possibly downgraded status together with the VO, so listeners
            // can tell apart a payload validation error and a transport failure.
            ConfirmSignal.Dispatch(status, _confirmVo);
        }

        private List<UnitRepairInfoPropertiesVO> GetUnitRepairInfo()
        {
            List<UnitRepairInfoPropertiesVO> unitRepairInfos = new List<UnitRepairInfoPropertiesVO>();

            List<IPlayerBaseUnitModel> models = PlayerBaseService.GetUnitModels();
            for (int i = 0; i < models.Count; i++)
            {
                IPlayerBaseUnitModel model = models[i];
                var unitData = StaticDataService.GetUnitLevel(model.UnitLevelId);
                // Units whose level id has no static data are skipped entirely. They count toward
                // neither the empty-list check nor the total cost.
                if (unitData != null)
                {
                    var unitRepairInfoVO = new UnitRepairInfoPropertiesVO();
                    unitRepairInfoVO.UnitId = model.UnitId;
                    unitRepairInfoVO.UnitName = unitData.Name;
                    unitRepairInfoVO.UnitLevel = unitData.Level;
                    unitRepairInfoVO.UnitLevelId = model.UnitLevelId;
                    unitRepairInfoVO.UnitAssetName = unitData.AssetName;
                    unitRepairInfoVO.ModelUniqueId = model.EntityKey;
                    unitRepairInfoVO.IsRepairing = model.IsRepairing;
                    unitRepairInfoVO.HealthPoints = model.HealthPoints;
                    unitRepairInfoVO.MaxHealthPoints = model.MaxHealthPoints;
                    unitRepairInfoVO.RepairFinishingTimeInFuture = model.RepairFinishingTimeInFuture;
                    // Both requirement flags are set to true unconditionally for every entry.
                    unitRepairInfoVO.HasRequiredLevel = true;
                    unitRepairInfoVO.HasRequiredBuilding = true;
                    // InstantFinishCost is based on the seconds left on a running repair.
                    // SteelCost and RepairTime are computed from current against maximum health,
                    // which gives the cost of a full repair from the unit's present state.
                    unitRepairInfoVO.InstantFinishCost = FormulaService.CalculateSkipWaitingTimeCost(model.RepairSecondsToFinish);
                    unitRepairInfoVO.SteelCost = FormulaService.CalculateUnitRepairCost(model.UnitLevelId, model.HealthPoints, model.MaxHealthPoints);
                    unitRepairInfoVO.RepairTime = FormulaService.CalculateRepairingUnitTime(model.UnitLevelId, model.HealthPoints, model.MaxHealthPoints);

                    unitRepairInfos.Add(unitRepairInfoVO);
                }
            }

            return unitRepairInfos;
        }
    }
}
