/*
 * Looks up an item on the current defense layout by its server key. It answers with the tile ids
 * of every slot the service deems suitable for that item's balancing id. Occupied slots are kept,
 * unlike in the storage variant, because a move onto an occupied slot can become a swap. An
 * unknown key yields a Failed response with ItemNotFoundOnCurrentLayout.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.defense.controller.signals;
using com.elroria.actionRTS.contexts.defense.vos;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.model;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.defense.controller.commands.logic
{
	public class GetAvailableSlotsForMoveItemCommand : Command
	{
		[Inject]
		public GetAvailableSlotsForMoveItemConfirmSignal ConfirmSignal { get; set;}

		[Inject]
		public ServerEntityKey ItemId { get; set; }

		[Inject]
		public IDefenseService DefenseService { get; set; }

		public override void Execute ()
		{
			IVisualComponent defenseItem = DefenseService.GetItemFromCurrentLayout (ItemId);

			// This failure response carries no SelectedItem or AvailableTiles, only the status and
			// the error.
			if (defenseItem == null)
			{
				ConfirmSignal.Dispatch (new GetAvailableSlotsForMoveItemConfirmVO (){
					Status = CommandStatusEnum.Failed,
					Error = GetAvailableSlotsForMoveItemConfirmVO.ErrorType.ItemNotFoundOnCurrentLayout
				});
				return;
			}

			// AvailableTiles starts empty, so when no slot is suitable the reply is still a
			// Success with an empty list rather than a null one.
			GetAvailableSlotsForMoveItemConfirmVO response = new GetAvailableSlotsForMoveItemConfirmVO () {
				SelectedItem = defenseItem,
				AvailableTiles = new List<ServerEntityKey>(),
				Status = CommandStatusEnum.Success
			};

			List<ITileModel> suitableSlots = DefenseService.GetSuitableSlotsFromCurrentLayout (defenseItem.BalancingId);
			int len = suitableSlots.Count;
			for (int i = 0; i < len; i++)
			{
				ITileModel slot = suitableSlots [i];
				// Only the slot's unique id is sent back, not the tile model itself.
				response.AvailableTiles.Add (slot.ModelUniqueId);
			}

			ConfirmSignal.Dispatch (response);
		}
	}
}
