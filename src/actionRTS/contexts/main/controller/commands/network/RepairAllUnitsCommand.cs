/*
 * Sends a request to repair every unit in the player's base and reports the result through a
 * confirm signal. ValidateAction builds a repair summary for each unit with GetUnitRepairInfo and
 * adds up the hard currency needed to finish all damaged units at once. It records any failure in
 * the shared _confirmVo. HandleResponse later applies the unit entities returned by the server,
 * gathers their models into the same VO, and dispatches it. The VO keeps any validation status,
 * because HandleResponse only fills in Success or Failed while the status is still None.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.entities;
using com.elroria.ggLog;
using com.elroria.network.enums;
using com.elroria.network.messageHandling.controller.commands;
using strange.extensions.command.impl;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Errors;
using Gen.Com.Elroria.Warlands.Protocol.Data;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Pvp;
using Gen.Com.Elroria.Rts.Commands.Messages.Vo;
using Gen.Com.Elroria.Rts.Commands.Requests.Unit;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Unit;
using com.elroria.actionRTS.contexts.main.controller.services;

namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
    public class RepairAllUnitsCommand : AServerActionCommand<RequestRepairAllUnitsNetwork, ResponseRepairAllUnitsNetwork>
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

		private RepairAllUnitsConfirmVO _confirmVo = new RepairAllUnitsConfirmVO ();

		public override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
		{
			return DataNetworkCommandNetwork.DataNetworkCommandType.RepairAllUnits;
		}

		public override RequestRepairAllUnitsNetwork ServerRequestParams()
		{
			return new RequestRepairAllUnitsNetwork ( );
		}

		/// <summary>
		/// Returns true only when no check changed _confirmVo.Status from None. An empty unit list
		/// counts as invalid parameters, not as nothing to repair.
		/// </summary>
		public override bool ValidateAction()
		{
			var repairInfos = GetUnitRepairInfo ();
			if( repairInfos != null && repairInfos.Count > 0 )
			{
				int hardCurrencyCost = 0; // store hardCurrency cost so that we can check after the for loop
				for (int i = 0; i < repairInfos.Count; i++) 
				{
					var unitInfo = repairInfos [i];
					// Units that are not damaged add no cost, so a base where every unit is at
					// full health passes validation with a total of zero.
					if (unitInfo.IsDamaged)
					{
						if (unitInfo.IsRepairing)
						{
							// A unit already under repair only needs its remaining time skipped.
							// Its steel was presumably paid when that repair started.
							hardCurrencyCost += FormulaService.CalculateSkipWaitingTimeCost (unitInfo.RepairSecondsToFinish);
						}
						else
						{
							// An idle damaged unit is costed as buying its missing steel plus
							// skipping its full repair time. For example, a converted steel price
							// of 10 plus a skip cost of 8 adds 18 to the total.
							hardCurrencyCost += FormulaService.CalculateHardCurrencyToReplaceSteel (unitInfo.SteelCost) + FormulaService.CalculateSkipWaitingTimeCost (unitInfo.RepairTime);
						}
					}
				}

				if (hardCurrencyCost > GameEntityService.GetOwnPlayer().GetHardCurrency()) {
					// Example: with a total of 23 and a player balance of 15, MissingHardCurrency
					// becomes 8 and the status becomes NotEnoughHardCurrency.
					_confirmVo.MissingHardCurrency = hardCurrencyCost - GameEntityService.GetOwnPlayer().GetHardCurrency();
					_confirmVo.Status = CommandStatusEnum.NotEnoughHardCurrency;
				}
			} else {
				
				// GetUnitRepairInfo never returns null, so this branch is reached when the base
				// has no units or none of them has a known unit level.
				_confirmVo.Status = CommandStatusEnum.InvalidParameters;
			}

			return _confirmVo.Status == CommandStatusEnum.None;
		}

		/// <summary>
		/// Turns the server response into the final VO and always dispatches ConfirmSignal,
		/// whatever the outcome.
		/// </summary>
		public override void HandleResponse(ServerActionCommandStatus status, ResponseRepairAllUnitsNetwork message)
		{
			if (status == ServerActionCommandStatus.Success && message != null)
			{
				if (message.StatusCode.Value != CommandErrors.OK)
				{
					// An error code downgrades the status, but any returned unit entities are
					// still applied below.
					status = ServerActionCommandStatus.NotValid;
				}
				
				if (message.UnitEntities != null && message.UnitEntities.Count > 0)
				{
					for (int i = 0; i < message.UnitEntities.Count; i++) 
					{
						var unit = GameEntityService.UpdateUnit (message.UnitEntities [i]);
						// The updated entity's tokens are used to look up the matching base unit
						// model. An unknown key is logged and left out of _confirmVo.Units.
						var unitModel = PlayerBaseService.GetUnitModel (new ServerEntityKey (unit.GameEntityToken, unit.ParentEntityToken));
						if (unitModel != null) 
						{
							_confirmVo.Units.Add (unitModel);
						} else {
							GGLog.LogError ("Invalid Unit Entity update from server", LogMessageType.ServerSync);
						}

					}
				}
			}

			// Success and Failed only replace a None status, so a status set during validation is
			// the one reported.
			if (status == ServerActionCommandStatus.Success )
			{
				if (_confirmVo.Status == CommandStatusEnum.None)
				{
					_confirmVo.Status = CommandStatusEnum.Success;
				}
			}
			else
			{
				if ( _confirmVo.Status == CommandStatusEnum.None)
				{
					_confirmVo.Status = CommandStatusEnum.Failed;
				}
			}
			GGLog.Log("OnRepairAllUnitsConfirm: " + status, LogMessageType.ServerSync);
			ConfirmSignal.Dispatch(status, _confirmVo);
		}
		/// <summary>
		/// Builds one repair summary for each unit model whose level exists in static data. Units
		/// with an unknown level are skipped silently.
		/// </summary>
		private List<UnitRepairInfoPropertiesVO> GetUnitRepairInfo()
		{
			List<UnitRepairInfoPropertiesVO> result = new List<UnitRepairInfoPropertiesVO> ();

			var units = PlayerBaseService.GetUnitModels ();
			for (int i = 0; i < units.Count; i++) 
			{
				var unit = units [i];
				IUnitlevelItemNodeVO unitLevel = StaticDataService.GetUnitLevel (unit.UnitLevelId);
				if (unitLevel != null) 
				{
					UnitRepairInfoPropertiesVO info = new UnitRepairInfoPropertiesVO 
					{
						UnitId = unit.UnitId,
						UnitName = unitLevel.Name,
						UnitLevel = unitLevel.Level,
						UnitLevelId = unit.UnitLevelId,
						UnitAssetName = unitLevel.AssetName,
						ModelUniqueId = unit.EntityKey,
						IsRepairing = unit.IsRepairing,
						HealthPoints = unit.HealthPoints,
						MaxHealthPoints = unit.MaxHealthPoints,
						RepairFinishingTimeInFuture = unit.RepairFinishingTimeInFuture,
						HasRequiredLevel = true,
						HasRequiredBuilding = true,
						InstantFinishCost = FormulaService.CalculateSkipWaitingTimeCost (unit.RepairSecondsToFinish),
						SteelCost = FormulaService.CalculateUnitRepairCost (unit.UnitLevelId, unit.HealthPoints, unit.MaxHealthPoints),
						RepairTime = FormulaService.CalculateRepairingUnitTime (unit.UnitLevelId, unit.HealthPoints, unit.MaxHealthPoints)
					};

					// HasEnoughSteel is judged for each unit alone against the player's full
					// steel, not against the steel left after the units before it.
					info.HasEnoughSteel = GameEntityService.GetOwnPlayer ().GetSteel () >= info.SteelCost;

					result.Add (info);
				}
			}

			return result;
		}
    }
}
