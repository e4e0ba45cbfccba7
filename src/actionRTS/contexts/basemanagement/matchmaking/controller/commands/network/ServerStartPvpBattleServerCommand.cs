/*
 * Sends the start-PvP-battle request for the battle id in the injected Params, then turns the
 * server's answer into a ServerStartPvpBattleConfirmVo. ValidateAction first checks on the client
 * that at least one unit can fight. OnSuccessfulResponse then fills the confirm VO with the
 * defense map id, the battle id, the building mappings built from the defense slot list, and the
 * unit cap taken from Params. The mappings come from CreateBuildingMappings, which calls
 * CreatePvpBuildingMappingVO once per slot; that method copies the slot's inventory values through
 * GetFinalInventoryValues.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.network;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.network.vos;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.signals.network.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.entities;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Requests;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;
using Gen.Com.Elroria.Rts.Entities.Pvp;

namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.commands.network
{
	public class ServerStartPvpBattleServerCommand : ConfirmActionSyncServerCommand<RequestStartPvpBattleNetwork, ResponseStartPvpBattleNetwork, ServerStartPvpBattleConfirmSignal, ServerStartPvpBattleConfirmVo>
	{
		[Inject]
		public ServerStartPvpBattleVO Params { get; set; }
		[Inject]
		public IGameEntityService GameEntityService { get; set; }

		protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
		{
			return DataNetworkCommandNetwork.DataNetworkCommandType.StartPvpBattle;
		}

		protected override RequestStartPvpBattleNetwork ServerRequestParams()
		{
			return new RequestStartPvpBattleNetwork
			{
				PvpBattleId = Params.BattleId
			};
		}

		/// <summary>
		/// Scans units of UnitType.Both and stops at the first one with positive current health
		/// that is not repairing. For example, units at 0 HP, at 50 HP but repairing, and at 30 HP
		/// idle give true at the third. If no unit qualifies, including when the list is empty,
		/// requestStatus becomes NoUnitsAvailableForBattle and false is returned. The mediator's
		/// confirm handler shows the no-available-units dialog for that status.
		/// </summary>
		protected override bool ValidateAction(ref CommandStatusEnum requestStatus)
		{
			List<UnitEntity> units = GameEntityService.GetUnitsFromType(UnitType.Both);
			bool unitsAvailable = false;
			for (int index = 0; index < units.Count; index++)
			{
				UnitEntity unit = units[index];
				int unitCurrentHp = unit.GetCurrentHealthPoints();
				if (unitCurrentHp > 0 && !unit.IsRepairing)
				{
					unitsAvailable = true;
					break;
				}
			}

			if (!unitsAvailable)
			{
				requestStatus = CommandStatusEnum.NoUnitsAvailableForBattle;
				return false;
			}
			return true;
		}

		protected override void OnSuccessfulResponse(ResponseStartPvpBattleNetwork responseMessage, ServerStartPvpBattleConfirmVo confirmVo)
		{
			List<PvpBuildingMappingVO> buildingMappings = this.CreateBuildingMappings(responseMessage.Defense.SlotMappings);
			confirmVo.DefenseMapXmlId = responseMessage.Defense.DefenseMapXmlId;
			confirmVo.BattleId = responseMessage.PvpBattleId;
			confirmVo.BuildingMappings = buildingMappings;
			// The cap comes from the request Params, not from the response, so the value the view
			// sent passes through unchanged.
			confirmVo.AllowedUnitAmount = this.Params.AllowedUnitAmount;
		}

		private List<PvpBuildingMappingVO> CreateBuildingMappings(List<DataPvpSlotMappingEntryNetwork> slotMappings)
		{
			var mappings = new List<PvpBuildingMappingVO>();
			for (int index = 0; index < slotMappings.Count; index++)
			{
				DataPvpSlotMappingEntryNetwork slotMapping = slotMappings[index];
				PvpBuildingMappingVO mapping = CreatePvpBuildingMappingVO(slotMapping);
				mappings.Add(mapping);
			}
			return mappings;
		}

		private static PvpBuildingMappingVO CreatePvpBuildingMappingVO(DataPvpSlotMappingEntryNetwork slotMapping)
		{
			int levelId = slotMapping.BuildingLevelXmlId;
			// A level id of zero or below is replaced by the fixed fallback id, so every mapping
			// carries a positive BuildingLevelXmlId.
			if (levelId <= 0)
			{
				levelId = 111000000;
			}
			var result = new PvpBuildingMappingVO
			{
				BuildingLevelXmlId = levelId,
				SlotId = slotMapping.SlotId,
				Rotation = slotMapping.Rotation,
				FinalValues = GetFinalInventoryValues(slotMapping.FinalInventoryValues)
			};
			return result;
		}

		/// <summary>
		/// Copies each XmlId and Value pair, in order, into a new list; an empty input gives an
		/// empty list.
		/// </summary>
		private static List<InventoryValueVO> GetFinalInventoryValues(List<Gen.Com.Elroria.Warlands.Protocol.Data.DataDoubleInventoryEntryNetwork> finalInventoryValues)
		{
			var finalValues = new List<InventoryValueVO>();
			for (int i = 0; i < finalInventoryValues.Count; i++)
			{
				Gen.Com.Elroria.Warlands.Protocol.Data.DataDoubleInventoryEntryNetwork value = finalInventoryValues[i];
				finalValues.Add(new InventoryValueVO
				{
					XmlId = value.XmlId,
					Value = value.Value
				});
			}
			return finalValues;
		}
	}
}
