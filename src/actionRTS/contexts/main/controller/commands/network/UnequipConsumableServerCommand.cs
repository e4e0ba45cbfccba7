/*
 * Asks the server to remove a consumable from a unit by sending the set-consumable command with an
 * amount of zero for the given unit and consumable level. It runs on the generic confirm-action
 * base, which also takes the confirm signal and confirm VO types. This class supplies the request,
 * a local check and the data for a successful reply.
 */
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Requests.Unit;
using Gen.Com.Elroria.Rts.Commands.Response.Unit;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.main.controller.commands.network.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.utils;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.network.enums;
using strange.extensions.injector.api;

namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
	public class UnequipConsumableServerCommand : ConfirmActionSyncServerCommand<RequestSetUnitConsumableNetwork, ResponseSetUnitConsumableNetwork, UnequipConsumableConfirmSignal, UnequipConsumableConfirmVO>
	{
		[Inject]
		public UnequipConsumableVO Params
		{
			get;
			set;
		}

		[Inject]
		public IGameEntityService GameEntityService
		{
			get;
			set;
		}

		[Inject]
		public IStaticDataService StaticDataService
		{
			get;
			set;
		}

		[Inject]
		public IPlayerInventoryService PlayerInventoryService
		{
			get;
			set;
		}

		[Inject]
		public IFormulaService FormulaService
		{
			get;
			set;
		}

		protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
		{
			return DataNetworkCommandNetwork.DataNetworkCommandType.SetUnitConsumable;
		}

		protected override RequestSetUnitConsumableNetwork ServerRequestParams()
		{
			return new RequestSetUnitConsumableNetwork
			{
				Amount = 0,
				UnitId = this.Params.UnitEntityId,
				ConsumableLevelId = this.Params.ConsumableLevelId
			};
		}

		/// <summary>
		/// Passes only when both ids are positive, so zero or negative ids are rejected before any
		/// request; requestStatus is left unchanged.
		/// </summary>
		protected override bool ValidateAction(ref CommandStatusEnum requestStatus)
		{
			return this.Params.ConsumableLevelId > 0 && this.Params.UnitEntityId > 0;
		}

		/// <summary>
		/// Fills the VO from local state after the reply: the unit is looked up again by id and
		/// turned into a UnitInfoVO, and the whole player inventory is re-read. When the given VO
		/// is null, a new local one is created and filled instead.
		/// </summary>
		protected override void OnSuccessfulResponse(ResponseSetUnitConsumableNetwork message, UnequipConsumableConfirmVO confirmVo)
		{
			if (confirmVo == null)
			{
				confirmVo = new UnequipConsumableConfirmVO();
			}
			confirmVo.UpdatedUnit = UnitUtils.GetUnitInfo(this.GameEntityService.GetUnitById(this.Params.UnitEntityId), this.GameEntityService, this.StaticDataService, this.FormulaService, UnitType.Both);
			confirmVo.PlayerInventoryList = this.PlayerInventoryService.GetAllItemsFromPlayerInventory();
		}
	}
}
